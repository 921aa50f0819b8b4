/*
 * Puts variables into a ClipboardDataContainer, under VaVariableAccessManager.DataFormat, and
 * drops them on a plotter from DragDropTests.Create. The drop is made either on the control's
 * surface through DragDropTests.Drop or on a navigator node through DropOnNode. TestHost.Fill
 * first puts a set number of axes, signals and binary signals into the control. Each test then
 * reads, through VariableOf, which signal's VariableManager holds which path, and checks the drop
 * effect the handlers returned. Refused drops leave the control as it was. The host's
 * connect-by-default call is checked separately.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using torneTec.Common;
using torneTec.Common.VariableAccessLib;
using torneTec.PlotterLib4;
using torneTec.Visualization.DragAndDrop;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Navigator;
using Xunit;

namespace PlotterAdapter.Tests;

// Variables dragged from the host's variable browser onto the plotter or onto its navigator nodes.
public class ConnectionTests
{
    /// <summary>
    /// Records the order of start and end notifications, so a test can check that a drop is
    /// bracketed by exactly one Start and one End.
    /// </summary>
    private sealed class Notifier : IConnectionModificationNotifier
    {
        public readonly List<string> Calls = new List<string>();
        public void StartConnectionModification(ConnectionModificationType type) => Calls.Add("Start");
        public void EndConnectionModification(ConnectionModificationType type) => Calls.Add("End");
    }

    private static ClipboardDataContainer VariableData(params string[] paths)
    {
        var data = new ClipboardDataContainer();
        data.SetData(VaVariableAccessManager.DataFormat, TestHost.Variables(paths));
        return data;
    }

    /// <summary>
    /// Returns the path of the variable a signal's VariableManager is connected to, or null when it
    /// has none (used to check that a refused drop left a signal unconnected).
    /// </summary>
    private static string VariableOf(object variableManager) =>
        ((torneTec.Visualization.Instruments.VariableManagerBase)variableManager).GetVariableInfo()?.Path;

    [Fact]
    public void VariablesDroppedOnAnAxisBecomeNewSignalsThereConnectedToThem()
    {
        var plotter = DragDropTests.Create(out var control);
        var notifier = new Notifier();
        ((ClientComponents)plotter.ClientComponentAccessProvider).Register<IConnectionModificationNotifier>(notifier);
        TestHost.Fill(control, axes: 2, signalsPerAxis: 1, binarySignals: 0);
        var data = VariableData("Drop.Speed", "Drop.Torque");

        // With two axes of one signal each, the point (90, 150) falls on the second axis. Link and
        // Copy are both allowed, and the drop answers Copy.
        var effect = DragDropTests.Drop(plotter, data, DragDropTests.Args(data, control, new Point(90, 150), allowed: DragDropEffects.Link | DragDropEffects.Copy));

        Assert.Equal(DragDropEffects.Copy, effect);
        Assert.Equal(1, control.YAxes.Item(0).Signals.Count);
        var signals = control.YAxes.Item(1).Signals;
        // The dropped variables are appended after that axis's existing signal, in drop order:
        // Speed at index 1, Torque at index 2.
        Assert.Equal(3, signals.Count);
        Assert.Equal("Drop.Speed", VariableOf(signals.Item(1).VariableManager));
        Assert.Equal("Drop.Torque", VariableOf(signals.Item(2).VariableManager));
        // The plotter's own y-axis collection sees the new signals as well as the control does.
        Assert.Equal(3, plotter.YAxes.Item(1).Signals.Count);
        Assert.Equal(new[] { "Start", "End" }, notifier.Calls);
    }

    // Where the control takes no variables (the trigger areas) the drop is refused and nothing is connected;
    // the host's connect-by-default puts analog variables on a new axis and bit variables into the binary area.
    [Fact]
    public void VariablesAreRefusedOnTheTriggerAreaAndConnectedByDefaultWhenTheHostAsks()
    {
        var plotter = DragDropTests.Create(out var control);
        var data = VariableData("Default.Speed", "Default.Bit");

        // Per the comment above, (350, 9) lies in a trigger area, which takes no variables.
        var e = DragDropTests.Args(data, control, new Point(350, 9), allowed: DragDropEffects.Link | DragDropEffects.Copy);
        Assert.Equal(DragDropEffects.None, DragDropTests.Drop(plotter, data, e));
        Assert.Equal(0, control.YAxes.Count);
        Assert.Equal(0, control.BinarySignals.Count);

        // The analog variable gets one new axis and the bit variable goes to the binary area;
        // afterwards the plotter reports that it is sufficiently connected.
        plotter.ConnectionObjectInternal.ConnectWithVariables(TestHost.Variables("Default.Speed", "Default.Bit"));
        Assert.Equal(1, control.YAxes.Count);
        Assert.Equal("Default.Speed", VariableOf(control.YAxes.Item(0).Signals.Item(0).VariableManager));
        Assert.Equal("Default.Bit", VariableOf(control.BinarySignals.Item(0).VariableManager));
        Assert.True(plotter.ConnectionObjectInternal.IsSufficientConnected());
    }

    // ---- navigator nodes ----

    private static DragDropEffects DropOnNode(INavigatorInfo node, IDataObject data, DragDropEffects allowed = DragDropEffects.Link | DragDropEffects.Copy)
    {
        // The node is cast to NavigatorInfoBase to reach its drag handlers. Enter, over, drop and
        // leave run on one DragEventArgs, so the Effect set by the handlers can be read at the
        // end.
        var target = (NavigatorInfoBase)node;
        // The key state is 0 and the effect starts as None, so a refused drag leaves None.
        var e = new DragEventArgs(data, 0, 10, 10, allowed, DragDropEffects.None);
        target.OnDragEnter(e);
        target.OnDragOver(e);
        target.OnDragDrop(e);
        target.OnDragLeave(System.EventArgs.Empty);
        return e.Effect;
    }

    [Fact]
    public void VariablesDroppedOnNavigatorNodesConnectToTheNodesPart()
    {
        var plotter = DragDropTests.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 1);
        INavigatorInfos nodes = plotter.NavigatorInfo.Children;
        // Fill yields nodes in this order: x-axis, y-axis, then binary area.
        INavigatorInfo xAxisNode = nodes[0], yAxisNode = nodes[1], binaryNode = nodes[2];

        Assert.Equal(DragDropEffects.Link, DropOnNode(yAxisNode, VariableData("Node.A", "Node.B")));
        // Dropping on an existing signal's node connects that signal instead of adding one, so
        // index 0 holds Node.Signal while A and B follow it.
        Assert.Equal(DragDropEffects.Link, DropOnNode(yAxisNode.Children[0], VariableData("Node.Signal")));
        // The same holds for the binary area: the child node connects the existing binary signal,
        // and the area node appends a second one.
        Assert.Equal(DragDropEffects.Link, DropOnNode(binaryNode.Children[0], VariableData("Node.FirstBit")));
        Assert.Equal(DragDropEffects.Link, DropOnNode(binaryNode, VariableData("Node.SecondBit")));
        // A drop on the x-axis node switches XY mode on and makes the variable the x-signal.
        Assert.Equal(DragDropEffects.Link, DropOnNode(xAxisNode, VariableData("Node.X")));

        var signals = control.YAxes.Item(0).Signals;
        Assert.Equal(3, signals.Count);
        Assert.Equal("Node.Signal", VariableOf(signals.Item(0).VariableManager));
        Assert.Equal("Node.A", VariableOf(signals.Item(1).VariableManager));
        Assert.Equal("Node.B", VariableOf(signals.Item(2).VariableManager));
        Assert.Equal(2, control.BinarySignals.Count);
        Assert.Equal("Node.FirstBit", VariableOf(control.BinarySignals.Item(0).VariableManager));
        Assert.Equal("Node.SecondBit", VariableOf(control.BinarySignals.Item(1).VariableManager));
        Assert.True(control.XYModeEnabled);
        Assert.Equal("Node.X", control.XAxis.SignalName);
    }

    // A node takes a drag only as a link, of an active instrument, with variables of its kind (bit variables for
    // binary signals, others elsewhere) and, on a single signal, of one variable.
    [Fact]
    public void NavigatorNodesRefuseDragsThatBreakTheirRules()
    {
        var plotter = DragDropTests.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 1);
        INavigatorInfos nodes = plotter.NavigatorInfo.Children;
        INavigatorInfo yAxisNode = nodes[1], signalNode = nodes[1].Children[0], binaryNode = nodes[2];

        // Only Copy is allowed here, and nodes take links only, so the drop is refused.
        Assert.Equal(DragDropEffects.None, DropOnNode(yAxisNode, VariableData("Rule.A"), DragDropEffects.Copy));
        // A bit variable on the y-axis node, a non-bit variable on the binary node and two
        // variables on one signal node are all refused.
        Assert.Equal(DragDropEffects.None, DropOnNode(yAxisNode, VariableData("Rule.Bit")));
        Assert.Equal(DragDropEffects.None, DropOnNode(binaryNode, VariableData("Rule.B")));
        Assert.Equal(DragDropEffects.None, DropOnNode(signalNode, VariableData("Rule.C", "Rule.D")));
        // Once the plotter is inactive, even a drag that is otherwise valid is refused.
        plotter.IsActive = false;
        Assert.Equal(DragDropEffects.None, DropOnNode(yAxisNode, VariableData("Rule.E")));

        Assert.Equal(1, control.YAxes.Item(0).Signals.Count);
        // The signal from Fill remains without a variable, which shows that no refused drop
        // connected it.
        Assert.Null(VariableOf(control.YAxes.Item(0).Signals.Item(0).VariableManager));
        Assert.Equal(1, control.BinarySignals.Count);
    }
}
