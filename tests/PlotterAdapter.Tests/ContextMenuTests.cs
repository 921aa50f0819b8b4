/*
 * Checks the context menus the plotter adapter builds: the drop menu shown when a drag ends with
 * the right button, and the menu behind the header's trigger icon. Each test creates a plotter
 * through DragDropTests.Create and fills the native control through TestHost.Fill. It then drives
 * the menu either by clicking items with PerformClick or by sending raw mouse messages to the
 * layout page and pumping the message loop. A menu the adapter shows on its own is caught by a
 * message filter, and a modal dialog is read and closed from a timer tick while the click that
 * opened it is still running.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.MeasurementConfiguration;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.DragAndDrop;
using Adapter = torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Layouter;
using Xunit;

namespace PlotterAdapter.Tests;

// The menus the host asks for: the drop menu of a right-button drag and the header trigger icon's menu.
public class ContextMenuTests
{
    /// <summary>
    /// Single fails when no item or more than one item has the text, so each lookup also checks
    /// that the entry is unique.
    /// </summary>
    private static ToolStripItem Item(ContextMenuStrip menu, string text) => menu.Items.Cast<ToolStripItem>().Single(i => i.Text == text);

    [Fact]
    public void TheDropMenuOfSignalsOffersMoveAndCopyAndCopyAddsThemAtTheTarget()
    {
        var plotter = DragDropTests.Create(out var control);
        TestHost.Fill(control, axes: 2, signalsPerAxis: 1, binarySignals: 0);
        DragDropTests.Connect(plotter, "YAxes[0].Signals[0]", "Menu.Speed");
        control.YAxes.Item(0).Signals.Item(0).Selected = true;
        // The drag starts on signal 0 of axis 0, whose first signal row lies around (30, 39); it
        // is released at (90, 150), in axis 1's column below its signals.
        var data = DragDropTests.StartDrag(plotter, control, new Point(30, 39), "Plotter_Signals_Format");
        var e = DragDropTests.Args(data, control, new Point(90, 150));

        // The drop target is looked up first, as the host does, and the menu is then asked for at
        // the same screen point.
        Assert.NotNull(plotter.GetRelevantDropTarget(e));
        ContextMenuStrip menu = plotter.GetContextMenuDragDrop(new Point(e.X, e.Y), e);
        Assert.Equal(new[] { "Move signals", "Copy signals" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));

        // The click only chooses the effect; the notification of the source that follows decides
        // whether the source keeps its signal.
        Item(menu, "Copy signals").PerformClick();
        data.NotifyDragSource(data.UsedEffect);

        Assert.Equal(DragDropEffects.Copy, data.UsedEffect);
        // After a copy, axis 0 still has its one signal and axis 1 has its own signal plus the
        // copied one at index 1.
        Assert.Equal(1, control.YAxes.Item(0).Signals.Count);
        Assert.Equal(2, control.YAxes.Item(1).Signals.Count);
        Assert.Equal("Menu.Speed", control.YAxes.Item(1).Signals.Item(1).Name);
    }

    [Fact]
    public void TheDropMenuOfVariablesConnectsThemWhereTheyWereDropped()
    {
        var plotter = DragDropTests.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 0, binarySignals: 0);
        var data = new ClipboardDataContainer();
        data.SetData(VaVariableAccessManager.DataFormat, TestHost.Variables("Menu.A", "Menu.B"));
        var e = DragDropTests.Args(data, control, new Point(30, 150), allowed: DragDropEffects.Link | DragDropEffects.Copy);

        // The result is not used; the call keeps the host's order of looking up the target before
        // the menu is built.
        plotter.GetRelevantDropTarget(e);
        ContextMenuStrip menu = plotter.GetContextMenuDragDrop(new Point(e.X, e.Y), e);
        Item(menu, "Connect variables").PerformClick();

        // Both variables become signals 0 and 1 of the empty axis, in the order they were put into
        // the data.
        Assert.Equal(new[] { "Menu.A", "Menu.B" }, new[] { control.YAxes.Item(0).Signals.Item(0).Name, control.YAxes.Item(0).Signals.Item(1).Name });
    }

    // A right click on the header's trigger icon suppresses the container's own menu on button-down; when there
    // is no signal to offer a raster menu for, the container's menu must come back on button-up. That menu
    // offers the plotter's own commands.
    [Fact]
    public void ARightClickOnTheHeaderTriggerIconOfAnEmptyPlotterGivesBackTheContainerMenuWithThePlotterCommands()
    {
        var plotter = DragDropTests.Create(out var control);
        var page = (LayoutPage)plotter.InstrumentContainer;
        // The messages below carry zero parameters, so the cursor is placed over header point (30,
        // 10) of the page instead.
        Cursor.Position = page.PointToScreen(new Point(30, 10));

        // 516 and 517 are the Win32 right-button down and up messages.
        plotter.DispatchWindowMessage(Message.Create(page.Handle, 516, IntPtr.Zero, IntPtr.Zero));
        Assert.False(page.AllowContextMenu);
        plotter.DispatchWindowMessage(Message.Create(page.Handle, 517, IntPtr.Zero, IntPtr.Zero));

        Assert.True(page.AllowContextMenu);
        // The plotter is filled only after the click, so the trigger icon had no signal to build a
        // raster menu for.
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 0);
        plotter.YAxes.Item(0).Selected = true;
        plotter.YAxes.Item(0).Signals.Item(0).Selected = true;
        ContextMenuStrip menu = plotter.GetContextMenu(new Point(100, 100));
        Assert.Equal(new[] { "Signals properties", "Axes properties", "Signals dialog", "Axes dialog" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
        Assert.Same(plotter.YAxes.Item(0).Signals.Item(0), ChooseWhileDialogOpen(menu, "Signals dialog"));
        Assert.Same(plotter.YAxes.Item(0), ChooseWhileDialogOpen(menu, "Axes dialog"));
    }

    // Chooses a menu entry that opens the signals dialog; returns what its tree has selected, then closes it.
    private static object ChooseWhileDialogOpen(ContextMenuStrip menu, string text)
    {
        object selected = null;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var dialog = Application.OpenForms.OfType<Adapter.SignalsDialog>().FirstOrDefault();
            if (dialog == null || !dialog.Visible) return;
            timer.Stop();
            try { selected = ((Adapter.MultiSelectionTreeView)dialog.Controls.Find("treeView1", true)[0]).SelectedNodes.Single().Tag; }
            finally { dialog.Close(); }
        };
        timer.Start();
        Item(menu, text).PerformClick();
        timer.Dispose();
        return selected;
    }

    /// <summary>
    /// Platform name that the raster's menu text is built from, together with the raster name, as
    /// in "Crank (ECU)".
    /// </summary>
    private sealed class Platform : IPlatform { public string Name => "ECU"; }
    /// <summary>
    /// Acts as both the triggered raster and its signal: Raster returns the object itself and there
    /// is no stop trigger.
    /// </summary>
    private sealed class CrankRaster : ITriggeredRaster, ISignal
    {
        public string Name => "Crank";
        public IPlatform Platform { get; } = new Platform();
        public ITrigger StopTrigger => null;
        public IRaster Raster => this;
    }
    private sealed class Trigger : ITrigger { public string Name => "Ignition"; public bool Enabled => true; }
    /// <summary>
    /// Buffered variable whose signal is the raster, so connecting it gives the trigger icon menu a
    /// raster entry.
    /// </summary>
    private sealed class BufferVariable : IVaBufferVariableInfo
    {
        public string Path => "Menu.Buffered";
        public bool IsBitVariable => false;
        public ISignal Signal { get; } = new CrankRaster();
    }
    /// <summary>
    /// The trigger icon menu is opened by the adapter and not returned, so this filter keeps the
    /// last visible context menu strip that any message is addressed to; returning false passes
    /// every message on.
    /// </summary>
    private sealed class Found : IMessageFilter
    {
        public ContextMenuStrip Menu;
        public bool PreFilterMessage(ref Message m) { if (Control.FromHandle(m.HWnd) is ContextMenuStrip c && c.Visible) Menu = c; return false; }
    }

    /// <summary>
    /// Runs the message loop for about ms milliseconds, sleeping 10 ms between passes, so timers,
    /// hovering and menu opening can happen.
    /// </summary>
    private static void Pump(int ms) { for (var end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; System.Threading.Thread.Sleep(10)) Application.DoEvents(); }

    // The user hovers a raster in the trigger icon's menu and closes it without a click, or clicks "Current settings":
    // the triggers are as before. Windows Forms on .NET raises the click before the menu closes, Mono after it.
    [Theory]
    [InlineData(null)]
    [InlineData(true)]
    [InlineData(false)]
    public void HoveringARasterInTheTriggerIconMenuAndClosingItPutsTheTriggersBack(bool? clickBeforeClose)
    {
        var plotter = DragDropTests.Create(out var control);
        var page = (LayoutPage)plotter.InstrumentContainer;
        // The page must be on a shown form so that the menu can open and the hover can be tracked
        // in screen coordinates.
        var form = new Form { Size = new Size(1100, 500) };
        form.Controls.Add(page);
        form.Show();
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 0);
        VaVariableAccessManager.Instance.Add(new BufferVariable());
        plotter.ConnectionObjectInternal.ConnectReadVariable("YAxes[0].Signals[0]", "Menu.Buffered");
        var start = new Trigger();
        plotter.TriggerSettings.StartTrigger = start;
        var found = new Found();
        Application.AddMessageFilter(found);
        Cursor.Position = page.PointToScreen(new Point(30, 10));

        plotter.DispatchWindowMessage(Message.Create(page.Handle, 516, IntPtr.Zero, IntPtr.Zero));
        plotter.DispatchWindowMessage(Message.Create(page.Handle, 517, IntPtr.Zero, IntPtr.Zero));
        // The menu opens outside the dispatch calls, so the loop is pumped for 200 ms while the
        // filter catches it.
        Pump(200);
        Application.RemoveMessageFilter(found);
        ToolStripItem raster = Item(found.Menu, "Crank (ECU)");
        // Hovers 10 px right of and 5 px below the raster item's top-left corner; after a second
        // the raster is previewed as the leading raster.
        Cursor.Position = found.Menu.PointToScreen(new Point(raster.Bounds.X + 10, raster.Bounds.Y + 5));
        Pump(1000);
        Assert.NotNull(control.TriggerSettings.LeadingRaster);
        // With true, the close caused by the item click is cancelled, so the menu only closes at
        // the Close call after the click; with false the click itself may close it; null closes it
        // without any click.
        found.Menu.Closing += (s, e) => e.Cancel = clickBeforeClose == true && e.CloseReason == ToolStripDropDownCloseReason.ItemClicked;
        if (clickBeforeClose != null) Item(found.Menu, "Current settings").PerformClick();
        found.Menu.Close();
        form.Dispose();

        // The start trigger is the same object again, and the previewed leading raster is gone.
        Assert.Same(start, control.TriggerSettings.StartTrigger);
        Assert.Null(control.TriggerSettings.LeadingRaster);
    }
}
