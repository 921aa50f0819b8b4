using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using torneTec.Visualization.PropertyGrid;
using dRTLib = torneTec.PlotterLib4;

namespace torneTec.Visualization.Instruments.Adapter {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BinarySignalXY : BinarySignal {

        public BinarySignalXY(dRTLib.BinarySignal RCW) : base(RCW) {
        }

        /// <summary>
        /// The property is hidden from the grid for XY signals. The accessors still pass straight
        /// through to RCW.
        /// </summary>
        [Browsable(false)]
        public override bool AutomaticHidePoints {
            get { return RCW.AutomaticHidePoints; }
            set { RCW.AutomaticHidePoints = value; }
        }
    }

    [LocalizableDisplayName("COLLECTION_DISPLAY_STRING_Signals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AllSignalsCollection : IPropertyGridBaseList, IProvideRemove {

        private dRTLib.Plotter2Class m_RCW;
        public List<SignalXYMode> m_Sigs = new List<SignalXYMode>();

        public AllSignalsCollection(dRTLib.Plotter2Class RCW) {
            this.m_RCW = RCW;
            this.InitSignalList();
        }

        private dRTLib.Plotter2Class RCW {
            get { return this.m_RCW; }
        }

        private void InitSignalList() {
            this.m_Sigs.Clear();
            // The list is flattened in axis order, then signal order within each axis. For
            // example, with 2 signals on axis 0 and 3 on axis 1, index 3 is the second signal of
            // axis 1.
            for (int i = 0; i < this.RCW.YAxes.Count; i++) {
                dRTLib.YAxis axis = this.RCW.YAxes.Item(i);
                for (int j = 0; j < axis.Signals.Count; j++) {
                    // The current mode decides which wrapper type is created, and that type
                    // decides which properties the grid shows.
                    if (this.RCW.XYModeEnabled) {
                        SignalXYMode sigXYmode = new SignalXYMode(axis.Signals.Item(j));
                        sigXYmode.Axis = torneTec.Visualization.Instruments.Adapter.Properties.Resources.DISPLAY_NAME_YAxis + " [" + i + "]";
                        this.m_Sigs.Add(sigXYmode);
                    } else {
                        Signal sig = new Signal(axis.Signals.Item(j));
                        sig.Axis = torneTec.Visualization.Instruments.Adapter.Properties.Resources.DISPLAY_NAME_YAxis + " [" + i + "]";
                        this.m_Sigs.Add(sig);
                    }
                }
            }
        }

        public int Count {
            get {
                // Count rebuilds the list from the plotter on every read, so signals added or
                // removed since the last read show up. Item and Remove index into the list built
                // by the most recent rebuild.
                this.InitSignalList();
                return this.m_Sigs.Count;
            }
        }

        public object Item(int index) {
            return this.m_Sigs[index];
        }

        /// <summary>
        /// This follows the same XYModeEnabled check as InitSignalList, so the reported type
        /// matches the wrappers actually stored.
        /// </summary>
        public Type ListItemType {
            get {
                if (this.RCW.XYModeEnabled) {
                    return typeof(SignalXYMode);
                } else {
                    return typeof(Signal);
                }
            }
        }

        /// <summary>
        /// The matching plotter signal is found by comparing RCW objects with Equals across all
        /// axes. Only the first match is removed.
        /// </summary>
        public void Remove(int index) {
            SignalXYMode sig = this.m_Sigs[index];
            bool removed = false;
            for (int i = 0; i < this.m_RCW.YAxes.Count; i++) {
                dRTLib.YAxis axis = this.m_RCW.YAxes.Item(i);
                for (int j = 0; j < axis.Signals.Count; j++) {
                    dRTLib.Signal thisSig = axis.Signals.Item(j);
                    if (thisSig.Equals(sig.RCW)) {
                        axis.Signals.Remove(j);
                        removed = true;
                        break;
                    }
                }
                // This stops the outer loop once the inner loop has removed a signal. If no signal
                // matches, nothing is removed, but the list is still rebuilt.
                if (removed) {
                    break;
                }
            }

            // The list is rebuilt so that indices line up with the plotter again after the
            // removal.
            this.InitSignalList();
        }
    }

    public class YAxisWithoutSignals : YAxis {
        public YAxisWithoutSignals(dRTLib.YAxis axis)
            : base(axis) {

        }

        /// <summary>
        /// Returning null and hiding the property keeps the grid from showing a signals node under
        /// this axis.
        /// </summary>
        [Browsable(false)]
        public override SignalsWrapper Signals {
            get {
                return null;
            }
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SignalsWrapper {
        private dRTLib.Signals m_Signals;
        private bool m_XYModeEnabled;

        public SignalsWrapper(dRTLib.Signals signals, bool XYModeEnabled) {
            this.m_Signals = signals;
            this.m_XYModeEnabled = XYModeEnabled;
        }

        [LocalizableDisplayName("DISPLAY_NAME_SignalsWrapper_Signals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [Category("Signals")]
        [LocalizableDescription("DESCRIPTION_SignalsWrapper_Signals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(0x1E000039)]
        public Signals Signals {
            get {
                // A new wrapper is built on each read, so it always carries the XYModeEnabled flag
                // given to this object.
                Signals sig = new Signals(m_Signals);
                sig.XYModeEnabled = this.m_XYModeEnabled;
                return sig;
            }
        }


        public override string ToString() {
            return "Signals Collection";
        }
    }

    public class XYModeUIEditor : UITypeEditor {
        /// <summary>
        /// The value returned is whatever the drop-down control holds when it closes.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            XYModeControl xyControl = null;
            IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (wfes != null) {
                xyControl = new XYModeControl(wfes, context, value);
                wfes.DropDownControl(xyControl);
            }

            return xyControl.SelectedValue;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.DropDown;
        }
    }

    public class ConfigureCellDialog : Form {
        public ConfigureCellDialog() {
            InitializeComponent();

            // The grid takes the placeholder group box's bounds and is anchored on all sides, so
            // it resizes with the dialog.
            this.m_Grid = new XGrid();
            this.m_Grid.Parent = this;
            this.m_Grid.Location = this.placeholderPropGrid.Location;
            this.m_Grid.Size = this.placeholderPropGrid.Size;
            this.m_Grid.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_Grid.Show();
            this.m_Grid.ExpandAll();
        }

        private XGrid m_Grid;
        private IContainer components;
        private Button buttonOK;
        private GroupBox placeholderPropGrid;

        /// <summary>
        /// This must be called after construction. Passing several objects lets the grid edit them
        /// together.
        /// </summary>
        public void Initialize(object[] selectedObjects) {
            this.m_Grid.SelectedObjects = selectedObjects;
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            // ConfirmValues is called before closing so that pending grid edits are applied.
            this.m_Grid.ConfirmValues();
            this.Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigureCellDialog));
            this.buttonOK = new Button();
            this.placeholderPropGrid = new GroupBox();
            this.SuspendLayout();

            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = DialogResult.Cancel;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

            resources.ApplyResources(this.placeholderPropGrid, "placeholderPropGrid");
            this.placeholderPropGrid.Name = "placeholderPropGrid";
            this.placeholderPropGrid.TabStop = false;

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.Controls.Add(this.placeholderPropGrid);
            this.Controls.Add(this.buttonOK);
            this.Name = "ConfigureCellDialog";
            this.ResumeLayout(false);
        }
    }

    public class XYModeControl : UITypeEditorControlBase {

        private string m_Resource_Min;
        private string m_Resource_Max;
        private string m_Resource_Mean;
        private string m_Resource_Last;
        private ITypeDescriptorContext m_Context;
        private IContainer components;
        private ComboBox cb_Mode;
        private Label label1;

        public XYModeControl(IWindowsFormsEditorService service, ITypeDescriptorContext context, object value) : base(service) {
            InitializeComponent();

            m_Resource_Last = torneTec.Visualization.Instruments.Adapter.Properties.Resources.ENUM_MEMBER_XYDisplayModeConstants_xydmLast;
            m_Resource_Min = torneTec.Visualization.Instruments.Adapter.Properties.Resources.ENUM_MEMBER_XYDisplayModeConstants_xydmMin;
            m_Resource_Max = torneTec.Visualization.Instruments.Adapter.Properties.Resources.ENUM_MEMBER_XYDisplayModeConstants_xydmMax;
            m_Resource_Mean = torneTec.Visualization.Instruments.Adapter.Properties.Resources.ENUM_MEMBER_XYDisplayModeConstants_xydmMean;

            this.m_Context = context;

            // context.Instance is treated as an array of the selected objects. Only its first
            // element is checked for null.
            if (((object[])this.m_Context.Instance)[0] != null) {
                if (value != null) {
                    // A non-null value is the shared value of the selection. It becomes both the
                    // edited value and the backup.
                    this.SelectedValue = (value as PlotterXYMode);
                    this.BackupValue = (value as PlotterXYMode);
                    PrepareValues(value as PlotterXYMode);
                } else {
                    // With a null value, PrepareValues compares the selected objects itself to
                    // find a common mode.
                    PrepareValues(null);
                }
            }
        }

        private void PrepareValues(PlotterXYMode mode) {
            object[] values = (object[])this.m_Context.Instance;

            // SetMode and SetSelection match entries by text rather than index, so this order only
            // affects what is displayed.
            this.cb_Mode.Items.Add(m_Resource_Min);
            this.cb_Mode.Items.Add(m_Resource_Max);
            this.cb_Mode.Items.Add(m_Resource_Mean);
            this.cb_Mode.Items.Add(m_Resource_Last);

            if (mode != null) {
                SetMode(mode.DisplayMode);
                return;
            }

            // ---- mode is null, if selected objects still have different values, no
            // combination exists. ex: Last/Max

            bool hasDifferentValues = false;
            // This compares every pair and stops at the first difference. If all modes match, the
            // first object's mode is preselected. Otherwise the combo box starts with no
            // selection.
            foreach (object v in values) {
                PlotterXYMode value = (PlotterXYMode)v;
                foreach (object cv in values) {
                    PlotterXYMode cValue = (PlotterXYMode)cv;
                    if (value.DisplayMode != cValue.DisplayMode) {
                        hasDifferentValues = true;
                        break;
                    }
                }
                if (hasDifferentValues) {
                    break;
                }
            }

            if (!hasDifferentValues) {
                SetMode(((PlotterXYMode)values[0]).DisplayMode);
            }
        }

        /// <summary>
        /// Modes other than these four leave the current selection unchanged.
        /// </summary>
        private void SetMode(XYDisplayModeConstants mode) {
            switch (mode) {
                case XYDisplayModeConstants.xydmLast: {
                        this.cb_Mode.SelectedItem = m_Resource_Last;
                    }
                    break;

                case XYDisplayModeConstants.xydmMin: {
                        this.cb_Mode.SelectedItem = m_Resource_Min;
                    }
                    break;

                case XYDisplayModeConstants.xydmMax: {
                        this.cb_Mode.SelectedItem = m_Resource_Max;
                    }
                    break;

                case XYDisplayModeConstants.xydmMean: {
                        this.cb_Mode.SelectedItem = m_Resource_Mean;

                    }
                    break;
            }
        }

        private void SetSelection(PlotterXYMode xyMode) {
            // The mapping is made by comparing localized text. If two resource strings were
            // identical, the earlier branch would win.
            if (this.cb_Mode.SelectedItem.ToString() == m_Resource_Min) {
                xyMode.DisplayMode = XYDisplayModeConstants.xydmMin;
            } else if (this.cb_Mode.SelectedItem.ToString() == m_Resource_Max) {
                xyMode.DisplayMode = XYDisplayModeConstants.xydmMax;
            } else if (this.cb_Mode.SelectedItem.ToString() == m_Resource_Mean) {
                xyMode.DisplayMode = XYDisplayModeConstants.xydmMean;
            } else if (this.cb_Mode.SelectedItem.ToString() == m_Resource_Last) {
                xyMode.DisplayMode = XYDisplayModeConstants.xydmLast;
            }
        }

        private void cb_Mode_SelectionChangeCommitted(object sender, EventArgs e) {
            // With a shared value, only that object is changed. Otherwise every selected object
            // receives the chosen mode.
            if (this.SelectedValue != null) {
                SetSelection(((PlotterXYMode)(this.SelectedValue)));
            } else {
                object[] values = (object[])this.m_Context.Instance;

                foreach (object v in values) {
                    PlotterXYMode value = (PlotterXYMode)v;
                    SetSelection(value);
                }
            }

            // BackupValue is kept in step with the value just committed.
            this.BackupValue = this.SelectedValue;
            this.Service.CloseDropDown();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.cb_Mode = new ComboBox();
            this.label1 = new Label();
            this.SuspendLayout();

            this.cb_Mode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_Mode.FormattingEnabled = true;
            this.cb_Mode.Location = new Point(3, 22);
            this.cb_Mode.Name = "cb_Mode";
            this.cb_Mode.Size = new Size(144, 21);
            this.cb_Mode.TabIndex = 0;
            this.cb_Mode.SelectionChangeCommitted += new EventHandler(this.cb_Mode_SelectionChangeCommitted);

            this.label1.AutoSize = true;
            this.label1.Location = new Point(0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(51, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "XY-Mode";

            this.Controls.Add(this.label1);
            this.Controls.Add(this.cb_Mode);
            this.Name = "XYModeControl";
            this.Size = new Size(150, 47);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
