// Example host: does the host's part and no more. It creates the plotter instrument through the host's life
// cycle, registers a few variables, connects them and shows the plotter beside its property grid.
using System;
using System.Drawing;
using System.Windows.Forms;
using torneTec.Common;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Layouter;
using torneTec.Visualization.PropertyGrid;

namespace PlotterHost;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        var form = new Form { Text = "Plotter", Width = 1000, Height = 600 };
        var page = new LayoutPage { Dock = DockStyle.Fill };
        var grid = new XGrid { Dock = DockStyle.Right, Width = 350 };
        form.Controls.Add(page);
        form.Controls.Add(grid);

        var variables = new VaVariableInfos();
        foreach (string path in new[] { "Model/Root/Speed", "Model/Root/Torque", "Model/Root/Enabled" })
        {
            var variable = new VaVariableInfo(path, path.EndsWith("Enabled"));
            VaVariableAccessManager.Instance.Add(variable);
            variables.Add(variable);
        }
        var components = new ClientComponents();
        components.Register<IVaVariableAccessManager>(VaVariableAccessManager.Instance);

        var plotter = new Plotter2InstrumentAdapter { Name = "Plotter", InstrumentContainer = page, ClientComponentAccessProvider = components };
        plotter.Position = new Rectangle(10, 10, 600, 500);
        plotter.Create();
        plotter.ConnectionObjectInternal.ConnectWithVariables(variables);
        grid.SelectedObject = plotter;

        Application.Run(form);
    }
}
