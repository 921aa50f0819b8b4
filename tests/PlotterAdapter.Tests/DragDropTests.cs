using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using torneTec.Common;
using torneTec.Common.MeasurementConfiguration;
using torneTec.Common.VariableAccessLib;
using torneTec.PlotterLib4;
using torneTec.Visualization.DragAndDrop;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Layouter;
using Xunit;

namespace PlotterAdapter.Tests;

// Drags as the host runs them: the source's drag data providers fill a ClipboardDataContainer, the target's drop
// target gets enter/over/drop with screen coordinates, then the host tells the source the final effect.
public class DragDropTests
{
    // Points in the control's outline (client coordinates): axis n spans x 60n..60n+59 below the 18 px header;
    // its first row is the axis' main region, the rows below are its signals, then the free y-axis area.
    private static Point AxisMain(int axis) => new Point(60 * axis + 30, 25);
    private static Point AxisSignal(int axis, int signal) => new Point(60 * axis + 30, 32 + 14 * signal + 7);
    private static Point AxisFree(int axis) => new Point(60 * axis + 30, 150);
    private static Point AxisInsertAfter(int axis) => new Point(60 * axis + 58, 100);
    private static readonly Point StartTriggerArea = new Point(350, 9);
    private static readonly Point StopTriggerArea = new Point(410, 9);

    // The host's part as in TestHost.Create, with the measurement drag-and-drop service; several plotters may
    // share one layout page.
    internal static Plotter2InstrumentAdapter Create(out Plotter2Class control, LayoutPage page = null, int left = 0)
    {
        page ??= new LayoutPage { Size = new Size(1000, 400) };
        var components = new ClientComponents();
        components.Register<IVaVariableAccessManager>(VaVariableAccessManager.Instance);
        components.Register<IMeasurementDragDropServices>(new MeasurementDragDropServices());
        var plotter = new Plotter2InstrumentAdapter { Name = "Plotter", InstrumentContainer = page, ClientComponentAccessProvider = components };
        plotter.Position = new Rectangle(left, 0, 450, 350);
        plotter.Create();
        control = (Plotter2Class)page.Controls[page.Controls.Count - 1];
        _ = control.Handle;
        return plotter;
    }

    internal static void Connect(Plotter2InstrumentAdapter plotter, string property, string path)
    {
        TestHost.Variables(path);
        plotter.ConnectionObjectInternal.ConnectReadVariable(property, path);
    }

    // Source side: provider at the point (layout coordinates), its formats, the merger of the format, the data object.
    internal static ClipboardDataContainer StartDrag(Plotter2InstrumentAdapter source, Plotter2Class control, Point client, string format)
    {
        IDragDataProvider provider = source.GetContextRelatedDragDataProvider(new Point(control.Left + client.X, control.Top + client.Y))[0];
        Assert.Contains(format, provider.GetSupportedDragFormats());
        IDragDataMerger merger = provider.CreateDragDataMerger(format);
        provider.InsertDragData(merger);
        var data = new ClipboardDataContainer();
        merger.MergeIntoDataObject(data);
        return data;
    }

    internal static DragEventArgs Args(IDataObject data, Plotter2Class control, Point client, int keyState = 0,
        DragDropEffects allowed = DragDropEffects.Copy | DragDropEffects.Move)
    {
        Point screen = control.PointToScreen(client);
        return new DragEventArgs(data, keyState, screen.X, screen.Y, allowed, DragDropEffects.None);
    }

    // Target side: the target's drop target gets enter, over and drop; then the host notifies the drag source.
    internal static DragDropEffects Drop(Plotter2InstrumentAdapter target, ClipboardDataContainer data, DragEventArgs e)
    {
        IDropTarget dropTarget = target.GetRelevantDropTarget(e);
        dropTarget.OnDragEnter(e);
        dropTarget.OnDragOver(e);
        dropTarget.OnDragDrop(e);
        data.NotifyDragSource(e.Effect);
        return e.Effect;
    }

    private static List<string> Names(Plotter2Class control, int axis)
    {
        var names = new List<string>();
        var signals = control.YAxes.Item(axis).Signals;
        for (int i = 0; i < signals.Count; i++) names.Add(signals.Item(i).Name);
        return names;
    }

    [Fact]
    public void MovingASignalOntoAnotherAxisTakesItsVariableThereAndRemovesItAtTheSource()
    {
        var plotter = Create(out var control);
        TestHost.Fill(control, axes: 2, signalsPerAxis: 1, binarySignals: 0);
        Connect(plotter, "YAxes[0].Signals[0]", "Move.Speed");
        Connect(plotter, "YAxes[1].Signals[0]", "Move.Torque");
        control.YAxes.Item(0).Signals.Item(0).Selected = true;

        var data = StartDrag(plotter, control, AxisSignal(0, 0), "Plotter_Signals_Format");
        var effect = Drop(plotter, data, Args(data, control, AxisFree(1)));

        Assert.Equal(DragDropEffects.Move, effect);
        Assert.Equal(0, control.YAxes.Item(0).Signals.Count);
        Assert.Equal(new[] { "Move.Torque", "Move.Speed" }, Names(control, 1));
        Assert.Equal(0, plotter.YAxes.Item(0).Signals.Count);
        Assert.Equal(2, plotter.YAxes.Item(1).Signals.Count);
    }

    [Fact]
    public void CopyingSignalsToAnotherPlotterPutsThemOnNewAxesAndTheBinaryAreaAndKeepsTheSource()
    {
        var page = new LayoutPage { Size = new Size(1000, 400) };
        var source = Create(out var sourceControl, page);
        var target = Create(out var targetControl, page, 460);
        TestHost.Fill(sourceControl, axes: 1, signalsPerAxis: 2, binarySignals: 1);
        Connect(source, "YAxes[0].Signals[0]", "Copy.A");
        Connect(source, "YAxes[0].Signals[1]", "Copy.B");
        Connect(source, "BinarySignals[0]", "Copy.Bit");
        sourceControl.YAxes.Item(0).Signals.Item(0).Selected = true;
        sourceControl.YAxes.Item(0).Signals.Item(1).Selected = true;
        sourceControl.BinarySignals.Item(0).Selected = true;

        var data = StartDrag(source, sourceControl, AxisSignal(0, 0), "Plotter_Signals_Format");
        var effect = Drop(target, data, Args(data, targetControl, new Point(300, 100)));

        Assert.Equal(DragDropEffects.Copy, effect);
        Assert.Equal(2, targetControl.YAxes.Count);
        Assert.Equal(new[] { "Copy.A" }, Names(targetControl, 0));
        Assert.Equal(new[] { "Copy.B" }, Names(targetControl, 1));
        Assert.Equal("Copy.Bit", targetControl.BinarySignals.Item(0).Name);
        Assert.Equal(2, source.YAxes.Item(0).Signals.Count);
        Assert.Equal(1, source.BinarySignals.Count);
        Assert.Equal(2, target.YAxes.Count);
        Assert.Equal(1, target.BinarySignals.Count);
    }

    // The rules of the signal drop: a move of the only signal onto its own axis is refused; Ctrl makes a copy.
    [Fact]
    public void DroppingTheOnlySignalOnItsOwnAxisMovesNothingButCtrlCopiesIt()
    {
        var plotter = Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 0);
        Connect(plotter, "YAxes[0].Signals[0]", "Own.Speed");
        control.YAxes.Item(0).Signals.Item(0).Selected = true;

        var data = StartDrag(plotter, control, AxisSignal(0, 0), "Plotter_Signals_Format");
        var e = Args(data, control, AxisFree(0));
        IDropTarget dropTarget = plotter.GetRelevantDropTarget(e);
        dropTarget.OnDragOver(e);
        Assert.Equal(DragDropEffects.None, e.Effect);

        var effect = Drop(plotter, data, Args(data, control, AxisFree(0), keyState: 8));
        Assert.Equal(DragDropEffects.Copy, effect);
        Assert.Equal(new[] { "Own.Speed", "Own.Speed" }, Names(control, 0));
    }

    [Fact]
    public void MovingAnAxisBehindAnotherInsertsItThereWithItsSignalsAndDeletesTheSourceAxis()
    {
        var plotter = Create(out var control);
        TestHost.Fill(control, axes: 3, signalsPerAxis: 1, binarySignals: 0);
        Connect(plotter, "YAxes[0].Signals[0]", "Axis.First");
        Connect(plotter, "YAxes[1].Signals[0]", "Axis.Second");
        Connect(plotter, "YAxes[2].Signals[0]", "Axis.Third");
        control.YAxes.Item(0).Label = "moved";

        var data = StartDrag(plotter, control, AxisMain(0), "Plotter_Axis_Format");
        var effect = Drop(plotter, data, Args(data, control, AxisInsertAfter(1)));

        Assert.Equal(DragDropEffects.Move, effect);
        Assert.Equal(3, control.YAxes.Count);
        Assert.Equal(new[] { "Axis.Second" }, Names(control, 0));
        Assert.Equal(new[] { "Axis.First" }, Names(control, 1));
        Assert.Equal("moved", control.YAxes.Item(1).Label);
        Assert.Equal(new[] { "Axis.Third" }, Names(control, 2));
        Assert.Equal(3, plotter.YAxes.Count);
        Assert.Equal(1, plotter.YAxes.Item(1).Signals.Count);
    }

    // Signals dropped on new axes: each analog signal gets the next new axis (signal key 0), binary signals go on
    // the binary axis 32767 with consecutive keys, and binary signals in between use up no axis key.
    [Fact]
    public void SignalsForNewAxesGetConsecutiveAxisKeysAroundBinarySignals()
    {
        var plotter = Create(out _);
        var connection = (PlotterConnectionObject)plotter.ConnectionObjectInternal;
        var dragged = new Dictionary<PlotterConnectionObject.KeyPair, VariableManagerPlotter>();
        foreach (var (axis, signal) in new[] { (0, 0), (32767, 0), (0, 1) })
            dragged.Add(new PlotterConnectionObject.KeyPair { AxisKey = axis, SignalKey = signal }, new VariableManagerPlotter { AxisID = axis, SignalID = signal });

        connection.CreateVariableManagerListForDragAndDropForNewAxes(dragged, 5, 3);

        Assert.Equal(new[] { (5, 0), (32767, 3), (6, 0) },
            connection.GetVariableManagerList().Keys.Select(k => (k.AxisKey, k.SignalKey)));
    }

    private sealed class Trigger : ITrigger
    {
        public Trigger(string name) { Name = name; }
        public string Name { get; }
        public bool Enabled => true;
    }

    private sealed class DurationTrigger : IDurationTrigger
    {
        public string Name => "Duration";
        public bool Enabled => true;
    }

    private static ClipboardDataContainer TriggerData(ITrigger trigger)
    {
        var measurement = new MeasurementDataObject();
        measurement.Triggers.Add(trigger);
        var data = new ClipboardDataContainer();
        data.SetData(MeasurementDragDropServices.DataFormat, measurement);
        return data;
    }

    [Fact]
    public void DroppingATriggerOnTheStartAreaSetsTheStartTrigger()
    {
        var plotter = Create(out var control);
        var trigger = new Trigger("Ignition");
        var data = TriggerData(trigger);

        var e = Args(data, control, StartTriggerArea, allowed: DragDropEffects.Copy);
        var dropTarget = plotter.GetRelevantDropTarget(e);
        dropTarget.OnDragEnter(e);
        dropTarget.OnDragOver(e);
        Assert.Contains(Application.OpenForms.Cast<Form>(), form => form is DropWindow);
        dropTarget.OnDragDrop(e);

        Assert.Equal(DragDropEffects.Copy, e.Effect);
        Assert.Same(trigger, control.TriggerSettings.StartTrigger);
        Assert.Null(control.TriggerSettings.StopTrigger);
    }

    // The drop highlight of an area without width or height at a non-zero position opens no drop window.
    [Fact]
    public void AHighlightWithoutAreaOpensNoDropWindow()
    {
        var plotter = Create(out _);
        var highlight = (ILayeredWindow)typeof(InstrumentCOMAdapterPlotter).GetField("m_LayeredWindow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(plotter);
        int open = Application.OpenForms.OfType<DropWindow>().Count();

        highlight.Rectangle = new Rectangle(330, 0, 60, 0);

        Assert.Equal(open, Application.OpenForms.OfType<DropWindow>().Count());
    }

    // The drag image takes its images from the plug-in, so a drag that enters, changes its image, leaves and enters
    // again, then drops, runs on any machine.
    [Fact]
    public void TheDragImageFollowsADragInAndOutOfThePlotter()
    {
        var plotter = Create(out _);
        var dragImage = new torneTec.Visualization.Instruments.Adapter.DragAndDrop.DragImageHelper(plotter);

        dragImage.DragEnter(0, new Point(20, 20));
        dragImage.DragOver(1, new Point(25, 20));
        dragImage.DragLeave();
        dragImage.DragEnter(0, new Point(20, 20));
        dragImage.DragDrop();
    }

    // A duration trigger needs a start and an end: the start area refuses it, the stop area takes it.
    [Fact]
    public void ADurationTriggerIsRefusedOnTheStartAreaAndTakenOnTheStopArea()
    {
        var plotter = Create(out var control);
        var trigger = new DurationTrigger();
        var data = TriggerData(trigger);

        Assert.IsNotType<torneTec.Visualization.Instruments.Adapter.DragAndDrop.TriggerDDRegionStartTrigger>(
            plotter.GetRelevantDropTarget(Args(data, control, StartTriggerArea)));

        Drop(plotter, data, Args(data, control, StopTriggerArea, allowed: DragDropEffects.Copy));
        Assert.Null(control.TriggerSettings.StartTrigger);
        Assert.Same(trigger, control.TriggerSettings.StopTrigger);
    }
}
