/*
 * Shows a drop-down panel with four radio buttons for a point connection type, where hovering over
 * an enabled button selects it, and a click or Return writes the selection to every Signal in the
 * editing context and closes the drop-down. Escape closes it without writing. The constructor
 * reads the opening PCT, and PrepareValue stores it in SelectedValue, BackupValue and
 * m_ValueToWrite and checks the matching button. CheckedChanged handlers are attached only after
 * that, and from then on each check change updates m_ValueToWrite and repaints. OnPaint draws
 * three sample points joined according to BackupValue. XY mode disables both staircase buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;

namespace torneTec.Visualization.Instruments.Adapter
{
    public partial class PointConnectionControl : UITypeEditorControlBase
    {
        /// <summary>
        /// True when the edited value belongs to an XY plot. It is set only from the opening value,
        /// disables both staircase buttons and makes RadioButtonStateChanged ignore them; it stays
        /// false when the constructor gets null.
        /// </summary>
        bool m_XYModeEnabled;
        /// <summary>
        /// Its Instance holds the object or object array whose Signal entries are written on click
        /// or Return; when it is null nothing is written and SelectedValue stays null.
        /// </summary>
        ITypeDescriptorContext m_Context;
        /// <summary>
        /// Set to the opening value and then written by every checked-state change, so with
        /// mouse-over selection it holds the button last hovered, and that is what a click or
        /// Return writes to the signals.
        /// </summary>
        PointConnectionTypeConstants m_ValueToWrite;

        /// <summary>
        /// value is cast to PCT without a check. With null, PrepareValue is skipped, the None
        /// button that the designer checked stays selected, and m_ValueToWrite keeps the enum's
        /// default.
        /// </summary>
        public PointConnectionControl(ITypeDescriptorContext context, IWindowsFormsEditorService service, object value)
            : base(service)
        {
            m_Context = context;

            InitializeComponent();
            rb_Backward.Text = Properties.Resources.ENUM_MEMBER_PointConnectionTypeConstants_pctStaircaseBackward;
            rb_Forward.Text = Properties.Resources.ENUM_MEMBER_PointConnectionTypeConstants_pctStaircaseForward;
            rb_Direct.Text = Properties.Resources.ENUM_MEMBER_PointConnectionTypeConstants_pctDirect;
            rb_None.Text = Properties.Resources.ENUM_MEMBER_PointConnectionTypeConstants_pctNone;
            
            if (value != null)
            {
                PCT connectionType = (PCT)value;
                m_XYModeEnabled = connectionType.XYModeEnabled;
                PrepareValue(connectionType.PointConnectionType);
            }

            // Handlers are attached after PrepareValue, so the initial checking does not go
            // through the handler; PrepareValue sets m_ValueToWrite to the opening value itself.
            rb_Forward.CheckedChanged += new EventHandler(RadioButtonStateChanged);
            rb_Backward.CheckedChanged += new EventHandler(RadioButtonStateChanged);
            rb_Direct.CheckedChanged += new EventHandler(RadioButtonStateChanged);
            rb_None.CheckedChanged += new EventHandler(RadioButtonStateChanged);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The preview square lies right of the buttons, from x 140 to 215 in the
            // 241-pixel-wide control. The gradient fill is moved 5 pixels down, so it covers y 10
            // to 85.
            Rectangle rect = new Rectangle(140, 5, 75, 75);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            LinearGradientBrush gradientBrush = new LinearGradientBrush(rect, Color.FromArgb(20, Color.SkyBlue), Color.FromArgb(100, Color.SkyBlue), LinearGradientMode.Vertical);
            // The 100-alpha colour peaks at mid-height and falls back to the 20-alpha colour at
            // the top and bottom edges.
            gradientBrush.SetSigmaBellShape(.5f, 1);
            g.FillRectangle(gradientBrush, new Rectangle(rect.X, rect.Y + 5, rect.Width, rect.Height));
            gradientBrush.Dispose();

            // The curve follows BackupValue, which in this code only PrepareValue assigns, to the
            // opening value. Hovering therefore repaints but draws the same curve, and with no
            // opening value only the points appear.
            if (BackupValue != null)
            {
                PCT connectionType = (PCT)BackupValue;
                if (connectionType.PointConnectionType == PointConnectionTypeConstants.pctDirect)
                {
                    using Pen red = new Pen(Brushes.Red, 2);
                    // A straight line through all three point centres, (150,70), (175,45) and
                    // (200,20) in control coordinates.
                    g.DrawLine(red, new Point(rect.X + 10, rect.Y + 65), new Point(rect.X + 60, rect.Y + 15));
                }
                else if (connectionType.PointConnectionType == PointConnectionTypeConstants.pctStaircaseForward)
                {
                    using Pen green = new Pen(Brushes.Green, 2);
                    // Forward staircase: each level runs right to the next point's x and then
                    // rises, e.g. from (150,70) across to (175,70), then up to (175,45). The last
                    // riser ends at y 15, 5 pixels above the top centre.
                    g.DrawLine(green, new Point(rect.X + 10, rect.Y + 65), new Point(rect.X + 35, rect.Y + 65));
                    g.DrawLine(green, new Point(rect.X + 35, rect.Y + 65), new Point(rect.X + 35, rect.Y + 40));
                    g.DrawLine(green, new Point(rect.X + 35, rect.Y + 40), new Point(rect.X + 60, rect.Y + 40));
                    g.DrawLine(green, new Point(rect.X + 60, rect.Y + 40), new Point(rect.X + 60, rect.Y + 10));
                }
                else if (connectionType.PointConnectionType == PointConnectionTypeConstants.pctStaircaseBackward)
                {
                    using Pen blue = new Pen(Brushes.Blue, 2);
                    // Backward staircase, drawn from the top point leftwards. Read left to right,
                    // it rises first at each point's x and then runs level, e.g. up from (150,70)
                    // to (150,45), then across to (175,45).
                    g.DrawLine(blue, new Point(rect.X + 60, rect.Y + 15), new Point(rect.X + 35, rect.Y + 15));
                    g.DrawLine(blue, new Point(rect.X + 35, rect.Y + 15), new Point(rect.X + 35, rect.Y + 40));
                    g.DrawLine(blue, new Point(rect.X + 35, rect.Y + 40), new Point(rect.X + 10, rect.Y + 40));
                    g.DrawLine(blue, new Point(rect.X + 10, rect.Y + 40), new Point(rect.X + 10, rect.Y + 65));
                }
            }

            // The points are filled after the lines so they sit on top, and each 10-pixel circle
            // is centred on one of the corners used above.
            g.FillEllipse(SystemBrushes.ControlText, new Rectangle(rect.X + 5, rect.Y + 60, 10, 10));
            g.FillEllipse(SystemBrushes.ControlText, new Rectangle(rect.X + 30, rect.Y + 35, 10, 10));
            g.FillEllipse(SystemBrushes.ControlText, new Rectangle(rect.X + 55, rect.Y + 10, 10, 10));

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
        }

        /// <summary>
        /// Shows value as the opening state: SelectedValue and BackupValue become a new PCT
        /// carrying the current XY flag, and the staircase buttons are enabled or disabled by XY
        /// mode.
        /// </summary>
        private void PrepareValue(PointConnectionTypeConstants value)
        {
            SelectedValue = new PCT(value, m_XYModeEnabled);
            BackupValue = SelectedValue;
            // A click or Return on the button already checked raises no CheckedChanged, so
            // this is what it writes.
            SetNewValue(value);

            // Disable staircase modes for XY plots
            if (m_XYModeEnabled)
            {
                rb_Forward.Enabled = false;
                rb_Backward.Enabled = false;
            }
            else
            {
                rb_Forward.Enabled = true;
                rb_Backward.Enabled = true;
            }

            // All four buttons are cleared before the single match is set. A staircase value in XY
            // mode therefore leaves no button checked, while m_ValueToWrite still holds that
            // value.
            rb_Backward.Checked = false;
            rb_Forward.Checked = false;
            rb_None.Checked = false;
            rb_Direct.Checked = false;

            switch (value)
            {
                case PointConnectionTypeConstants.pctDirect:
                    rb_Direct.Checked = true;
                    break;
                case PointConnectionTypeConstants.pctNone:
                    rb_None.Checked = true;
                    break;
                case PointConnectionTypeConstants.pctStaircaseBackward:
                    if (!m_XYModeEnabled) rb_Backward.Checked = true;
                    break;
                case PointConnectionTypeConstants.pctStaircaseForward:
                    if (!m_XYModeEnabled) rb_Forward.Checked = true;
                    break;
            }
        }

        private void SetNewValue(PointConnectionTypeConstants value)
        {
            m_ValueToWrite = value;
        }

        #region Event-Handler

        /// <summary>
        /// Runs for both the button losing the check and the one gaining it. It reads all four
        /// states instead of the sender, so the last call sets m_ValueToWrite to the button checked
        /// at that moment. In XY mode a checked staircase button leaves m_ValueToWrite unchanged.
        /// </summary>
        void RadioButtonStateChanged(object sender, EventArgs e)
        {
            if (rb_Backward.Checked)
            {
                if (!m_XYModeEnabled) SetNewValue(PointConnectionTypeConstants.pctStaircaseBackward);
            }
            else if (rb_Forward.Checked)
            {
                if (!m_XYModeEnabled) SetNewValue(PointConnectionTypeConstants.pctStaircaseForward);
            }
            else if (rb_Direct.Checked)
            {
                SetNewValue(PointConnectionTypeConstants.pctDirect);
            }
            else if (rb_None.Checked)
            {
                SetNewValue(PointConnectionTypeConstants.pctNone);
            }
            Invalidate();
        }

        /// <summary>
        /// Checking the hovered button makes the selection follow the mouse, so a later click
        /// writes whatever was hovered last.
        /// </summary>
        void rb_MouseMove(object sender, MouseEventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Enabled) rb.Checked = true;
        }

        void rb_MouseClick(object sender, MouseEventArgs e)
        {
            RadioButton rb = (RadioButton)sender;

            if (rb.Enabled)
            {
                // Cleared first, so with no Signal in the context the editor returns null;
                // otherwise it ends as the value of the last Signal written.
                SelectedValue = null;

                if (m_Context != null)
                {
                    // With a multi-selection, Instance is an object array, and for a single
                    // selection it may be the Signal itself; each Signal keeps its own
                    // XYModeEnabled and only the connection type is replaced.
                    object[] instances = m_Context.Instance as object[] ?? new object[] { m_Context.Instance };
                    if (instances != null)
                    {
                        foreach (object instance in instances)
                        {
                            if (instance is Signal)
                            {
                                Signal signal = (Signal)instance;
                                // The chosen type is converted by PCT.ToPlotter to build the
                                // Signal.PCT that replaces this Signal's value.
                                signal.PointConnectionType = new Signal.PCT(PCT.ToPlotter(m_ValueToWrite), signal.PointConnectionType.XYModeEnabled);
                                SelectedValue = signal.PointConnectionType;
                            }
                        }
                    }
                }

                // Closing the drop-down ends the DropDownControl call in
                // PointConnectionUIEditor.EditValue, which then reads SelectedValue.
                Service.CloseDropDown();
            }
        }

        void rb_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Return writes exactly as a mouse click does, but without checking Enabled.
                case Keys.Return:
                    SelectedValue = null;

                    if (m_Context != null)
                    {
                        object[] instances = m_Context.Instance as object[] ?? new object[] { m_Context.Instance };
                        if (instances != null)
                        {
                            foreach (object instance in instances)
                            {
                                if (instance is Signal)
                                {
                                    Signal signal = (Signal)instance;
                                    signal.PointConnectionType = new Signal.PCT(PCT.ToPlotter(m_ValueToWrite), signal.PointConnectionType.XYModeEnabled);
                                    SelectedValue = signal.PointConnectionType;
                                }
                            }
                        }
                    }
                    Service.CloseDropDown();
                    break;
                // Escape writes nothing, so after an opening value was given SelectedValue keeps
                // the PCT from PrepareValue and the editor returns it. Other keys are ignored.
                case Keys.Escape:
                    Service.CloseDropDown();
                    break;
            }
        }

        #endregion
    }
}
