/*
 * Exercises the adapter's property-grid editors and dialogs the way the host grid uses them. A
 * drop-down editor is opened through EditValue with a DropDown object that serves as the grid's
 * editor service: it shows the editor control in a form and runs the test's actions on it before
 * returning. A modal dialog opened by a button cell is handled from a timer tick, because the
 * click blocks until the dialog closes. User input with no public trigger is raised by invoking
 * the protected On... handlers through reflection, and a held Ctrl key is produced by writing
 * Mono's X11 keyboard state. Each test then checks the native control's values to confirm the
 * edits reached it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Lib = torneTec.PlotterLib4;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Layouter;
using torneTec.Visualization.PropertyGrid;
using Xunit;
using Adapter = torneTec.Visualization.Instruments.Adapter;
using Enums = torneTec.Common.Automation.Enums;

namespace PlotterAdapter.Tests;

// Drop-down editors as the host grid opens them (the grid hands the edited objects as an array), and the dialogs.
public class EditorTests
{
    // Shows the drop-down in a window and lets the user act on it, as the grid's drop-down does.
    private class DropDown : IServiceProvider, IWindowsFormsEditorService
    {
        /// <summary>
        /// The test's actions on the editor control, run while the control is shown.
        /// </summary>
        private readonly Action<Control> user;
        private Form window;
        public bool Closed;
        public DropDown(Action<Control> user) { this.user = user; }
        public object GetService(Type t) => t == typeof(IWindowsFormsEditorService) ? this : null;
        /// <summary>
        /// The editor calls this and continues only when it returns; the form is shown, the actions
        /// run, and the using block then disposes the form together with the control it holds.
        /// </summary>
        public void DropDownControl(Control control)
        {
            using (window = new Form { ShowInTaskbar = false })
            {
                window.Controls.Add(control);
                window.Show();
                user(control);
            }
        }
        /// <summary>
        /// Only hides the window; disposal still happens when DropDownControl ends. Closed records
        /// that the editor asked to close.
        /// </summary>
        public void CloseDropDown() { Closed = true; window.Hide(); }
        /// <summary>
        /// Dialogs requested through the service are never run; None is returned.
        /// </summary>
        public DialogResult ShowDialog(Form f) => DialogResult.None;
    }

    /// <summary>
    /// Native signals of axis 0 only, in index order.
    /// </summary>
    private static Lib.Signal[] Analog(Lib.Plotter2Class control) =>
        Enumerable.Range(0, control.YAxes.Item(0).Signals.Count).Select(i => control.YAxes.Item(0).Signals.Item(i)).ToArray();

    /// <summary>
    /// Depth-first search for the first XGrid among the control and its descendants; null when
    /// there is none.
    /// </summary>
    private static XGrid Grid(Control c) => c as XGrid ?? c.Controls.Cast<Control>().Select(Grid).FirstOrDefault(g => g != null);

    /// <summary>
    /// Searches all descendants; Single fails when the name is missing or repeated.
    /// </summary>
    private static T Find<T>(Control owner, string name) where T : Control => (T)owner.Controls.Find(name, true).Single();

    // Mouse and list events only the user raises.
    private static void Raise(Control c, string handler, EventArgs e) =>
        c.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

    // Opens the editor of a row of the grid in a shown form, with that row as its context, as the grid does.
    private static object Edit(object[] selected, string property, Action<Control> user)
    {
        using var form = new Form();
        // The form only hosts the grid that TestHost.Categories fills with the selection; the row
        // with the property name is searched across all categories and must be unique.
        GridItem row = TestHost.Categories(form, selected).SelectMany(c => c.GridItems.Cast<GridItem>()).Single(r => r.PropertyDescriptor.Name == property);
        var editor = (UITypeEditor)row.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
        // The row is passed as the descriptor context, as the grid does, so the editor reaches
        // every selected object through it.
        return editor.EditValue((ITypeDescriptorContext)row, new DropDown(user), row.Value);
    }

    [Fact]
    public void DownsamplingEditorSetsTheModeOnAllSelectedSignals()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 2, binarySignals: 0);
        Adapter.Signals signals = plotter.YAxes.Item(0).Signals;
        object[] selected = { signals.Item(0), signals.Item(1) };
        // Only signal 1 gets length 7, so the two selected lengths differ and the shared length
        // box starts empty.
        control.YAxes.Item(0).Signals.Item(1).Downsampling.PointIntervalLength = 7;

        // Without Downsampling among the converter's properties there would be no grid row to
        // edit.
        Assert.NotNull(TypeDescriptor.GetConverter(signals.Item(0)).GetProperties(null, signals.Item(0), null)["Downsampling"]);
        Edit(selected, "Downsampling", c =>
        {
            Assert.Equal("", Find<TextBox>(c, "tb_NumericValue").Text);   // the lengths differ
            Find<CheckBox>(c, "cb_Automatic").Checked = false;
            Find<ComboBox>(c, "cb_Downsampling").SelectedItem = "Mean";
            Find<TextBox>(c, "tb_NumericValue").Text = "5";
            Find<Button>(c, "b_Ok").PerformClick();
        });

        // The mode, the switch and the length reach every selected signal, not just the first.
        foreach (var signal in Analog(control))
        {
            Assert.False(signal.Downsampling.Automatic);
            Assert.Equal(Enums.DownsamplingDisplayModeConstants.ddmMean, signal.Downsampling.IntervalDisplayMode);
            Assert.Equal(5, signal.Downsampling.PointIntervalLength);
        }
    }

    [Fact]
    public void DownsamplingEditorOffersMinMaxFromThreePointsAndKeepsTheLengthOnInvalidText()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 0);
        Adapter.Signal signal = plotter.YAxes.Item(0).Signals.Item(0);
        var downsampling = control.YAxes.Item(0).Signals.Item(0).Downsampling;
        downsampling.Automatic = false;
        downsampling.PointIntervalLength = 4;
        downsampling.IntervalDisplayMode = Enums.DownsamplingDisplayModeConstants.ddmMinMax;

        Edit(new object[] { signal }, "Downsampling", c =>
        {
            var modes = Find<ComboBox>(c, "cb_Downsampling");
            Assert.Equal("MinMax", modes.SelectedItem);
            // With 2 points MinMax is no longer offered, which per the test name needs at least
            // three points.
            Find<TextBox>(c, "tb_NumericValue").Text = "2";
            Assert.DoesNotContain("MinMax", modes.Items.Cast<string>());
            // After OK with text that is not a number, the box shows 4 again and the signal keeps
            // length 4.
            Find<TextBox>(c, "tb_NumericValue").Text = "two";
            Find<Button>(c, "b_Ok").PerformClick();
            Assert.Equal("4", Find<TextBox>(c, "tb_NumericValue").Text);
        });
        Assert.Equal(4, downsampling.PointIntervalLength);

        // A time below the 0.01 s minimum is raised to it.
        downsampling.TimeIntervalLength = 2;
        Edit(new object[] { signal }, "Downsampling", c =>
        {
            Find<RadioButton>(c, "rb_Time").Checked = true;
            Find<TextBox>(c, "tb_NumericValue").Text = "0.001";
            Find<Button>(c, "b_Ok").PerformClick();
        });
        // 0.001 s was raised to the minimum of 0.01 s.
        Assert.Equal(0.01, downsampling.TimeIntervalLength);
    }

    [Fact]
    public void DownsamplingEditorKeepsEachSignalsIntervalWhenTheUserTogglesAutomaticOrTheIntervalType()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 2, binarySignals: 0);
        Adapter.Signals signals = plotter.YAxes.Item(0).Signals;
        object[] selected = { signals.Item(0), signals.Item(1) };
        Lib.Signal[] analog = Analog(control);
        // Signal 0 uses point intervals (4 points, 0.5 s), signal 1 time intervals (7 points, 2
        // s); the box is empty because they differ.
        analog[0].Downsampling.PointIntervalLength = 4;
        analog[0].Downsampling.TimeIntervalLength = 0.5;
        analog[1].Downsampling.IsPointInterval = false;
        analog[1].Downsampling.PointIntervalLength = 7;
        analog[1].Downsampling.TimeIntervalLength = 2;

        Edit(selected, "Downsampling", c =>
        {
            Find<CheckBox>(c, "cb_Automatic").Checked = false;
            Assert.Equal("", Find<TextBox>(c, "tb_NumericValue").Text);
            Find<Button>(c, "b_Ok").PerformClick();
        });
        Assert.All(analog, s => Assert.False(s.Downsampling.Automatic));
        // Only Automatic changed: each signal keeps its own interval type and both of its lengths.
        Assert.Equal(new object[] { true, 4, 0.5, false, 7, 2.0 }, analog.SelectMany(s => new object[] { s.Downsampling.IsPointInterval, s.Downsampling.PointIntervalLength, s.Downsampling.TimeIntervalLength }));

        // Choosing point intervals for both keeps their lengths.
        Edit(selected, "Downsampling", c =>
        {
            Find<RadioButton>(c, "rb_Point").Checked = true;
            Find<Button>(c, "b_Ok").PerformClick();
        });
        // Switching both to point intervals keeps the 4 and 7 points each signal already had.
        Assert.Equal(new object[] { true, 4, true, 7 }, analog.SelectMany(s => new object[] { s.Downsampling.IsPointInterval, s.Downsampling.PointIntervalLength }));
    }

    [Fact]
    public void DownsamplingEditorRestoresTheValueOnEscapeAndDrawsWithoutASignal()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 0);
        var downsampling = control.YAxes.Item(0).Signals.Item(0).Downsampling;
        // Mode before editing, used to check that Escape puts it back.
        Enums.DownsamplingDisplayModeConstants mode = downsampling.IntervalDisplayMode;

        Edit(new object[] { plotter.YAxes.Item(0).Signals.Item(0) }, "Downsampling", c =>
        {
            Find<CheckBox>(c, "cb_Automatic").Checked = false;
            Find<ComboBox>(c, "cb_Downsampling").SelectedItem = "Mean";
            // Escape raised on the checkbox discards the edit, so Automatic and the mode return to
            // their values from before the drop-down opened.
            Raise(Find<CheckBox>(c, "cb_Automatic"), "OnKeyDown", new KeyEventArgs(Keys.Escape));
        });
        Assert.True(downsampling.Automatic);
        Assert.Equal(mode, downsampling.IntervalDisplayMode);

        // Opened with no signal, the editor stays empty and can be drawn and pointed at.
        new DownsamplingModeUIEditor().EditValue(new GridContext(new object[] { null }), new DropDown(c =>
        {
            // The control is painted into a bitmap of its own size and then sees a mouse move at
            // (220, 40) with no signal behind it; the test passes when neither call throws.
            using var bitmap = new System.Drawing.Bitmap(c.Width, c.Height);
            using var graphics = System.Drawing.Graphics.FromImage(bitmap);
            Raise(c, "OnPaint", new PaintEventArgs(graphics, c.ClientRectangle));
            Raise(c, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 220, 40, 0));
        }), null);
    }

    private static void Click(Control c, int x, int y)
    {
        // Down and up at the same point, with one left click, as a real click delivers them.
        Raise(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        Raise(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
    }

    // Holds a key down as the keyboard state of Mono's X11 driver, which Control.ModifierKeys reads.
    private static void WithKeyDown(int virtualKey, Action user)
    {
        // XplatUIX11 exists only in Mono's Windows Forms, so this helper only works there.
        object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        var state = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
        // The high bit 0x80 marks a key as down in a key state table; the callers pass 17, the
        // Ctrl key.
        state[virtualKey] = 0x80;
        // The key is released in finally so that a failing action does not leave Ctrl held for
        // later tests.
        try { user(); } finally { state[virtualKey] = 0; }
    }

    [Fact]
    public void SignalsTreeRefusesAnotherLevelAndFollowsTheKeyboardAfterAClickOnEmptySpace()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 2, signalsPerAxis: 1, binarySignals: 0);
        plotter.Select(false);
        control.YAxes.Item(1).Signals.Item(0).Selected = true;
        object refused = null;
        TreeNode keyed = null;
        MultiSelectionTreeNode[] afterKey = null;

        PressButtonCellWhileDialogOpen<SignalsDialog>("AnalogSignalsDialog", plotter, dialog =>
        {
            var tree = Find<MultiSelectionTreeView>(dialog, "treeView1");
            // The signal was selected by the dialog, not clicked; Ctrl-click on an axis is refused.
            System.Drawing.Rectangle axis = tree.Nodes[1].Bounds;
            // Ctrl-click 2 px inside the bounds of the Axis 0 node, which follows the X axis node.
            WithKeyDown(17, () => Click(tree, axis.X + 2, axis.Y + 2));
            // The selection still holds just the signal, so the Ctrl-click added no node from the
            // other level.
            refused = Assert.Single(tree.SelectedNodes).Tag;

            // A click on empty space selects nothing; the next key still changes the selection.
            Click(tree, 5, tree.ClientSize.Height - 5);
            // The click on empty space near the tree's bottom-left corner left the selected node
            // as it was; Down must still move it.
            TreeNode before = tree.SelectedNode;
            Raise(tree, "OnKeyDown", new KeyEventArgs(Keys.Down));
            keyed = tree.SelectedNode;
            Assert.NotSame(before, keyed);
            // Copied inside the dialog because the tree is disposed when the dialog closes.
            afterKey = tree.SelectedNodes.ToArray();
        });

        // The captured values are only checked after the dialog has closed.
        Assert.Same(plotter.YAxes.Item(1).Signals.Item(0), refused);
        Assert.Same(keyed, Assert.Single(afterKey));
    }

    // Runs the user's part once the modal dialog is up, then closes it.
    private static void PressButtonCellWhileDialogOpen<T>(string property, object selected, Action<T> user) where T : Form
    {
        // An exception from the user's part is caught in the tick and rethrown after the dialog
        // returns, so a failed assertion fails the test instead of escaping from the timer.
        Exception failure = null;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
            if (dialog == null || !dialog.Visible) return;
            timer.Stop();
            try { user(dialog); } catch (Exception x) { failure = x; } finally { dialog.Close(); }
        };
        timer.Start();
        // A button cell bound to the named property of the object; OnMouseDown opens the dialog
        // and returns only after the tick has closed it.
        var cell = new OpenDialogButtonCell { PropertyHolder = new PropertyHolder { PropertyDescriptor = TypeDescriptor.GetProperties(selected)[property], ReflectedObjects = new[] { selected } } };
        cell.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        timer.Dispose();
        if (failure != null) throw failure;
    }

    [Fact]
    public void SignalsButtonOpensTheTreesAndSelectionInThemReachesTheControl()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 2, signalsPerAxis: 1, binarySignals: 1);
        plotter.Select(false);
        control.YAxes.Item(1).Signals.Item(0).Selected = true;
        string[] analog = null;
        int binaryNodes = -1, tab = -1;
        object[] gridObjects = null;

        PressButtonCellWhileDialogOpen<SignalsDialog>("AnalogSignalsDialog", plotter, dialog =>
        {
            var tree = Find<MultiSelectionTreeView>(dialog, "treeView1");
            // Each top node's text followed by its child count, so Axis 0 with one signal gives
            // "Axis 01".
            analog = tree.Nodes.Cast<TreeNode>().Select(n => n.Text + n.Nodes.Count).ToArray();
            binaryNodes = Find<MultiSelectionTreeView>(dialog, "treeViewBinary").Nodes.Count;
            tab = Find<TabControl>(dialog, "tabControl1").SelectedIndex;
            // The dialog's grid shows the signal the dialog selected at opening.
            gridObjects = Grid(dialog).SelectedObjects;
            ((MultiSelectionTreeNode)tree.Nodes[1]).Select();
            ((MultiSelectionTreeNode)tree.Nodes[2].Nodes[0]).UnSelect();
        });

        Assert.Equal(new[] { "X axis0", "Axis 01", "Axis 11" }, analog);
        Assert.Equal(1, binaryNodes);
        Assert.Equal(0, tab);
        Assert.Same(plotter.YAxes.Item(1).Signals.Item(0), Assert.Single(gridObjects));
        // Selecting the Axis 0 node and unselecting the signal under Axis 1 in the tree reached
        // the native control.
        Assert.True(control.YAxes.Item(0).Selected);
        Assert.False(control.YAxes.Item(1).Signals.Item(0).Selected);

        // The binary button opens the dialog on the binary tab.
        PressButtonCellWhileDialogOpen<SignalsDialog>("BinarySignalsDialog", plotter, dialog => tab = Find<TabControl>(dialog, "tabControl1").SelectedIndex);
        Assert.Equal(1, tab);
    }

    [Fact]
    public void PointConnectionEditorWritesTheClickedTypeToTheSelectedSignals()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 2, binarySignals: 0);
        Adapter.Signals signals = plotter.YAxes.Item(0).Signals;

        // The value starts as direct connection with the XY flag false; the later call with true
        // is the XY mode case.
        object result = new PointConnectionUIEditor().EditValue(new GridContext(new object[] { signals.Item(0), signals.Item(1) }),
            new DropDown(c =>
            {
                var forward = Find<RadioButton>(c, "rb_Forward");
                Raise(forward, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0));
                // The move and click on the forward staircase button write vaStepLeft to both
                // selected signals and return it.
                Raise(forward, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            }), new PCT(PointConnectionTypeConstants.pctDirect, false));

        Assert.All(Analog(control), s => Assert.Equal(Lib.PointConnectionTypeConstants.vaStepLeft, s.PointConnectionType));
        Assert.Equal(Lib.PointConnectionTypeConstants.vaStepLeft, ((Adapter.Signal.PCT)result).PointConnectionType);

        // Staircases are not offered in XY mode.
        new PointConnectionUIEditor().EditValue(new GridContext(new object[] { signals.Item(0) }),
            new DropDown(c => Assert.False(Find<RadioButton>(c, "rb_Backward").Enabled)), new PCT(PointConnectionTypeConstants.pctDirect, true));
    }

    [Fact]
    public void PointConnectionEditorWritesTheCheckedTypeToASingleSignalOnClickAndReturn()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 1, binarySignals: 0);
        Adapter.Signal signal = plotter.YAxes.Item(0).Signals.Item(0);
        Lib.Signal native = control.YAxes.Item(0).Signals.Item(0);
        native.PointConnectionType = Lib.PointConnectionTypeConstants.vaStepLeft;

        // A click on the button that is already checked keeps its type.
        object result = new PointConnectionUIEditor().EditValue(new GridContext(signal), new DropDown(c =>
            Raise(Find<RadioButton>(c, "rb_Forward"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0))),
            new PCT(PointConnectionTypeConstants.pctStaircaseForward, false));
        // A click on the forward button that is already checked leaves vaStepLeft in place.
        Assert.Equal(Lib.PointConnectionTypeConstants.vaStepLeft, native.PointConnectionType);
        Assert.Equal(Lib.PointConnectionTypeConstants.vaStepLeft, ((Adapter.Signal.PCT)result).PointConnectionType);

        result = new PointConnectionUIEditor().EditValue(new GridContext(signal), new DropDown(c =>
        {
            var none = Find<RadioButton>(c, "rb_None");
            Raise(none, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0));
            // Return on the hovered None button commits it the same way a click does.
            Raise(none, "OnKeyDown", new KeyEventArgs(Keys.Return));
        }), new PCT(PointConnectionTypeConstants.pctStaircaseForward, false));
        Assert.Equal(Lib.PointConnectionTypeConstants.vaNoConnection, native.PointConnectionType);
        Assert.Equal(Lib.PointConnectionTypeConstants.vaNoConnection, ((Adapter.Signal.PCT)result).PointConnectionType);
    }

    [Fact]
    public void XYModeEditorSetsTheCommittedModeOnTheSelectedSignals()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 1, signalsPerAxis: 2, binarySignals: 0);
        Adapter.Signals signals = plotter.YAxes.Item(0).Signals;

        // The context holds the signals' XYMode objects, not the signals themselves.
        new XYModeUIEditor().EditValue(new GridContext(new object[] { signals.Item(0).XYMode, signals.Item(1).XYMode }), new DropDown(c =>
        {
            var modes = Find<ComboBox>(c, "cb_Mode");
            modes.SelectedItem = modes.Items.Cast<string>().Single(m => m == "Max");
            // Setting SelectedItem alone is not raised as a commit, so the committed event is
            // raised afterwards to apply Max.
            Raise(modes, "OnSelectionChangeCommitted", EventArgs.Empty);
        }), null);

        Assert.All(Analog(control), s => Assert.Equal(Enums.XYDisplayModeConstants.xydmMax, s.XYMode.DisplayMode));
    }

    [Fact]
    public void ConfigureCellDialogShowsItsObjectsAndClosesOnOk()
    {
        var plotter = TestHost.Create(out var control);
        using var dialog = new ConfigureCellDialog();
        // The header object is handed over as the dialog's only edited object.
        dialog.Initialize(new object[] { plotter.PlotterHeader });
        dialog.Show();

        var grid = Grid(dialog);
        Assert.Same(plotter.PlotterHeader, Assert.Single(grid.SelectedObjects));
        // A value written through the grid's descriptor reaches the native header at once, before
        // OK.
        TypeDescriptor.GetProperties(grid.SelectedObject)["CursorDataX2Visible"].SetValue(grid.SelectedObject, true);
        Assert.True(control.Header.CursorDataX2Visible);

        Find<Button>(dialog, "buttonOK").PerformClick();
        // OK hides the dialog; the using declaration disposes it at the end of the test.
        Assert.False(dialog.Visible);
    }
}
