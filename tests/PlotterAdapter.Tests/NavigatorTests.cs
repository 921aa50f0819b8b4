/*
 * Exercises the navigator tree the adapter builds over its plotter: node order, selection
 * forwarded to the control, search by name and by unconnected state, and drag data. It also covers
 * the delete, cut, copy and paste commands on axis, signal and binary nodes. Paste commands read
 * variables from the system clipboard, which PutOnClipboard fills in the variable access manager's
 * format. Further tests switch XY mode off on a copy and render signal icons to check the alert
 * overlay.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Instruments.Adapter.Navigator;
using torneTec.Visualization.Instruments.Adapter.Navigator.Elements;
using torneTec.Visualization.Instruments.DragAndDrop;
using torneTec.Visualization.Instruments.Navigator.Commands;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.Searching;
using Xunit;

namespace PlotterAdapter.Tests;

public class NavigatorTests
{
    /// <summary>
    /// Returns the first command of type T the node offers; First throws if there is none.
    /// </summary>
    private static T Command<T>(INavigatorInfo node) => node.Commands.OfType<T>().First();

    private static void PutOnClipboard(params string[] paths) =>
        Clipboard.SetDataObject(new DataObject(VaVariableAccessManager.DataFormat, TestHost.Variables(paths)));

    [Fact]
    public void NavigatorShowsTheTreeMirrorsSelectionFindsVariablesAndDragsThemOut()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 2, binarySignals: 1);
        var speed = TestHost.Variables("Nav/Speed")[0];
        // Only the second signal gets a variable, giving one connected node and one unconnected
        // node.
        plotter.YAxes.Item(0).Signals.Item(1).MainVariable = speed;

        Assert.Same(speed, plotter.YAxes.Item(0).Signals.Item(1).MainVariable);
        INavigatorInfos root = plotter.NavigatorInfo.Children;
        // The root order is the x axis, then the y axes, then the binary signals node.
        Assert.IsType<PlotterXAxisNavigatorInfo>(root[0]);
        Assert.IsType<PlotterYAxisNavigatorInfo>(root[1]);
        Assert.Equal(2, root[1].Children.Count);
        Assert.Equal(1, root[2].Children.Count);

        var unconnected = (NavigatorInfoBase)root[1].Children[0];
        var connected = (NavigatorInfoBase)root[1].Children[1];
        // The binary signal is preselected so the test sees that selecting a node clears other
        // selections.
        control.BinarySignals.Item(0).Selected = true;
        connected.Select();
        Assert.True(control.YAxes.Item(0).Signals.Item(1).Selected);
        Assert.False(control.YAxes.Item(0).Signals.Item(0).Selected);
        Assert.False(control.BinarySignals.Item(0).Selected);

        // Name search ignores case: SPEED matches Nav/Speed, while an unconnected node has no name
        // to match.
        Assert.True(((ISearchByVariableName)connected).Search("SPEED"));
        Assert.False(((ISearchByVariableName)unconnected).Search("speed"));
        Assert.True(((ISearchByUnconnected)unconnected).Search());
        Assert.False(((ISearchByUnconnected)connected).Search());

        var provider = connected.DragDataProvider;
        // The node offers exactly one drag format; its merger collects the node's variables and
        // writes them into a DataObject.
        var merger = (DragDataMergerVariables)provider.CreateDragDataMerger(provider.GetSupportedDragFormats().Single());
        provider.InsertDragData(merger);
        var data = new DataObject();
        merger.MergeIntoDataObject(data);
        Assert.Same(speed, ((IVaVariableInfos)data.GetData(VaVariableAccessManager.DataFormat)).Item(0));
    }

    [Fact]
    public void NavigatorCommandsDeleteNodesAndCutCopyPasteVariables()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 2, signalsPerAxis: 1, binarySignals: 1);
        INavigatorInfos root = plotter.NavigatorInfo.Children;

        PutOnClipboard("Cmd/A", "Cmd/B");
        // Pasting on an axis node adds one signal per clipboard variable, 1 + 2 = 3, with Cmd/B
        // last.
        Command<YAxisVariablePasteCommand>(root[1]).Execute();
        Assert.Equal(3, control.YAxes.Item(0).Signals.Count);
        Assert.Equal("Cmd/B", plotter.YAxes.Item(0).Signals.Item(2).MainVariable.Path);

        var source = root[1].Children[1];
        // Cut clears the signal's variable, Cmd/A, and the next paste puts that same variable on
        // the second axis's signal.
        Command<VariableCutCommand>(source).Execute();
        Assert.Null(plotter.YAxes.Item(0).Signals.Item(1).MainVariable);
        Command<SignalVariablePasteCommand>(root[2].Children[0]).Execute();
        Assert.Equal("Cmd/A", plotter.YAxes.Item(1).Signals.Item(0).MainVariable.Path);

        // A binary signal takes bit variables only.
        var binary = root[3].Children[0];
        // The clipboard holds no bit variable at this point, so the paste leaves the binary signal
        // unconnected.
        Command<BinarySignalVariablePasteCommand>(binary).Execute();
        Assert.Null(plotter.BinarySignals.Item(0).MainVariable);
        PutOnClipboard("Cmd/Bit");
        Command<BinarySignalVariablePasteCommand>(binary).Execute();
        Assert.Equal("Cmd/Bit", plotter.BinarySignals.Item(0).MainVariable.Path);
        Command<DeleteCommand>(binary).Execute();
        Assert.Equal(0, control.BinarySignals.Count);

        // The last Y axis cannot be deleted.
        Command<DeleteCommand>(root[2]).Execute();
        Assert.Equal(1, control.YAxes.Count);
        Assert.False(Command<DeleteCommand>(root[1]).Enabled);
    }

    [Fact]
    public void PastingOnTheXAxisInTimeModeSwitchesToXYModeAndConnectsTheXSignal()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 0);
        var xAxisNode = plotter.NavigatorInfo.Children[0];

        PutOnClipboard("XY/Position");
        // Pasting on the x axis in time mode switches the control to XY mode.
        Command<XYVariablePasteCommand>(xAxisNode).Execute();
        Assert.True(control.XYModeEnabled);
        Assert.Equal("XY/Position", plotter.XAxis.XYSignal.MainVariable.Path);

        PutOnClipboard("XY/Other");
        // Copy replaces XY/Other on the clipboard with the x signal's XY/Position, and delete then
        // leaves XY mode.
        Command<XYVariableCopyCommand>(xAxisNode).Execute();
        Command<XYVariableDeleteCommand>(xAxisNode).Execute();
        Assert.False(control.XYModeEnabled);
        var copied = VaVariableAccessManager.Instance.GetVariableDataObject(
            Clipboard.GetDataObject() as System.Runtime.InteropServices.ComTypes.IDataObject).VariableInfos;
        Assert.Equal("XY/Position", copied.Item(0).Path);

        // A second paste connects the x-signal the control shows.
        PutOnClipboard("XY/Other");
        Command<XYVariablePasteCommand>(xAxisNode).Execute();
        Assert.Equal("XY/Other", control.XAxis.SignalName);
    }

    [Fact]
    public void SwitchingXYModeOffWorksOnAPlotterCopiedInXYMode()
    {
        var original = TestHost.Create(out var control);
        control.XYModeEnabled = true;
        // The copy is created the way a host pastes, sharing the original's client components.
        var copy = torneTec.Visualization.Instruments.Adapter.InstrumentCOMAdapterPlotter.CloneObject(original);
        copy.InstrumentContainer = new torneTec.Visualization.Layouter.LayoutPage();
        copy.ClientComponentAccessProvider = original.ClientComponentAccessProvider;
        copy.Create();
        Assert.True(copy.XYModeEnabled);

        copy.XYModeEnabled = false;
        Assert.False(copy.XYModeEnabled);
    }

    [Fact]
    public void SignalIconsShowTheAlertOverlayOverTheirShape()
    {
        // Both signal icon kinds are checked the same way.
        foreach (var icon in new PlotterBaseImageElement[] { new SignalImageElement(Color.Blue), new BinarySignalImageElement(Color.Blue) })
        {
            using var bitmap = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(bitmap))
            {
                icon.Bounds = new Rectangle(0, 0, 16, 16);
                icon.Draw(g, NavigatorItemState.Selected | NavigatorItemState.Alert);
            }
            // This pixel is expected red from the alert overlay drawn over the icon's blue shape.
            Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(10, 10).ToArgb());
        }
    }
}
