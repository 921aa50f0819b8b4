using System.Drawing;
using System.Linq;
using torneTec.Common;
using torneTec.Common.VariableAccessLib;
using torneTec.PlotterLib4;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Layouter;

namespace PlotterAdapter.Tests;

// Does the host's part for a test: a layout page, the client components and the instrument's life cycle.
internal static class TestHost
{
    public static Plotter2InstrumentAdapter Create(out Plotter2Class control)
    {
        var page = new LayoutPage();
        var components = new ClientComponents();
        components.Register<IVaVariableAccessManager>(VaVariableAccessManager.Instance);
        var plotter = new Plotter2InstrumentAdapter { Name = "Plotter", InstrumentContainer = page, ClientComponentAccessProvider = components };
        plotter.Position = new Rectangle(0, 0, 450, 350);
        plotter.Create();
        control = (Plotter2Class)page.Controls[0];
        return plotter;
    }

    // Fills the control as a user would: axes with signals, then binary signals.
    public static void Fill(Plotter2Class control, int axes, int signalsPerAxis, int binarySignals)
    {
        for (int a = 0; a < axes; a++)
        {
            var axis = control.YAxes.Add();
            for (int s = 0; s < signalsPerAxis; s++)
                axis.Signals.Add();
        }
        for (int b = 0; b < binarySignals; b++)
            control.BinarySignals.Add();
    }

    // The category rows of a grid shown in a form, with the objects selected; each holds its property rows.
    public static System.Windows.Forms.GridItem[] Categories(System.Windows.Forms.Form form, params object[] selected)
    {
        var grid = new torneTec.Visualization.PropertyGrid.XGrid { Parent = form, Dock = System.Windows.Forms.DockStyle.Fill, SelectedObjects = selected };
        form.Show();
        System.Windows.Forms.GridItem root = grid.SelectedGridItem;
        while (root.Parent != null)
            root = root.Parent;
        return root.GridItems.Cast<System.Windows.Forms.GridItem>().ToArray();
    }

    public static VaVariableInfos Variables(params string[] paths)
    {
        var infos = new VaVariableInfos();
        foreach (string path in paths)
        {
            var info = new VaVariableInfo(path, path.EndsWith("Bit"));
            VaVariableAccessManager.Instance.Add(info);
            infos.Add(info);
        }
        return infos;
    }
}

// The context the property grid hands to a type converter or editor.
internal sealed class GridContext : System.ComponentModel.ITypeDescriptorContext
{
    public GridContext(object instance, System.ComponentModel.PropertyDescriptor property = null) { Instance = instance; PropertyDescriptor = property; }
    public System.ComponentModel.IContainer Container => null;
    public object Instance { get; }
    public System.ComponentModel.PropertyDescriptor PropertyDescriptor { get; }
    public object GetService(System.Type t) => null;
    public bool OnComponentChanging() => true;
    public void OnComponentChanged() { }
}
