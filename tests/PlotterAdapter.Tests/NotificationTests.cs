/*
 * Checks that changes made directly on the plotter control reach the adapter: its wrapper
 * collections, navigator children with notices to a registered sink, and typed property-changed
 * events. Each event's text names the axis and signal indices and the property. Also covers a
 * property path beyond the existing wrappers, and reloading control state in XY mode. A modal
 * signals dialog must update the selected node's icon when that signal's colour changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using torneTec.Common.Interop.Win32Native;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Instruments.COMInterfaces;
using torneTec.Visualization.Navigator;
using Xunit;

namespace PlotterAdapter.Tests;

public class NotificationTests
{
    /// <summary>
    /// Counts collection-changed notices from the navigator children.
    /// </summary>
    private class Sink : INavigatorInfosCallback
    {
        public int Changes;
        public void OnCollectionChanged() => Changes++;
    }

    [Fact]
    public void ControlChangesReachWrappersNavigatorAndEvents()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 1);
        var events = new List<string>();
        plotter.AxesPropertyChangedEvent += p => events.Add("Axes " + p);
        plotter.AxisPropertyChangedEvent += (a, p) => events.Add($"Axis {a} {p}");
        plotter.SignalsPropertyChangedEvent += (a, p) => events.Add($"Signals {a} {p}");
        plotter.SignalPropertyChangedEvent += (a, s, p) => events.Add($"Signal {a} {s} {p}");
        plotter.BinarySignalChangedEvent += (s, p) => events.Add($"Binary {s} {p}");
        var sink = new Sink();
        plotter.NavigatorInfo.Children.SetNotificationSink(sink);

        // The user works on the control itself.
        control.YAxes.Item(0).Signals.Add();
        control.YAxes.Add();
        control.YAxes.Item(0).Signals.Item(1).Color = 0x00FF00;
        control.BinarySignals.Item(0).Color = 0xFF0000;
        control.YAxes.Item(0).Color = 0x0000FF;
        control.YAxes.Item(0).Selected = true;

        Assert.Equal(2, plotter.YAxes.Item(0).Signals.Count);
        Assert.Equal(2, plotter.YAxes.Count);
        Assert.Equal(2, plotter.NavigatorInfo.Children[1].Children.Count);
        Assert.Equal(4, plotter.NavigatorInfo.Children.Count);
        Assert.True(sink.Changes > 0);
        Assert.Equal(System.Drawing.Color.FromArgb(0, 0xFF, 0).ToArgb(), plotter.YAxes.Item(0).Signals.Item(1).Color.ToArgb());
        Assert.Equal(new[] { "Signals 0 Count", "Axes Count", "Signal 0 1 Color", "Binary 0 Color", "Axis 0 Color", "Axis 0 Selected" }, events);

        // A path whose index is past the wrappers still raises the event.
        plotter.COMInstrumentPropertyChanged("YAxes[7].Signals[3].Color");
        Assert.Equal("Signal 7 3 Color", events.Last());

        // XY mode off and on, then the control's state loaded by the host: the x axis stays on the control's x-signal.
        control.XYModeEnabled = true;
        control.XYModeEnabled = false;
        control.XYModeEnabled = true;
        Ole32.CreateStreamOnHGlobal(IntPtr.Zero, true, out IStream state);
        ((IPersistStreamInit)control).Save(state, false);
        state.Seek(0, 0, IntPtr.Zero);
        plotter.Load(Guid.Empty, "Plotter", 0, 0, 0, 0, state, null);
        // After loading, the adapter's x signal must use the same variable manager object as the
        // control's x signal.
        Assert.Same(control.XAxis.XYSignal.VariableManager, plotter.XAxis.XYSignal.MainVariableManager);
    }

    [Fact]
    public void TheOpenSignalsDialogFollowsAColourChangeOfItsSelectedSignal()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 0);
        plotter.YAxes.Item(0).Signals.Item(0).Selected = true;
        int before = -1, after = -1;
        // ShowSignalsAxesDialog blocks while the dialog is open, so a WinForms timer on the same
        // message loop polls for the dialog and does the checks inside it.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var dialog = Application.OpenForms.OfType<SignalsDialog>().FirstOrDefault();
            // The dialog is not open yet; the next tick tries again.
            if (dialog == null)
                return;
            timer.Stop();
            var tree = Descendants(dialog).OfType<MultiSelectionTreeView>().First();
            var node = tree.SelectedNodes.Single();
            before = node.ImageIndex;
            // The colour changes while the dialog is open, and the node's image index must change
            // with it.
            control.YAxes.Item(0).Signals.Item(0).Color = 0x123456;
            after = node.ImageIndex;
            // Closing the dialog lets ShowSignalsAxesDialog return.
            dialog.Close();
        };
        timer.Start();
        plotter.ShowSignalsAxesDialog(true, false, false);
        timer.Dispose();

        Assert.True(before >= 0);
        Assert.NotEqual(before, after);
    }

    /// <summary>
    /// Walks all nested child controls depth-first, each control before its own children.
    /// </summary>
    private static IEnumerable<Control> Descendants(Control control) =>
        control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
}
