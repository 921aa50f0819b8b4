using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.DragAndDrop;
using torneTec.Visualization.Layouter;
using Xunit;

namespace PlotterAdapter.Tests;

// The menus the host asks for: the drop menu of a right-button drag and the header trigger icon's menu.
public class ContextMenuTests
{
    private static ToolStripItem Item(ContextMenuStrip menu, string text) => menu.Items.Cast<ToolStripItem>().Single(i => i.Text == text);

    [Fact]
    public void TheDropMenuOfSignalsOffersMoveAndCopyAndCopyAddsThemAtTheTarget()
    {
        var plotter = DragDropTests.Create(out var control);
        TestHost.Fill(control, axes: 2, signalsPerAxis: 1, binarySignals: 0);
        DragDropTests.Connect(plotter, "YAxes[0].Signals[0]", "Menu.Speed");
        control.YAxes.Item(0).Signals.Item(0).Selected = true;
        var data = DragDropTests.StartDrag(plotter, control, new Point(30, 39), "Plotter_Signals_Format");
        var e = DragDropTests.Args(data, control, new Point(90, 150));

        Assert.NotNull(plotter.GetRelevantDropTarget(e));
        ContextMenuStrip menu = plotter.GetContextMenuDragDrop(new Point(e.X, e.Y), e);
        Assert.Equal(new[] { "Move signals", "Copy signals" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));

        Item(menu, "Copy signals").PerformClick();
        data.NotifyDragSource(data.UsedEffect);

        Assert.Equal(DragDropEffects.Copy, data.UsedEffect);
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

        plotter.GetRelevantDropTarget(e);
        ContextMenuStrip menu = plotter.GetContextMenuDragDrop(new Point(e.X, e.Y), e);
        Item(menu, "Connect variables").PerformClick();

        Assert.Equal(new[] { "Menu.A", "Menu.B" }, new[] { control.YAxes.Item(0).Signals.Item(0).Name, control.YAxes.Item(0).Signals.Item(1).Name });
    }

    // A right click on the header's trigger icon suppresses the container's own menu on button-down; when there
    // is no signal to offer a raster menu for, the container's menu must come back on button-up.
    [Fact]
    public void ARightClickOnTheHeaderTriggerIconOfAnEmptyPlotterGivesTheContainerItsMenuBack()
    {
        var plotter = DragDropTests.Create(out var control);
        var page = (LayoutPage)plotter.InstrumentContainer;
        Cursor.Position = page.PointToScreen(new Point(30, 10));

        plotter.DispatchWindowMessage(Message.Create(page.Handle, 516, IntPtr.Zero, IntPtr.Zero));
        Assert.False(page.AllowContextMenu);
        plotter.DispatchWindowMessage(Message.Create(page.Handle, 517, IntPtr.Zero, IntPtr.Zero));

        Assert.True(page.AllowContextMenu);
    }
}
