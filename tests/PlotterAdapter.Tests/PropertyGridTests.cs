/*
 * Tests a plotter instrument adapter the way a host property grid and automation clients use it,
 * and checks that every change reaches the Plotter2Class control underneath. Page and Shows read
 * the rows the object's type converter lists, and Set walks a dotted row path and writes through
 * the last descriptor, as the grid would. Plotters come from TestHost.Create, or from Member when
 * they must belong to a PlotterArray, whose header synchronization then links them. Some checks
 * depend on control state, such as XY mode or zoom, that a test switches partway through.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using torneTec.Common;
using torneTec.Common.Automation.Implementation;
using torneTec.Common.MeasurementConfiguration;
using torneTec.Common.VariableAccessLib;
using torneTec.PlotterLib4;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Instruments;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Instruments.ArrayInstruments;
using torneTec.Visualization.Instruments.Header;
using torneTec.Visualization.Layouter;
using Xunit;
using Adapter = torneTec.Visualization.Instruments.Adapter;

namespace PlotterAdapter.Tests;

// The host's property grid asks each object's converter for its properties and writes through their descriptors.
public class PropertyGridTests
{
    /// <summary>
    /// Only rows marked browsable are listed, and a name with no listed row gives null from the
    /// collection's indexer. This lets callers test visibility by comparing with null.
    /// </summary>
    private static PropertyDescriptorCollection Page(object o) =>
        TypeDescriptor.GetConverter(o).GetProperties(null, o, new Attribute[] { BrowsableAttribute.Yes });

    /// <summary>
    /// Rows that the converter shows only in some modes, such as the XY-mode rows, appear or
    /// disappear here as the control's state changes.
    /// </summary>
    private static bool Shows(object o, string name) => Page(o)[name] != null;

    // Walks a dotted path of grid rows down from the selected object and writes the last one.
    private static void Set(object selected, string path, object value)
    {
        // For example, "YAxes.StackedView" splits into two names: the YAxes row is read from the
        // selected object, and StackedView is then looked up on the page of that value.
        string[] names = path.Split('.');
        object o = selected;
        // A single name skips this loop, so the write lands on the selected object itself. Only
        // the final row is asserted to exist.
        foreach (string name in names.Take(names.Length - 1))
            o = Page(o)[name].GetValue(o);
        PropertyDescriptor row = Page(o)[names.Last()];
        Assert.NotNull(row);
        // Writing through the descriptor runs the same setter path the grid uses, not the adapter
        // property directly.
        row.SetValue(o, value);
    }

    /// <summary>
    /// Reads the header's effective configuration, which the tests compare with what was written
    /// through automation or the grid.
    /// </summary>
    private static IHeaderConfiguration HeaderConfig(Plotter2InstrumentAdapter p) => ((InstrumentHeader)((IHeaderAccess)p).Header).Configuration;

    // A host measurement trigger hands its automation object out and takes it back.
    private class Trigger : ITrigger, IAutomationObjectProvider, IInternalObjectProvider
    {
        public string Name { get; set; }
        public bool Enabled => true;
        /// <summary>
        /// Both providers return the instance itself, so the trigger test can use Assert.Same on
        /// the control's settings and on the automation read-back.
        /// </summary>
        public object AutomationObject => this;
        public object InternalObject => this;
    }

    /// <summary>
    /// Only the extra IDurationTrigger interface separates this from Trigger, and it is enough to
    /// turn IsAdvancedStopTrigger off.
    /// </summary>
    private class DurationTrigger : Trigger, IDurationTrigger { }

    // Array members are attached before the host creates them.
    private static Plotter2InstrumentAdapter Member(PlotterArray array, IGlobalProperties global, out Plotter2Class control)
    {
        // Each member gets its own page, so the control it creates is always that page's first
        // child.
        var page = new LayoutPage();
        var components = new ClientComponents();
        components.Register<IVaVariableAccessManager>(VaVariableAccessManager.Instance);
        // Unlike TestHost.Create, this sets no Position and takes GlobalProperties from the
        // caller, so the members in one test share a single instance.
        var plotter = new Plotter2InstrumentAdapter { Name = "Member", InstrumentContainer = page, ClientComponentAccessProvider = components, GlobalProperties = global };
        plotter.AttachParent(array);
        plotter.Create();
        control = (Plotter2Class)page.Controls[0];
        return plotter;
    }

    [Fact]
    public void InstrumentPageShowsItsRowsAndWritesReachTheControl()
    {
        // Creates a plotter through TestHost.Create and returns the Plotter2Class control it
        // placed on its page.
        var plotter = TestHost.Create(out var control);

        // The row name is passed as the assertion message, so a failure names the missing row.
        Assert.False(Shows(plotter, "UseCustomColors"));
        foreach (string row in new[] { "PlotterHeader", "HeaderVisible", "DisplayVarInfo", "UseCustomHeaderVisibility", "YAxes", "TriggerSettings", "AutoSizingEnabled", "ActiveSignalHighlighted", "AnalogSignalsDialog", "BinarySignalsDialog" })
            Assert.True(Shows(plotter, row), row);

        Set(plotter, "YAxes.StackedView", true);
        // XAxisVisible and AutoSizingEnabled, although written under YAxes or at the top level,
        // are expected on control.BinarySignals.
        Set(plotter, "YAxes.XAxisVisible", false);
        Set(plotter, "AutoSizingEnabled", false);
        Set(plotter, "ActiveSignalHighlighted", true);

        Assert.True(control.YAxes.StackedView);
        Assert.False(control.BinarySignals.XAxisVisible);
        Assert.False(control.BinarySignals.AutoSizingEnabled);
        Assert.True(control.YAxes.ActiveSignalHighlighted);

        // The grid in a shown form has a text for every category and shows the signals' rows under Signals.
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 0);
        // The form is disposed at the end of the test; Categories shows it so the grid builds its
        // rows.
        using var form = new Form();
        GridItem[] categories = TestHost.Categories(form, plotter);
        // The Signals category must hold exactly these four rows, which are compared after sorting
        // by name.
        Assert.Equal(new[] { "ActiveSignalHighlighted", "AnalogSignalsDialog", "AutoSizingEnabled", "BinarySignalsDialog" },
            categories.Single(c => c.Label == "Signals").GridItems.Cast<GridItem>().Select(r => r.PropertyDescriptor.Name).OrderBy(n => n));
        // The signal page exists only because Fill added one axis with one signal.
        foreach (GridItem category in categories.Concat(TestHost.Categories(form, plotter.YAxes.Item(0).Signals.Item(0))))
            Assert.DoesNotContain("_", category.Label);
    }

    [Fact]
    public void HeaderSettingsShowOnTheHeaderAndFollowTheGlobalOnesUnlessCustom()
    {
        var plotter = TestHost.Create(out _);
        var global = (GlobalProperties)plotter.GlobalProperties;
        IViPlotterHeader header = ((IViPlotterInstrument)plotter).Header;
        var cells = (System.Collections.Generic.IList<CellBase>)((InstrumentHeader)((IHeaderAccess)plotter).Header).Lines.Item(0).Areas.Item(0).Lines.Item(0).Cells;

        // With custom settings off, writing Visible does not change the effective configuration.
        header.Visible = false;
        Assert.True(HeaderConfig(plotter).Visible);   // the layout's setting wins

        // Switching custom settings on applies the Visible value written earlier, so it was stored
        // while inactive.
        header.UseCustomHeaderSettings = true;
        Assert.False(HeaderConfig(plotter).Visible);
        header.Visible = true;
        // Hiding variable info is expected to hide every cell after the first three in the first
        // line of the first area.
        header.DisplayVariableInfo = false;
        Assert.True(HeaderConfig(plotter).Visible);
        // This guards against Assert.All passing on an empty sequence.
        Assert.True(cells.Count > 3);
        Assert.All(cells.Skip(3), c => Assert.False(c.Visible));

        // Back on the shared settings, the global InstrumentHeaderVisible now decides visibility.
        header.UseCustomHeaderSettings = false;
        global.InstrumentHeaderVisible = false;
        Assert.False(HeaderConfig(plotter).Visible);
    }

    [Fact]
    public void HeaderSettingsAreTheSameInAllPlottersOfAnArray()
    {
        var array = new PlotterArray();
        var global = new GlobalProperties();
        var first = Member(array, global, out _);
        var second = Member(array, global, out _);

        // A write on one member is expected to appear on the others through the array, both in the
        // property and in the header configuration.
        first.UseCustomHeaderVisibility = true;
        first.HeaderVisible = false;
        Assert.False(second.HeaderVisible);
        Assert.False(HeaderConfig(second).Visible);

        // A plotter joining later takes the array's settings.
        var third = Member(array, global, out _);
        // The third plotter has not written anything itself, yet it reads false.
        Assert.False(third.HeaderVisible);

        // A plotter that left no longer follows.
        second.DetachParent();
        // Only members still attached follow, so the third changes and the detached second keeps
        // true.
        first.DisplayVarInfo = false;
        Assert.True(second.DisplayVarInfo);
        Assert.False(third.DisplayVarInfo);

        // New settings the array hands out reach all its members and stay the array's.
        var manager = (ISynchronizationManager)array.SynchronizationManager;
        // Pushes header settings straight through the array's synchronization manager under the
        // header guid.
        manager.SetSynchronizationInfo(PlotterHeaderSynchronizationGuid.Guid, new SynchronizationInfo(new HeaderSynchronization { UseCustomSettings = false, HeaderVisible = false, VariableInfoVisible = true }));
        var info = (IHeaderSynchronization)manager.GetSynchronizationInfo(PlotterHeaderSynchronizationGuid.Guid).GetSubInstrumentInfo();
        // The tuple is (UseCustomSettings, HeaderVisible, VariableInfoVisible); the same values
        // must be stored by the array and applied to every attached member.
        Assert.Equal((false, false, true), (info.UseCustomSettings, info.HeaderVisible, info.VariableInfoVisible));
        foreach (var member in new[] { first, third })
            Assert.Equal((false, false, true), (member.UseCustomHeaderVisibility, member.HeaderVisible, member.DisplayVarInfo));

        // Without header synchronization each plotter keeps its own.
        array.HeaderSynchronizationEnabled = false;
        // With synchronization off, the third keeps false from the earlier step.
        first.HeaderVisible = true;
        Assert.False(third.HeaderVisible);
    }

    [Fact]
    public void AxesEditedInTheGridReachTheControl()
    {
        var plotter = TestHost.Create(out var control);
        // One axis with no signals is enough for YAxes.Item(0) to exist.
        TestHost.Fill(control, axes: 1, signalsPerAxis: 0, binarySignals: 0);
        Adapter.YAxis axis = plotter.YAxes.Item(0);

        Set(axis, "Label", "Speed");
        Set(axis, "Width", 80);
        Set(axis, "Max", 50.0);
        Set(axis, "Min", -50.0);
        control.Zoom.Enabled = true;
        // With zoom on, this write is ignored, so the control keeps 50 as Max.
        Set(axis, "Max", 60.0);   // locked while zoom is on

        Assert.Equal("Speed", control.YAxes.Item(0).Label);
        Assert.Equal(80, control.YAxes.Item(0).Width);
        Assert.Equal(50.0, control.YAxes.Item(0).Max);
        Assert.Equal(-50.0, control.YAxes.Item(0).Min);

        Adapter.XAxis xAxis = plotter.XAxis;
        // In time mode the X axis shows MinimumScrolling and hides Max.
        Assert.True(Shows(xAxis, "MinimumScrolling"));
        Assert.False(Shows(xAxis, "Max"));
        Set(xAxis, "Label", "Time");
        // VisibleTimeRange is written under the Sync row but lands in control.Settings.
        Set(xAxis, "Sync.VisibleTimeRange", 20.0);
        Assert.Equal("Time", control.XAxis.Label);
        Assert.Equal(20.0, control.Settings.VisibleTimeRange);

        // XY mode swaps the rows: MinimumScrolling is hidden and Max becomes writable.
        control.XYModeEnabled = true;
        Assert.False(Shows(xAxis, "MinimumScrolling"));
        Set(xAxis, "Max", 5.0);
        Assert.Equal(5.0, control.XAxis.Max);
    }

    // The host's enum drop-down offers only what the axis accepts.
    private class ListService : IServiceProvider, IWindowsFormsEditorService
    {
        public object[] Offered;
        /// <summary>
        /// Only the editor service is supplied; every other request gets null.
        /// </summary>
        public object GetService(Type t) => t == typeof(IWindowsFormsEditorService) ? this : null;
        /// <summary>
        /// Instead of showing the drop-down, this records the list box items the editor offers; it
        /// expects a ListBox.
        /// </summary>
        public void DropDownControl(Control c) => Offered = ((ListBox)c).Items.Cast<object>().ToArray();
        public void CloseDropDown() { }
        /// <summary>
        /// Never reached by the drop-down editor, so it returns None.
        /// </summary>
        public DialogResult ShowDialog(Form f) => DialogResult.None;
    }

    private static object[] OfferedTicFormats(object axis)
    {
        // The editor runs with a context carrying the axis and the row, as the grid passes it.
        // Offered stays null if DropDownControl is never called.
        PropertyDescriptor row = Page(axis)["TicFormat"];
        var service = new ListService();
        ((UITypeEditor)row.GetEditor(typeof(UITypeEditor))).EditValue(new GridContext(axis, row), service, row.GetValue(axis));
        return service.Offered;
    }

    [Fact]
    public void HoursTicFormatIsOfferedOnlyForTheXAxisInTimeMode()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 0, binarySignals: 0);

        // Y axes never offer hours; the X axis offers hours only while XY mode is off.
        Assert.DoesNotContain(Adapter.TicFormatConstants.tfcHours, OfferedTicFormats(plotter.YAxes.Item(0)));
        Assert.Contains(Adapter.TicFormatConstants.tfcHours, OfferedTicFormats(plotter.XAxis));
        control.XYModeEnabled = true;
        Assert.DoesNotContain(Adapter.TicFormatConstants.tfcHours, OfferedTicFormats(plotter.XAxis));
    }

    [Fact]
    public void CursorReadoutsChosenInGridAndAutomationReachTheControl()
    {
        var plotter = TestHost.Create(out var control);
        Adapter.PlotterHeader header = plotter.PlotterHeader;

        // In time mode the Trajectory row and the XYCursor T1 data row stay hidden.
        Assert.False(Shows(header, "Trajectory"));
        Assert.False(Shows(header.XYCursor, "CursorDataT1Visible"));
        // This three-level path reaches the XYCursor object through the grid rows.
        Set(plotter, "PlotterHeader.XYCursor.CursorDataX1Visible", true);
        ((IViPlotterInstrument)plotter).Header.CursorDataY2Visible = true;
        Assert.True(control.Header.CursorDataX1Visible);
        Assert.True(control.Header.CursorDataY2Visible);

        // XY mode makes the Trajectory row visible and enables the delta-T readout.
        control.XYModeEnabled = true;
        Assert.True(Shows(header, "Trajectory"));
        Set(plotter, "PlotterHeader.XYCursor.CursorDeltaTVisible", true);
        ((IViPlotterInstrument)plotter).Header.CursorDataTrajectoryMaxVisible = true;
        Assert.True(control.Header.CursorDeltaTVisible);
        Assert.True(control.Header.CursorDataTrajectoryMaxVisible);
    }

    [Fact]
    public void TriggerSettingsFromGridAndAutomationReachTheControl()
    {
        var plotter = TestHost.Create(out var control);
        IViPlotterTrigger trigger = ((IViPlotterInstrument)plotter).Trigger;
        var start = new Trigger { Name = "Start" };
        var stop = new Trigger { Name = "Stop" };

        trigger.TriggeredModeEnabled = true;
        trigger.OriginalTimeVisible = true;
        trigger.StartTrigger = start;
        trigger.StopTrigger = stop;
        // Grid writes follow the automation writes above, so both paths are checked on the same
        // settings.
        Set(plotter, "TriggerSettings.TriggerAxisMode", TriggerModeAxisModeConstantsReDef.tamExtendedAutoReset);
        Set(plotter, "TriggerSettings.AxisLengthFixedMode", 3.5);

        Assert.True(control.TriggerSettings.Enabled);
        Assert.True(control.TriggerSettings.ShowOriginalTimeEnabled);
        Assert.Same(start, control.TriggerSettings.StartTrigger);
        Assert.Same(stop, control.TriggerSettings.StopTrigger);
        // Reading back through automation returns the same trigger object.
        Assert.Same(stop, trigger.StopTrigger);
        // The control stores the axis mode as an int.
        Assert.Equal((int)TriggerModeAxisModeConstantsReDef.tamExtendedAutoReset, control.TriggerSettings.AxisMode);
        Assert.Equal(3.5, control.TriggerSettings.FixedLength);
        // The StartTriggerName row shows the Name of the start trigger.
        Assert.Equal("Start", Page(plotter.TriggerSettings)["StartTriggerName"].GetValue(plotter.TriggerSettings));

        // The axis mode applies only to an advanced stop trigger, not a duration.
        Assert.True(plotter.TriggerSettings.IsAdvancedStopTrigger);
        // Replacing the stop trigger with a duration trigger turns IsAdvancedStopTrigger off.
        trigger.StopTrigger = new DurationTrigger();
        Assert.False(plotter.TriggerSettings.IsAdvancedStopTrigger);
    }

    [Fact]
    public void TimeWindowZoomGridAndBackgroundReachTheControl()
    {
        var array = new PlotterArray();
        var plotter = Member(array, new GlobalProperties(), out var control);
        var vi = (IViPlotterInstrument)plotter;

        vi.Settings.VisibleTimeRange = 4.0;
        // The first visible time follows from last minus range: 12 − 4 = 8.
        vi.Settings.LastVisibleTimeValue = 12.0;
        vi.Settings.SynchronizedEnabled = true;
        vi.Grid.Visible = false;
        plotter.Zoom.Execute(0, 1, 1, 0);
        plotter.Zoom.Execute(0, 2, 2, 0);
        // After two zooms and one undo, the stack still holds 2 entries and the control's position
        // is 1.
        plotter.Zoom.Undo();

        Assert.Equal(8.0, vi.Settings.FirstVisibleTimeValue);
        Assert.True(control.Settings.SynchronizedEnabled);
        Assert.False(control.Grid.Visible);
        Assert.Equal(2, plotter.Zoom.StackSize);
        Assert.Equal(1, control.Zoom.StackPosition);

        // A selected array member without header takes the array's selection colour as background.
        plotter.HeaderVisible = false;
        plotter.InternalSelection = true;
        // The control holds colours as uint, so the expected colour is converted the same way.
        Assert.Equal(ConversionHelper.ConvertColorToUint(array.SelectionColor), control.Background.Color);
        plotter.InternalSelection = false;
        // Deselecting returns the background to the global plotter background colour.
        Assert.Equal(ConversionHelper.ConvertColorToUint(plotter.GlobalProperties.PlotterBackgroundColor), control.Background.Color);

        // Picture settings go through a new wrapper over the control's background, and the
        // automation enum maps onto the control library's enum.
        var picture = new Adapter.Background(control.Background).Picture;
        picture.Path = "logo.png";
        picture.Style = torneTec.Common.Automation.Enums.PictureStyleConstants.pscStretch;
        Assert.Equal("logo.png", control.Background.Picture.Path);
        Assert.Equal(torneTec.PlotterLib4.PictureStyleConstants.pscStretch, control.Background.Picture.Style);
    }

    [Fact]
    public void HeaderTriggerAndViewAutomationRefuseADeletedPlotter()
    {
        var plotter = TestHost.Create(out _);
        var vi = (IViPlotterInstrument)plotter;
        IViPlotterHeader header = vi.Header;
        IViPlotterTrigger trigger = vi.Trigger;
        IViPlotterSettings settings = vi.Settings;
        IViGrid grid = vi.Grid;

        // The interface references were taken before Delete, so the calls below go through objects
        // that belong to a deleted plotter.
        plotter.Delete();

        foreach (Action call in new Action[] { () => header.CursorDataX1Visible = true, () => header.Visible = false,
            () => trigger.TriggeredModeEnabled = true, () => _ = trigger.StartTrigger, () => settings.VisibleTimeRange = 1, () => grid.Visible = false })
            Assert.Equal("Object is invalid.", Assert.Throws<COMException>(call).Message);
    }
}
