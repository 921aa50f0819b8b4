/*
 * Drives the plotter adapter through its life: creation mirrored into wrappers and navigator,
 * deletion, loading saved control state from a layout stream, copy and paste, and painting while
 * inactive, unconnected or selected in an array. Each test builds a fresh adapter and control
 * through TestHost.Create and, where needed, populates the control with TestHost.Fill before
 * acting. Helpers save a filled control's state into an in-memory COM stream and replay the host's
 * copy-and-paste sequence. Others render a page to a bitmap for pixel checks and define a minimal
 * array parent that counts red-border requests.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using torneTec.Common;
using torneTec.Common.Interop.Win32Native;
using torneTec.Common.VariableAccessLib;
using torneTec.PlotterLib4;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Instruments;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Instruments.ArrayInstruments;
using torneTec.Visualization.Instruments.COMInterfaces;
using torneTec.Visualization.Layouter;
using Xunit;

namespace PlotterAdapter.Tests;

public class LifeCycleTests
{
    /// <summary>
    /// Layout type id passed to Load; the tests expect it to select PLOTTERTYPE_CD_54 and to hide
    /// the header.
    /// </summary>
    private static readonly Guid CD54Layout = new Guid("1652A0F1-6A69-11d1-B1B5-006097771B65");

    [Fact]
    public void CreatingThePlotterMirrorsTheControlInWrappersAndNavigator()
    {
        var plotter = TestHost.Create(out var control);
        // Two y axes of two signals each plus one binary signal, so the navigator root should hold
        // 2 + 2 nodes: the x axis, both y axes and the binary signals node.
        TestHost.Fill(control, axes: 2, signalsPerAxis: 2, binarySignals: 1);

        Assert.Equal(2, plotter.YAxes.Count);
        // Item takes zero-based indices, so Item(1) is the second axis.
        Assert.Equal(2, plotter.YAxes.Item(1).Signals.Count);
        Assert.Equal(1, plotter.BinarySignals.Count);
        Assert.Equal(2 + 2, plotter.NavigatorInfo.Children.Count);
    }

    [Fact]
    public void DeletingThePlotterInvalidatesItAndTheHandlesAutomationHolds()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 1);
        // The handles are taken through the automation interface before Delete so the test can
        // check afterwards that they went invalid along with the adapter.
        IViPlotterInstrument automation = plotter;
        IViSignal signal = automation.YAxes.Item(0).Signals.Item(0);
        IViBinarySignal binarySignal = automation.BinarySignals.Item(0);
        // The page is taken now because Delete removes the control from it.
        var page = (LayoutPage)control.Parent;

        automation.Delete();

        Assert.False(plotter.IsValid);
        Assert.Empty(page.Controls);
        // After Delete, any access on the adapter or on a handle it handed out throws a
        // COMException with this message.
        Assert.Equal("Object is invalid.", Assert.Throws<COMException>(() => automation.Grid).Message);
        Assert.Equal("Object is invalid.", Assert.Throws<COMException>(() => signal.Name).Message);
        Assert.Equal("Object is invalid.", Assert.Throws<COMException>(() => binarySignal.Name).Message);
    }

    [Fact]
    public void LoadingAnOlderLayoutStreamReadsTheControlStateAndHidesTheHeader()
    {
        // The stream holds the state of a separate control filled with two axes of one signal
        // each.
        IStream stream = SavedControlState(axes: 2);
        var plotter = TestHost.Create(out var control);

        // Position and size are all zero and the last argument is null; only the layout id and
        // stream matter here.
        plotter.Load(CD54Layout, "Plotter", 0, 0, 0, 0, stream, null);

        Assert.Equal(PlotterTypeConstants.PLOTTERTYPE_CD_54, control.PlotterType);
        Assert.Equal(2, plotter.YAxes.Count);
        Assert.Equal(1, plotter.YAxes.Item(1).Signals.Count);
        // Loading with this layout id turns on custom header visibility and hides the header.
        Assert.True(plotter.UseCustomHeaderVisibility);
        Assert.False(plotter.HeaderVisible);
    }

    [Fact]
    public void EachLayoutTypeSetsItsPlotterTypeAndOnlyTheOlderOnesHideTheHeader()
    {
        // The two fixed ids must yield their plotter types and a hidden header, while a fresh
        // random id yields PLOTTERTYPE_UNDEFINED and keeps the header shown.
        var cases = new (string Guid, PlotterTypeConstants Type, bool HeaderHidden)[]
        {
            ("77FAAFAF-59FD-11d2-B2EA-006097771B65", PlotterTypeConstants.PLOTTERTYPE_CD_53, true),
            ("82178C50-6D67-11d1-B1BB-006097771B65", PlotterTypeConstants.PLOTTERTYPE_DEFAULT, true),
            (Guid.NewGuid().ToString(), PlotterTypeConstants.PLOTTERTYPE_UNDEFINED, false),
        };
        foreach (var c in cases)
        {
            var plotter = TestHost.Create(out var control);
            // Each case gets its own freshly saved stream, which SavedControlState rewinds to its
            // start, because reading a stream advances its position.
            plotter.Load(new Guid(c.Guid), "Plotter", 0, 0, 0, 0, SavedControlState(axes: 1), null);
            Assert.Equal(c.Type, control.PlotterType);
            Assert.Equal(1, plotter.YAxes.Count);
            Assert.Equal(c.HeaderHidden, !plotter.HeaderVisible);
        }

        // A child instrument of an older layout takes the type it is given; its header is left alone.
        var child = TestHost.Create(out var childControl);
        // Here the plotter type is given directly rather than derived from a layout id.
        child.DeserializeChildInstrumentControlDesk(PlotterTypeConstants.PLOTTERTYPE_CD_53, SavedControlState(axes: 3));
        Assert.Equal(PlotterTypeConstants.PLOTTERTYPE_CD_53, childControl.PlotterType);
        Assert.Equal(3, child.YAxes.Count);
        Assert.True(child.HeaderVisible);
    }

    [Fact]
    public void ABrokenLayoutStreamLeavesThePlotterAsItIs()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 0);
        // An empty stream holds no control state, so the read inside Load fails; the filled
        // control must keep its one axis and one signal.
        Ole32.CreateStreamOnHGlobal(IntPtr.Zero, true, out IStream empty);

        plotter.Load(CD54Layout, "Plotter", 0, 0, 0, 0, empty, null);

        Assert.Equal(1, plotter.YAxes.Count);
        Assert.Equal(1, plotter.YAxes.Item(0).Signals.Count);
    }

    [Fact]
    public void ACopyBringsBackTheInstrumentItsHeaderSettingsAndItsConnections()
    {
        var plotter = TestHost.Create(out _);
        // Two variables are connected; on the copy they are expected as one y signal and one
        // binary signal, with their paths in this order.
        plotter.ConnectionObjectInternal.ConnectWithVariables(TestHost.Variables("Copy/Speed", "Copy/DoorBit"));
        // Each flag set here is checked on the copy to show that header and selection settings
        // survive the clone.
        plotter.UseCustomHeaderVisibility = true;
        plotter.HeaderVisible = false;
        plotter.DisplayVarInfo = false;
        plotter.InternalSelection = true;

        var copy = Paste(plotter);

        Assert.Equal(1, copy.YAxes.Count);
        Assert.Equal(1, copy.YAxes.Item(0).Signals.Count);
        Assert.Equal(1, copy.BinarySignals.Count);
        Assert.True(copy.UseCustomHeaderVisibility);
        Assert.False(copy.HeaderVisible);
        Assert.False(copy.DisplayVarInfo);
        Assert.True(copy.InternalSelection);
        var managers = copy.GetAllVariableManagers();
        // The ?. turns a manager without variable info into a null path, so the assertion fails
        // instead of throwing.
        Assert.Equal(new[] { "Copy/Speed", "Copy/DoorBit" }, managers.Select(m => m.GetVariableInfo()?.Path));
        // Each manager must point at the copy's own connection object, not the original's.
        Assert.All(managers, m => Assert.Same(copy.ConnectionObjectInternal, m.ConnectionObject));
        Assert.True(copy.ConnectionObjectInternal.IsSufficientConnected());
    }

    [Fact]
    public void AnInactivePlotterDrawsItsHeaderAndACrossWhereItStands()
    {
        var plotter = TestHost.Create(out var control);
        var page = (LayoutPage)control.Parent;
        // A 470x370 page with the plotter at (10,10) of size 450x350 leaves a 10-pixel margin, and
        // 235 = 10 + 450/2 is the plotter's horizontal centre.
        page.Size = new Size(470, 370);

        plotter.IsActive = false;
        plotter.Position = new Rectangle(10, 10, 450, 350);
        using (Bitmap inactive = Paint(page))
        {
            // While inactive the control is hidden and the adapter paints in its place.
            Assert.False(control.Visible);
            // (5,5) lies in the margin outside the plotter, so it must show the page background.
            Assert.Equal(page.BackColor.ToArgb(), inactive.GetPixel(5, 5).ToArgb());
            // (300,20) lies near the top of the plotter and is expected white from the header the
            // inactive plotter draws.
            Assert.Equal(Color.White.ToArgb(), inactive.GetPixel(300, 20).ToArgb());
            Assert.True(CrossAt(inactive, 235, 196, page.BackColor));
        }

        // Once active the control is shown again, the white header paint and the cross are gone,
        // and the same points show the page background.
        plotter.IsActive = true;
        using (Bitmap active = Paint(page))
        {
            Assert.True(control.Visible);
            Assert.Equal(page.BackColor.ToArgb(), active.GetPixel(300, 20).ToArgb());
            Assert.False(CrossAt(active, 235, 196, page.BackColor));
        }
    }

    [Fact]
    public void ARedBorderMarksAPlotterNotSufficientlyConnectedButInAnArrayTheArrayDrawsIt()
    {
        var plotter = TestHost.Create(out var control);
        var page = (LayoutPage)control.Parent;
        page.Size = new Size(470, 370);
        plotter.Position = new Rectangle(10, 10, 450, 350);
        // (8,100) lies two pixels left of the plotter's left edge at x = 10, where a red border
        // would appear.
        Color Edge() { using Bitmap b = Paint(page); return b.GetPixel(8, 100); }

        // An empty, unconnected plotter gets the red border.
        plotter.UpdateRedBorderState();
        Assert.Equal(Color.Red.ToArgb(), Edge().ToArgb());
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 0);
        // With one signal and one connected variable the border stays red; it clears only after
        // the signal is removed.
        plotter.ConnectionObjectInternal.ConnectWithVariables(TestHost.Variables("Border/Speed"));
        plotter.UpdateRedBorderState();
        Assert.Equal(Color.Red.ToArgb(), Edge().ToArgb());
        plotter.YAxes.Item(0).Signals.Remove(0);
        plotter.UpdateRedBorderState();
        Assert.Equal(page.BackColor.ToArgb(), Edge().ToArgb());

        var array = new PlotterArray();
        var member = TestHost.Create(out _);
        // As an array member, the plotter hands the border update to its parent, which counts
        // exactly one call.
        member.AttachParent(array);
        member.UpdateRedBorderState();
        Assert.Equal(1, array.RedBorderUpdates);
    }

    [Fact]
    public void ASelectedArrayMemberWithoutHeaderShowsItsAxesOnTheSelectionColour()
    {
        // The control stores colours as BGR integers, so expected values are packed with Bgr
        // before comparing.
        uint white = Bgr(Color.White), navy = Bgr(Color.Navy), black = Bgr(Color.Black);

        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 0);
        ((GlobalProperties)plotter.GlobalProperties).PlotterForegroundColor = Color.White;
        plotter.AttachParent(new PlotterArray());
        // While the header is visible, selecting the member does not recolour anything.
        plotter.InternalSelection = true;
        Assert.Equal(white, control.Background.Color);
        Assert.Equal(black, control.XAxis.Color);

        // Hiding the header of a selected member paints the array's SelectionColor (Navy) behind
        // it and the foreground colour onto its axes.
        plotter.HeaderVisible = false;
        Assert.Equal(navy, control.Background.Color);
        Assert.Equal(white, control.YAxes.Item(0).Color);
        Assert.Equal(white, control.XAxis.Color);

        // Deselecting restores the white background.
        plotter.InternalSelection = false;
        Assert.Equal(white, control.Background.Color);

        // Selected while the header is already hidden, with no y axis yet.
        var empty = TestHost.Create(out var emptyControl);
        ((GlobalProperties)empty.GlobalProperties).PlotterForegroundColor = Color.White;
        empty.AttachParent(new PlotterArray());
        // The order is reversed here: the header is hidden first and the member selected
        // afterwards, and the x axis must still take the foreground colour.
        empty.HeaderVisible = false;
        empty.InternalSelection = true;
        Assert.Equal(navy, emptyControl.Background.Color);
        Assert.Equal(white, emptyControl.XAxis.Color);
    }

    /// <summary>
    /// Red goes to the low byte; for example Color.Red (255,0,0) gives 0x0000FF and Color.Navy
    /// (0,0,128) gives 0x800000.
    /// </summary>
    private static uint Bgr(Color c) => (uint)(c.R | c.G << 8 | c.B << 16);

    // Whether a line passes near the point (the cross is drawn anti-aliased).
    private static bool CrossAt(Bitmap bitmap, int x, int y, Color background) =>
        Enumerable.Range(y - 4, 9).Any(row => bitmap.GetPixel(x, row).ToArgb() != background.ToArgb());

    /// <summary>
    /// Renders the page and its child controls at full size; the caller owns and must dispose the
    /// returned bitmap.
    /// </summary>
    private static Bitmap Paint(Control page)
    {
        var bitmap = new Bitmap(page.Width, page.Height);
        page.DrawToBitmap(bitmap, new Rectangle(Point.Empty, page.Size));
        return bitmap;
    }

    /// <summary>
    /// Fills a separate control, saves its state through IPersistStreamInit into a growable HGlobal
    /// stream, and returns that stream for Load to read.
    /// </summary>
    private static IStream SavedControlState(int axes)
    {
        var source = TestHost.Create(out var control);
        TestHost.Fill(control, axes, signalsPerAxis: 1, binarySignals: 0);
        Ole32.CreateStreamOnHGlobal(IntPtr.Zero, true, out IStream stream);
        ((IPersistStreamInit)control).Save(stream, false);
        // Rewinds to offset 0; otherwise the reader would start at the end of the written data.
        stream.Seek(0, 0, IntPtr.Zero);
        return stream;
    }

    // Copy and paste as the host does them: CloneObject, then the copy is created on a page.
    private static Plotter2InstrumentAdapter Paste(Plotter2InstrumentAdapter plotter)
    {
        // CloneObject alone leaves the copy uncreated; it needs a container and client components
        // before Create.
        var copy = InstrumentCOMAdapterPlotter.CloneObject(plotter);
        var components = new ClientComponents();
        // The variable access manager is registered so the copy can resolve the variables it
        // restores.
        components.Register<IVaVariableAccessManager>(VaVariableAccessManager.Instance);
        copy.InstrumentContainer = new LayoutPage();
        copy.ClientComponentAccessProvider = components;
        copy.Create();
        return copy;
    }

    // The array instrument a plotter can be a member of.
    private sealed class PlotterArray : ConnectableInstrument, IArrayInstrument, IPlotterArray
    {
        /// <summary>
        /// Incremented once for each UpdateRedBorderState call that a member forwards to this
        /// parent.
        /// </summary>
        public int RedBorderUpdates;
        /// <summary>
        /// The array has no connection object of its own.
        /// </summary>
        protected override ConnectionObject CreateConnectionObject() => null;
        public override void UpdateRedBorderState() => RedBorderUpdates++;
        public object SynchronizationManager => null;
        public bool ColoredSelectionEnabled => true;
        public bool MaximizeState => false;
        /// <summary>
        /// Colour applied to a selected member whose header is hidden.
        /// </summary>
        public Color SelectionColor => Color.Navy;
        public bool HeaderSynchronizationEnabled => false;
        public object SelectedChild => null;
    }
}
