/*
 * Drop-down control through which a property grid sets the DisplayMode of one or more
 * PlotterXYMode objects from a combo box of localized names. The constructor loads the names, and
 * PrepareValues fills the list and preselects the current mode. SetMode maps an enum value to its
 * text, and SetSelection maps the chosen text back. A committed choice is written either to the
 * edited value or to every selected object, and the drop-down is then closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace torneTec.Visualization.Instruments.Adapter {
    public class XYModeControl : UITypeEditorControlBase {

        /// <summary>
        /// The combo box holds these strings themselves, and SetMode and SetSelection match against
        /// them, so the mapping rests on the four texts being distinct.
        /// </summary>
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

            // Instance is read as the array of selected objects; if its first entry is null,
            // PrepareValues never runs and the combo box stays empty.
            if (((object[])this.m_Context.Instance)[0] != null) {
                if (value != null) {
                    this.SelectedValue = (value as PlotterXYMode);
                    this.BackupValue = (value as PlotterXYMode);
                    PrepareValues(value as PlotterXYMode);
                } else {
                    PrepareValues(null);
                }
            }
        }

        private void PrepareValues(PlotterXYMode mode) {
            object[] values = (object[])this.m_Context.Instance;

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
            // Each object is compared with every object. For three objects all at xydmMean the
            // loops find no difference, and the Mean text is selected; one differing object leaves
            // no selection. An instance that is not a PlotterXYMode makes the cast throw.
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
        /// A value outside the four cases leaves the selection unchanged.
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

        /// <summary>
        /// Compares the chosen text with Min, Max, Mean and Last in turn; when nothing matches,
        /// xyMode keeps its mode. Only the commit handler calls this, after the user has picked an
        /// item, so SelectedItem is set.
        /// </summary>
        private void SetSelection(PlotterXYMode xyMode) {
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

        /// <summary>
        /// With a target value, only that value changes; otherwise each selected object gets the
        /// chosen mode directly, and SelectedValue stays null. BackupValue is then set to
        /// SelectedValue, and closing the drop-down lets DropDownControl in
        /// XYModeUIEditor.EditValue return.
        /// </summary>
        private void cb_Mode_SelectionChangeCommitted(object sender, EventArgs e) {
            if (this.SelectedValue != null) {
                SetSelection(((PlotterXYMode)(this.SelectedValue)));
            } else {
                object[] values = (object[])this.m_Context.Instance;

                foreach (object v in values) {
                    PlotterXYMode value = (PlotterXYMode)v;
                    SetSelection(value);
                }
            }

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
