/*
 * Implements a drop-down editor panel for a signal's downsampling settings: automatic on or off,
 * point or time intervals with a length, and a display mode, with a painted sine preview marking
 * the samples each mode keeps. It edits either the single PlotterDownsampling passed as the value,
 * held in SelectedValue, or, when that is null, the Downsampling of every Signal in the context's
 * instance array. In that case SetTristates shows shared values and leaves differing ones blank or
 * indeterminate. Control events write each change straight into the edited objects; WriteValueBack
 * parses the length text, and CheckDownsamplingState limits the mode list to the current length.
 * The control draws the DoubleSpinButton and feeds it mouse input through IParentWindow; Return or
 * the close button ends editing through the editor service, and Escape restores the opening values
 * in the single-value case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using torneTec.Common.Utilities;
using torneTec.Visualization.Instruments.Adapter.Properties;
using torneTec.Visualization.SpinButton;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace torneTec.Visualization.Instruments.Adapter
{
  /// <summary>
  /// DownsamplingModeControl: To set the downsampling mode of Signals by VisualizationConfigurator.
  /// </summary>
  public class DownsamplingModeControl : UserControl, IParentWindow
  {
    #region Private Member
    /// <summary>
    /// Context that is passed to drop-down editor.
    /// </summary>
    private ITypeDescriptorContext m_Context;

    /// <summary>
    /// SpinButton that is displayed at the left bottom corner of the control.
    /// </summary>
    private DoubleSpinButton m_SpinButton;

    /// <summary>
    /// Determines whether control has captured the mouse
    /// </summary>
    private bool m_Capture;

    /// <summary>
    /// Determines whether member can be changed
    /// </summary>
    private bool m_DoNotChange;

    /// <summary>
    /// Determines whether a spin button change is written back to the value.
    /// </summary>
    private bool m_WriteBack = true;
    
    /// <summary>
    /// Used to close the drop-down on Return, on Escape and from the close button.
    /// </summary>
    private IWindowsFormsEditorService m_Service;
    /// <summary>
    /// The single PlotterDownsampling under edit, or null when several signals are edited through
    /// m_Context.Instance; every handler branches on this.
    /// </summary>
    private object m_SelectedValue;
    /// <summary>
    /// In the single case an object array of the five opening values; Return replaces it with the
    /// edited object itself.
    /// </summary>
    private object m_BackupValue;
    #endregion Private Member

    #region Public Methods
    /// <summary>
    /// Initializes a new instance of the <see cref="DownsamplingModeControl"/> class.
    /// </summary>
    /// <param name="context">Context that is passed to drop-down editor.</param>
    /// <param name="service">The IWindowsFormEditorService.</param>
    /// <param name="value">The value to be set.</param>
    public DownsamplingModeControl(ITypeDescriptorContext context, IWindowsFormsEditorService service, object value)
    {
      // Store context and service.
      this.m_Context = context;
      // The context's Instance must be an object array, since the cast throws otherwise; when its
      // first entry is null nothing below runs, so the control has no child controls or spin
      // button, which is why the paint and mouse overrides check m_SpinButton for null.
      if ((((object[])m_Context.Instance))[0] != null)
      {
        this.InitializeComponent();
        this.m_Service = service;
        // KeyHandler is attached to the control and each child so Return and Escape close the
        // editor wherever focus is; on tb_NumericValue it runs after the KeyDown handler
        // InitializeComponent attached, so Return there first writes the typed length and then
        // closes.
        this.KeyDown += new KeyEventHandler(this.KeyHandler);
        this.rb_Point.KeyDown += new KeyEventHandler(this.KeyHandler);
        this.rb_Time.KeyDown += new KeyEventHandler(this.KeyHandler);
        this.cb_Automatic.KeyDown += new KeyEventHandler(this.KeyHandler);
        this.b_Ok.KeyDown += new KeyEventHandler(this.KeyHandler);
        // The combo box gets its own handler so Return and Escape act on an open list instead of
        // closing the editor.
        this.cb_Downsampling.KeyDown += new KeyEventHandler(this.cb_Downsampling_KeyDown);
        this.gb_Mode.KeyDown += new KeyEventHandler(this.KeyHandler);
        this.tb_NumericValue.KeyDown += new KeyEventHandler(this.KeyHandler);

        // Add items to combo box.
        this.cb_Downsampling.Items.Add(Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMin);
        // The list order Min, Max, MinMax, Mean, LastIntervalValue matters: CheckDownsamplingState
        // reinserts MinMax at index 2, right after Max, after removing it.
        this.cb_Downsampling.Items.Add(Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMax);
        this.cb_Downsampling.Items.Add(Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax);
        this.cb_Downsampling.Items.Add(Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMean);
        this.cb_Downsampling.Items.Add(Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmLastIntervalValue);

        this.cb_Automatic.Text = Resources.DOWNSAMPLING_AUTOMATIC;
        this.rb_Point.Text = Resources.DOWNSAMPLING_POINTINTERVAL;
        this.rb_Time.Text = Resources.DOWNSAMPLING_TIMEINTERVAL;
        this.l_IntervalType.Text = Resources.DOWNSAMPLING_INTERVALLENGTH;
        this.gb_Mode.Text = Resources.DOWNSAMPLING_MODE;
        this.b_Ok.Text = Resources.DOWNSAMPLING_CLOSE;

        // The close button is resized to its measured text width plus 10 pixels and moved left by
        // the growth, keeping its right edge fixed; e.g. with text 60 pixels wide the width goes
        // from 54 to 70 and X from 195 to 179, so the right edge stays at 249.
        Size textSize = TextRenderer.MeasureText(this.b_Ok.Text, this.b_Ok.Font);
        int buttonWidth = this.b_Ok.Width;
        int difference = textSize.Width + 10 - buttonWidth;
        this.b_Ok.Width = textSize.Width + 10;
        Point buttonLocation = this.b_Ok.Location;
        buttonLocation.X -= difference;
        this.b_Ok.Location = buttonLocation;

        // The spin button must exist before PrepareValues or SetTristates run, since the handlers
        // they set off, such as ChangeRadioButtons and cb_Automatic_CheckedChanged, use it; its
        // rectangle starts where the 35-pixel-wide text box at x 178 ends.
        this.m_SpinButton = new DoubleSpinButton(new Rectangle(213, 35, 20, 19), this);
        this.m_SpinButton.ValueChanged += new DoubleSpinButton.SpinButtonValueChangedEventHandler( this.m_SpinButton_ValueChanged );

        // A non-null value with fewer than two context instances means one signal is edited;
        // SelectedValue is set before PrepareValues because the control events raised while
        // filling the controls write to SelectedValue when it is set, and to every signal in the
        // context otherwise.
        if (value != null && ((object[])m_Context.Instance).Length < 2)
        {
          // BackupValue keeps the opening values, not the edited object, which every change is
          // written into, so that Escape can write them back.
          SelectedValue = value as PlotterDownsampling;
          PlotterDownsampling down = (PlotterDownsampling)value;
          // The slot order Automatic, IsPointInterval, PointIntervalLength, TimeIntervalLength,
          // IntervalDisplayMode must match the indexes and casts KeyHandler uses on Escape.
          BackupValue = new object[] { down.Automatic, down.IsPointInterval, down.PointIntervalLength, down.TimeIntervalLength, down.IntervalDisplayMode };
          PrepareValues(value as PlotterDownsampling);
        }
        else
        {
          // With several signals, or no value, SelectedValue stays null, so every later change
          // goes to all signals in the context.
          this.SetTristates();
        }
        this.Focus();
        // Runs after the controls are filled, so the mode list and its enabled state match the
        // loaded length.
        this.CheckDownsamplingState();
      }
    }

    /// <summary>
    /// Handles key presses information.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">KeyEventArgs</param>
    void cb_Downsampling_KeyDown(object sender, KeyEventArgs e)
    {
      // While the list is open, Return and Escape choose or dismiss the list entry instead of
      // closing the editor.
      if (!this.cb_Downsampling.DroppedDown)
        KeyHandler(sender, e);
    }

    /// <summary>
    /// Shows the new spin button value and writes it back.
    /// </summary>
    /// <param name="sender">DoubleSpinButton</param>
    /// <param name="newValue">The new value.</param>
    void m_SpinButton_ValueChanged(DoubleSpinButton sender, double newValue)
    {
      // Setting the text also raises TextChanged, which re-runs CheckDownsamplingState for the new
      // length.
      this.tb_NumericValue.Text = this.m_SpinButton.Value.ToString();
      // m_WriteBack is false while ChangeRadioButtons loads a stored length and while b_Ok or
      // Return call WriteValueBack themselves; then only the text is refreshed.
      if (m_WriteBack)
      {
        WriteValueBack();
      }
    }

    /// <summary>
    /// Raises the Paint event.
    /// </summary>
    /// <param name="e">PaintEventArgs</param>
    protected override void OnPaint(PaintEventArgs e)
    {
      // do drawing
      base.OnPaint(e);
      // An editor opened without a signal has no spin button or child controls to draw.
      if (this.m_SpinButton == null)
        return;

      // draw spin button
      this.m_SpinButton.Draw(e);

      // draw sinusoidal curve
      Graphics g = e.Graphics;
      // Antialiasing for the curve dots and marker circles; it is reset at the end of the method.
      g.SmoothingMode = SmoothingMode.HighQuality;

      // draw rectangle around sine
      using Pen blackPen = new Pen(Color.Black);
      Size red_point_size = new Size(5, 5);
      // Preview area of 230 by 115 pixels at (10, 119); the frame adds 10 pixels above and below,
      // and half the height is 57 by integer division, putting the center line at y 176.
      Rectangle sineRect = new Rectangle(10, 119, 230, 115);
      int HalfHeightSine = sineRect.Height / 2;
      List<Point> lineData = new List<Point>();
      // 230 / 3 gives 76 columns per interval, used for the blue dividers and for the Mean and
      // LastIntervalValue groups.
      int xIntervalWidth = (sineRect.Width / 3);
      // These counters persist across columns; Mean uses the sums and xCounter, LastIntervalValue
      // only xCounter.
      int hSumValue = 0;
      int xSumValue = 0;
      int xCounter = 0;

      g.DrawRectangle(blackPen, new Rectangle(sineRect.X, sineRect.Y - 10, sineRect.Width, sineRect.Height + 20));

      // horizontal center line
      using (Pen centerPen = new Pen(SystemBrushes.ControlText, 2))
        g.DrawLine(centerPen, new Point(sineRect.X, (sineRect.Height / 2) + sineRect.Y), new Point(sineRect.Width + sineRect.X, (sineRect.Height / 2) + sineRect.Y));

      // Draws 115 lines 76 pixels apart, all with one pen; only the first four fall inside the
      // preview, the rest are clipped.
      using Pen bluePen = new Pen(Brushes.Blue, 2);
      for (int i = 0; i < (sineRect.Width / 2); i++)
      {
        g.DrawLine(bluePen, new Point((xIntervalWidth * i) + sineRect.X, sineRect.Y - 10), new Point((xIntervalWidth * i) + sineRect.X, sineRect.Height + sineRect.Y + 10));
      }

      for (int i = 0; i < sineRect.Width; i++)
      {
        // normSine is 0 in the top band of the area and 113 in the bottom band; e.g. column 0
        // gives 57, on the center line.
        int normSine = GetNormalizedSine(i, HalfHeightSine, sineRect.Width);
        g.FillEllipse(SystemBrushes.ControlText, new Rectangle(new Point(i + sineRect.X, normSine + sineRect.Y), new Size(2, 2)));
        // With no mode selected, as when the signals' modes differ, only the curve and the
        // dividers are drawn.
        if (this.cb_Downsampling.SelectedItem != null)
        {
          // max Value draw
          if (this.cb_Downsampling.SelectedItem.ToString() == Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMax)
          {
            // Only columns whose truncated value is 0 are marked; all share y 119, so the green
            // line runs along the top edge.
            if (normSine == 0)
            {
              Point redMaxPoint = new Point(sineRect.X + i - 2, sineRect.Y + normSine - 2);
              Point lineDataMax = new Point(sineRect.X + i, sineRect.Y + normSine);
              g.FillEllipse(Brushes.Red, new Rectangle(redMaxPoint, red_point_size));

              // The first mark also adds a start point at the left edge with the same y, so the
              // green line begins at x 10.
              if (lineData.Count == 0)
                lineData.Add(new Point(sineRect.X, sineRect.Y + normSine));

              lineData.Add(lineDataMax);
            }
          }
          // min value draw
          else if (this.cb_Downsampling.SelectedItem.ToString() == Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMin)
          {
            // Height - 2 is 113, the largest value GetNormalizedSine yields except at an exact
            // peak, so this marks the bottom band and the green line runs along y 232.
            if (normSine == (sineRect.Height - 2))
            {
              Point redMaxPoint = new Point(sineRect.X + i - 2, sineRect.Y + normSine - 2);
              Point lineDataMin = new Point(sineRect.X + i, sineRect.Y + normSine);
              g.FillEllipse(Brushes.Red, new Rectangle(redMaxPoint, red_point_size));

              if (lineData.Count == 0)
                lineData.Add(new Point(sineRect.X, sineRect.Y + normSine));
              lineData.Add(lineDataMin);
            }
          }
          // min max value draw
          else if (this.cb_Downsampling.SelectedItem.ToString() == Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax)
          {
            // Marks both bands; consecutive marks alternate between top and bottom clusters, so
            // the green line zigzags.
            if ((normSine == 0) || (normSine == (sineRect.Height - 2)))
            {
              Point redMaxPoint = new Point(sineRect.X + i - 2, sineRect.Y + normSine - 2);
              Point lineDataMin = new Point(sineRect.X + i, sineRect.Y + normSine);
              g.FillEllipse(Brushes.Red, new Rectangle(redMaxPoint, red_point_size));

              if (lineData.Count == 0)
                lineData.Add(new Point(sineRect.X, sineRect.Y + normSine - (sineRect.Height / 2) + 10));

              lineData.Add(lineDataMin);
            }

          }
          else if (this.cb_Downsampling.SelectedItem.ToString() == Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMean)
          {
            // The sample that closes a group starts the next group's sums, so each mean averages
            // the 76 columns counted in xCounter.
            if (xCounter < xIntervalWidth)
            {
              hSumValue += normSine;
              xSumValue += i;
            }
            else
            {
              // The sums cover xCounter columns; e.g. the first group is columns 0 to 75, whose x
              // sum 2850 divided by 76 gives 37, so the circle is drawn around x 47. Groups close
              // at columns 76, 152 and 228, and columns 228 and 229 start a group that is never
              // drawn.
              Point redMaxPoint = new Point(xSumValue / xCounter + sineRect.X - 2, hSumValue / xCounter + sineRect.Y - 2);
              Point lineDataMin = new Point(xSumValue / xCounter + sineRect.X, hSumValue / xCounter + sineRect.Y);
              using (Pen redPen = new Pen(Brushes.Red, 2))
                g.DrawEllipse(redPen, new Rectangle(redMaxPoint, new Size(5, 5)));

              if (lineData.Count == 0)
                lineData.Add(new Point(sineRect.X, hSumValue / xCounter + sineRect.Y - 2));

              lineData.Add(lineDataMin);
              hSumValue = normSine;
              xCounter = 0;
              xSumValue = i;
            }
            xCounter++;
          }
          else if (this.cb_Downsampling.SelectedItem.ToString() == Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmLastIntervalValue)
          {
            // xCounter first reaches 75 at column 75 and, after the reset and increment, again
            // every 75 columns, so columns 75, 150 and 225 are marked.
            if (xCounter == xIntervalWidth - 1)
            {
              Point redMaxPoint = new Point(sineRect.X + i - 2, sineRect.Y + normSine - 2);
              Point lineDataMin = new Point(sineRect.X + i, sineRect.Y + normSine);
              using (Pen redPen = new Pen(Brushes.Red, 2))
                g.DrawEllipse(redPen, new Rectangle(redMaxPoint, new Size(5, 5)));
              if (lineData.Count == 0)
                lineData.Add(new Point(sineRect.X, sineRect.Y + (normSine - (sineRect.Height / 2) + 10)));
              lineData.Add(lineDataMin);
              xCounter = 0;
            }
            xCounter++;
          }
        }
      }
      // When no column was marked nothing green is drawn; otherwise a closing point at the right
      // edge x 240 repeats the last mark's y.
      if (lineData.Count != 0)
      {
        // MinMax ends with the same offset as its start point.
        if (!(this.cb_Downsampling.SelectedItem.ToString() == Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax))
          lineData.Add(new Point(sineRect.Width + sineRect.X, lineData[lineData.Count - 1].Y));
        else
          lineData.Add(new Point(sineRect.Width + sineRect.X, lineData[lineData.Count - 1].Y - (sineRect.Height / 2) + 10));

        using (Pen greenPen = new Pen(Brushes.Green, 2))
          g.DrawLines(greenPen, lineData.ToArray());
      }

      // Restores the default so later drawing on this Graphics is not smoothed.
      e.Graphics.SmoothingMode = SmoothingMode.None;
    }

    /// <summary>
    /// Raises the MouseDown event.
    /// </summary>
    /// <param name="e">MouseEventArgs</param>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      // No spin button exists when the constructor skipped its setup.
      if (this.m_SpinButton == null)
        return;
      if (this.m_SpinButton.Rect.Contains(e.Location))
      {
        this.m_SpinButton.OnLButtonDown(e);
        // After a press inside the spin button, m_Capture keeps forwarding moves and the release
        // even when the pointer leaves its rectangle; the release clears it.
        this.m_Capture = true;
        // Repainting only the spin button's rectangle lets it show its pressed state.
        this.Invalidate(this.m_SpinButton.Rect);
      }
    }

    /// <summary>
    /// Raises the MouseUp event.
    /// </summary>
    /// <param name="e">MouseEventArgs</param>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      if (this.m_SpinButton == null)
        return;
      // A captured press is released even when the pointer has left the spin button.
      if (this.m_SpinButton.Rect.Contains(e.Location) || this.m_Capture)
      {
        this.m_SpinButton.OnMouseUp(e);
        this.m_Capture = false;
        this.Invalidate(this.m_SpinButton.Rect);
      }
    }

    /// <summary>
    /// Raises the MouseMove event.
    /// </summary>
    /// <param name="e">MouseEventArgs</param>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      if (this.m_SpinButton == null)
        return;
      // Moves outside the rectangle still reach the spin button while a press is held.
      if (this.m_SpinButton.Rect.Contains(e.Location) || this.m_Capture)
      {
        this.m_SpinButton.OnMouseMove(e);
        this.Invalidate(this.m_SpinButton.Rect);
      }
    }
    #endregion Public Methods

    #region Public Properties
    /// <summary>
    /// Gets or sets the Service.
    /// </summary>
    public IWindowsFormsEditorService Service
    {
      get { return this.m_Service; }
      set { this.m_Service = value; }
    }

    /// <summary>
    /// Gets or sets the SelectedValue.
    /// </summary>
    public object SelectedValue
    {
      get { return this.m_SelectedValue; }
      set { this.m_SelectedValue = value; }
    }

    /// <summary>
    /// Gets or sets the BackupValue.
    /// </summary>
    public object BackupValue
    {
      get { return this.m_BackupValue; }
      set { this.m_BackupValue = value; }
    }
    #endregion Public Properties

    #region Private Methods
    /// <summary>
    /// Setup the control when multiple signals are selected.
    /// </summary>
    private void SetTristates()
    {
      // Compares each signal's downsampling with the first one's; the first is compared with
      // itself and sets no flag, and entries that are not Signal are skipped.
      object[] arrayContext = (object[])this.m_Context.Instance;
      bool automaticDiffers = false;
      bool intervalTypeDiffers = false;
      bool displayModeDiffers = false;
      bool pointLengthDiffers = false;
      bool timeLengthDiffers = false;

      Signal firstSignal = arrayContext[0] as Signal;
      Signal otherSignal;
      if (firstSignal != null)
      {
        foreach (object signal in arrayContext)
        {
          // Check values and set visible states for controls.
          otherSignal = signal as Signal;
          if (otherSignal != null)
          {
            if (firstSignal.Downsampling.Automatic != otherSignal.Downsampling.Automatic)
              automaticDiffers = true;
            if (firstSignal.Downsampling.IsPointInterval != otherSignal.Downsampling.IsPointInterval)
              intervalTypeDiffers = true;
            if (firstSignal.Downsampling.IntervalDisplayMode != otherSignal.Downsampling.IntervalDisplayMode)
              displayModeDiffers = true;
            if (firstSignal.Downsampling.PointIntervalLength != otherSignal.Downsampling.PointIntervalLength)
              pointLengthDiffers = true;
            if (firstSignal.Downsampling.TimeIntervalLength != otherSignal.Downsampling.TimeIntervalLength)
              timeLengthDiffers = true;
          }
        }
      }

      // automatic checkbox
      if (automaticDiffers)
      {
        // cb_Automatic_CheckedChanged ignores the indeterminate state, so showing it changes no
        // signal.
        this.cb_Automatic.CheckState = CheckState.Indeterminate;
      }
      else
      {
        // Setting Checked can raise cb_Automatic_CheckedChanged, which with SelectedValue null
        // writes this shared value to all signals.
        this.cb_Automatic.Checked = ((Signal)arrayContext[0]).Downsampling.Automatic;
      }

      // radio button point time
      if (!intervalTypeDiffers)
      {
        // rb_Point starts checked, so when the shared type is time, unchecking it raises
        // rb_Change, which applies ChangeRadioButtons to every signal and thereby checks rb_Time.
        this.rb_Point.Checked = ((Signal)arrayContext[0]).Downsampling.IsPointInterval;
      }
      else
      {
        // m_DoNotChange stops rb_Change, so clearing both buttons writes no interval type to the
        // signals.
        this.m_DoNotChange = true;
        this.rb_Point.Checked = false;
        this.rb_Time.Checked = false;
        this.m_DoNotChange = false;
        this.tb_NumericValue.Text = "";
      }

      // downsampling type
      if (!displayModeDiffers)
      {
        switch (((Signal)arrayContext[0]).Downsampling.IntervalDisplayMode)
        {
          case DownsamplingDisplayModeConstants.ddmMin:
            this.cb_Downsampling.SelectedItem = Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMin;
            break;
          case DownsamplingDisplayModeConstants.ddmMax:
            this.cb_Downsampling.SelectedItem = Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMax;
            break;
          case DownsamplingDisplayModeConstants.ddmMinMax:
            this.cb_Downsampling.SelectedItem = Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax;
            break;
          case DownsamplingDisplayModeConstants.ddmMean:
            this.cb_Downsampling.SelectedItem = Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMean;
            break;
          case DownsamplingDisplayModeConstants.ddmLastIntervalValue:
            this.cb_Downsampling.SelectedItem = Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmLastIntervalValue;
            break;
        }
      }
      else
      {
        this.cb_Downsampling.SelectedItem = null;
      }

      // Shows a length only for the checked type; when the types differ neither button is checked
      // and the text stays empty.
      if ((this.rb_Point.Checked))
      {
        if (!pointLengthDiffers)
        {
          this.tb_NumericValue.Text = ((Signal)arrayContext[0]).Downsampling.PointIntervalLength.ToString();
        }
        else
        {
          this.tb_NumericValue.Text = "";
        }
      }

      if ((this.rb_Time.Checked))
      {
        if (!timeLengthDiffers)
        {
          this.tb_NumericValue.Text = ((Signal)arrayContext[0]).Downsampling.TimeIntervalLength.ToString();
        }
        else
        {
          this.tb_NumericValue.Text = "";
        }
      }
    }

    /// <summary>
    /// Gets the normalized sine.
    /// </summary>
    /// <param name="x">The x position.</param>
    /// <param name="halfY">The half height of the curve.</param>
    /// <param name="maxX">The length of the curve.</param>
    /// <returns></returns>
    private int GetNormalizedSine(int x, int halfY, int maxX)
    {
      // 7π across the width gives three and a half periods; with maxX 230 each pixel advances
      // about 0.0956 radians.
      double totalAngle = 7 * Math.PI;
      double anglePerPixel = totalAngle / maxX;
      // A sine of -1 to 1 maps to 0 to twice halfY, truncated toward zero; with halfY 57 this
      // gives 0 to 114, where 114 needs an exact peak.
      return (int)(Math.Sin(x * anglePerPixel) * halfY + halfY);
    }

    /// <summary>
    /// Prepares the values.
    /// </summary>
    /// <param name="value">PlotterDownsampling</param>
    private void PrepareValues(PlotterDownsampling value)
    {
      // Check values and set visible states for controls.
      // Automatic.
      this.cb_Automatic.Checked = value.Automatic;

      // Interval length.
      ChangeRadioButtons(value, value.IsPointInterval);
      

      // Mode.
      switch (value.IntervalDisplayMode)
      {
        // Selecting the item raises cb_Downsampling_SelectedIndexChanged, which stores the same
        // mode back into SelectedValue; a mode outside these five leaves the selection unchanged.
        case DownsamplingDisplayModeConstants.ddmMin:
          this.cb_Downsampling.SelectedItem = Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMin;
          break;
        case DownsamplingDisplayModeConstants.ddmMax:
          this.cb_Downsampling.SelectedItem = Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMax;
          break;
        case DownsamplingDisplayModeConstants.ddmMinMax:
          this.cb_Downsampling.SelectedItem = Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax;
          break;
        case DownsamplingDisplayModeConstants.ddmMean:
          this.cb_Downsampling.SelectedItem = Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMean;
          break;
        case DownsamplingDisplayModeConstants.ddmLastIntervalValue:
          this.cb_Downsampling.SelectedItem = Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmLastIntervalValue;
          break;
      }
    }

    /// <summary>
    /// Gets the down sampling mode.
    /// </summary>
    /// <param name="mode">String</param>
    /// <returns>DownsamplingDisplayModeConstants</returns>
    private DownsamplingDisplayModeConstants GetDownSamplingMode(String mode)
    {
      // Text matching none of the five resource strings falls back to ddmLastIntervalValue.
      DownsamplingDisplayModeConstants samplingMode = DownsamplingDisplayModeConstants.ddmLastIntervalValue;

      if (mode == Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMin)
        samplingMode = DownsamplingDisplayModeConstants.ddmMin;
      else if (mode == Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMax)
        samplingMode = DownsamplingDisplayModeConstants.ddmMax;
      else if (mode == Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax)
        samplingMode = DownsamplingDisplayModeConstants.ddmMinMax;
      else if (mode == Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMean)
        samplingMode = DownsamplingDisplayModeConstants.ddmMean;
      else if (mode == Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmLastIntervalValue)
        samplingMode = DownsamplingDisplayModeConstants.ddmLastIntervalValue;

      return samplingMode;
    }

    /// <summary>
    /// Changes the radio buttons.
    /// </summary>
    /// <param name="down">Down Sampling.</param>
    /// <param name="isPoint">Point or Time Interval.</param>
    private void ChangeRadioButtons(PlotterDownsampling down, bool isPoint)
    {
      // The interval type is written into the given downsampling before the controls change;
      // checking a radio button here raises rb_Change again unless m_DoNotChange is set.
      down.IsPointInterval = isPoint;
      if (isPoint)
      {
        this.rb_Point.Checked = true;
        this.tb_NumericValue.Text = down.PointIntervalLength.ToString();
        // Point intervals: the spin range runs 0..100 with bounds 1 to 1e300, so at least one
        // point per interval; as for times, the loaded length is not written straight back, which
        // with several signals would give every one of them this signal's length.
        this.m_SpinButton.RangeMin = 0;
        this.m_SpinButton.RangeMax = 100;
        this.m_SpinButton.LowerBound = 1;
        this.m_SpinButton.UpperBound = 1e300;
        this.m_WriteBack = false;
        this.m_SpinButton.Value = down.PointIntervalLength;
        this.m_WriteBack = true;
        this.l_Seconds.Visible = false;
      }
      else
      {
        this.rb_Time.Checked = true;
        this.tb_NumericValue.Text = down.TimeIntervalLength.ToString();
        // Time intervals: spin range 0 to 10 with bounds 0 to 60, and the seconds label is shown;
        // CheckDownsamplingState further limits typed times to 0.01 to 60.
        this.m_SpinButton.RangeMin = 0;
        this.m_SpinButton.RangeMax = 10;
        this.m_SpinButton.LowerBound = 0;
        this.m_SpinButton.UpperBound = 60;
        this.m_WriteBack = false;
        this.m_SpinButton.Value = down.TimeIntervalLength;
        this.m_WriteBack = true;
        this.l_Seconds.Visible = true;
      }
    }

    /// <summary>
    /// Writes the value back.
    /// </summary>
    private void WriteValueBack()
    {
      // restore back if number is invalid
      try
      {
        // The text goes through StringToNumberConverter first, and its result is parsed again as
        // int and as double, so point lengths must be integers while time lengths take any double.
        object convertedValue = StringToNumberConverter.Convert(this.tb_NumericValue.Text);
        int intValue = 0;
        double doubleValue = 0;
        bool isInt = false;
        bool isDouble = false;
        // A null conversion writes nothing and leaves the text as typed.
        if (convertedValue != null)
        {
          isInt = int.TryParse(convertedValue.ToString(), out intValue);
          isDouble = double.TryParse(convertedValue.ToString(), out doubleValue);

          if (this.SelectedValue != null)
          {

            if (rb_Point.Checked)
            {
              if (isInt)
              {
                ((PlotterDownsampling)this.SelectedValue).PointIntervalLength = intValue;
              }
              else
              {
                // A non-integer point length such as 2.5 is not written; the text reverts to the
                // stored length.
                this.tb_NumericValue.Text = ((PlotterDownsampling)this.SelectedValue).PointIntervalLength.ToString();
              }
            }
            else
            {
              if (isDouble)
              {
                ((PlotterDownsampling)this.SelectedValue).TimeIntervalLength = doubleValue;
              }
              else
              {
                this.tb_NumericValue.Text = ((PlotterDownsampling)this.SelectedValue).TimeIntervalLength.ToString();
              }
            }
          }
          else
          {
            object[] arrayContext = (object[])this.m_Context.Instance;
            Signal tempSignal;
            // With several signals the same parsed length goes to each one; on a failed parse the
            // text is reset on each pass and ends showing the last signal's length.
            foreach (object signal in arrayContext)
            {
              tempSignal = (Signal)signal;
              if (rb_Point.Checked)
              {
                if (isInt)
                {
                  tempSignal.Downsampling.PointIntervalLength = intValue;
                }
                else
                {
                  this.tb_NumericValue.Text = tempSignal.Downsampling.PointIntervalLength.ToString();
                }
              }
              else
              {
                if (isDouble)
                {
                  tempSignal.Downsampling.TimeIntervalLength = doubleValue;
                }
                else
                {
                  this.tb_NumericValue.Text = tempSignal.Downsampling.TimeIntervalLength.ToString();
                }
              }
            }
          }

          // The spin button then takes the accepted value so it matches the text after typing.
          if (rb_Point.Checked)
          {
            if (isInt)
            {
              this.m_SpinButton.Value = intValue;
            }
          }
          else
          {
            if (isDouble)
            {
              this.m_SpinButton.Value = doubleValue;
            }
          }
        }
      }
      catch
      {
        // On an exception the text reverts to the stored length only in the single-value case;
        // with several signals it keeps what was typed.
        if (rb_Point.Checked)
        {
          if (this.SelectedValue != null)
            this.tb_NumericValue.Text = ((PlotterDownsampling)this.SelectedValue).PointIntervalLength.ToString();
        }
        else
        {
          if (this.SelectedValue != null)
            this.tb_NumericValue.Text = ((PlotterDownsampling)this.SelectedValue).TimeIntervalLength.ToString();
        }
      }
    }

    /// <summary>
    /// Verifies the int.
    /// </summary>
    /// <param name="value">Value to be verified.</param>
    /// <param name="intVal">Integer value.</param>
    /// <returns>True if input is convertable to integer.</returns>
    private Boolean VerifyInt(string value, ref int intVal)
    {
      bool isInt = false;
      double doubleValue = 0;

      // Parses as double first and then reparses the double's text as int, so "3.0" gives 3 while
      // "2.5" fails; intVal becomes 0 when the int parse fails and is untouched when the double
      // parse fails.
      isInt = double.TryParse(value, out doubleValue);
      if (isInt)
        isInt = int.TryParse(doubleValue.ToString(), out intVal);
      return isInt;
    }

    /// <summary>
    /// Updates the available downsampling modes depending on the interval length.
    /// </summary>
    private void CheckDownsamplingState()
    {
      if (rb_Point.Checked)
      {
        int intValue = 0;

        if (VerifyInt(tb_NumericValue.Text, ref intValue))
        {
          // Three or more points per interval allow all five modes; MinMax returns to index 2,
          // after Min and Max, which are never removed.
          if (intValue >= 3)
          {
            cb_Downsampling.Enabled = true;
            if (!cb_Downsampling.Items.Contains(Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax))
            {
              cb_Downsampling.Items.Insert(2, Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax);
            }
          }
          else if (intValue == 2)
          {
            // With two points per interval MinMax is removed and LastIntervalValue is selected,
            // which through SelectedIndexChanged also writes that mode to the edited value or
            // signals.
            cb_Downsampling.Enabled = true;
            cb_Downsampling.SelectedItem = Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmLastIntervalValue;
            if (cb_Downsampling.Items.Contains(Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax))
            {
              cb_Downsampling.Items.Remove(Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax);
            }

          }
          else if (intValue == 1)
          {
            // With one point per interval the mode list is disabled; zero, negative or non-integer
            // lengths leave the list as it was.
            if (rb_Point.Checked)
            {
              cb_Downsampling.Enabled = false;
            }
            else
            {
              cb_Downsampling.Enabled = true;
            }
          }
        }
      }
      else if (rb_Time.Checked)
      {
        double doubleVal = 0;

        if (double.TryParse(tb_NumericValue.Text, out doubleVal))
        {
          // Times outside 0.01 to 60 seconds are corrected through the spin button's Value rather
          // than by editing the text.
          if (doubleVal < 0.01)
            this.m_SpinButton.Value = 0.01;
          else if (doubleVal > 60)
            this.m_SpinButton.Value = 60;
          cb_Downsampling.Enabled = true;
          if (!cb_Downsampling.Items.Contains(Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax))
          {
            cb_Downsampling.Items.Insert(2, Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax);
          }
        }
      }

    }
    #endregion Private Methods
    #region Event Handlers
    #region Component

    /// <summary>
    /// Closes editor
    /// </summary>
    /// <param name="sender">vertes button</param>
    /// <param name="e"></param>
    private void b_Ok_Click(object sender, EventArgs e)
    {
      // Writes the typed length before closing; with m_WriteBack false, if the final spin button
      // update raises ValueChanged, the handler only refreshes the text instead of writing again.
      this.m_WriteBack = false;
      this.WriteValueBack();
      this.m_WriteBack = true;
      this.Service.CloseDropDown();
    }

    /// <summary>
    /// Handles user selection - automatic down sampling mode or user defined.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    private void cb_Automatic_CheckedChanged(object sender, EventArgs e)
    {
      // Indeterminate appears only when signals disagree; since Checked reads true in that state,
      // acting on it would write automatic to all of them.
      if (cb_Automatic.CheckState != CheckState.Indeterminate)
      {
        bool isAutomatic = cb_Automatic.Checked;
        // cb_Downsampling sits inside gb_Mode, so disabling the group keeps the list unusable even
        // when CheckDownsamplingState below sets its own Enabled back to true.
        this.gb_Mode.Enabled = !isAutomatic;
        this.rb_Point.Enabled = !isAutomatic;
        this.rb_Time.Enabled = !isAutomatic;
        this.tb_NumericValue.Enabled = !isAutomatic;
        this.cb_Downsampling.Enabled = !isAutomatic;
        this.m_SpinButton.SetDisabled(isAutomatic);

        if (this.SelectedValue != null)
        {
          ((PlotterDownsampling)this.SelectedValue).Automatic = isAutomatic;
          // Reapplying the stored interval type resets the spin button range and the text to the
          // stored length.
          ChangeRadioButtons((PlotterDownsampling)this.SelectedValue, ((PlotterDownsampling)this.SelectedValue).IsPointInterval);
        }
        else
        {
          object[] arrayContext = (object[])this.m_Context.Instance;
          Signal tempSignal;
          // m_DoNotChange keeps the radio buttons' flips from writing one interval type to all
          // signals; afterwards the controls show the common values again, not the last signal's.
          this.m_DoNotChange = true;
          foreach (object signal in arrayContext)
          {
            tempSignal = (Signal)signal;
            tempSignal.Downsampling.Automatic = isAutomatic;
            ChangeRadioButtons(tempSignal.Downsampling, tempSignal.Downsampling.IsPointInterval);
          }
          this.m_DoNotChange = false;
          this.SetTristates();
        }
        CheckDownsamplingState();
      }
    }

    /// <summary>
    /// Sets and reoders radio buttons.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    private void rb_Change(object sender, EventArgs e)
    {
      // m_DoNotChange is set while SetTristates clears both buttons and while
      // cb_Automatic_CheckedChanged reapplies each signal's type.
      if (!m_DoNotChange)
      {
        // Reads rb_Point rather than the sender, so an event from either button leads to the same
        // interval type.
        bool isPoint = rb_Point.Checked;

        if (this.SelectedValue != null)
        {
          ChangeRadioButtons((PlotterDownsampling)this.SelectedValue, isPoint);
        }
        else
        {

          object[] arrayContext = (object[])this.m_Context.Instance;
          foreach (object signal in arrayContext)
          {
            ChangeRadioButtons(((Signal)signal).Downsampling, isPoint);
          }
          // Shows the common length again, not the last signal's, so closing does not write it
          // to all.
          this.SetTristates();
        }
      }
    }
    /// <summary>
    /// Checks whether enter was pressed while charachters were written to TextBox.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">KeyEventArgs</param>
    private void tb_NumericValue_KeyDown(object sender, KeyEventArgs e)
    {
      // Return writes the typed length; KeyHandler, attached after this handler, then closes the
      // editor.
      if (e.KeyCode == Keys.Return)
      {
        m_WriteBack = false;
        this.WriteValueBack();
        m_WriteBack = true;
      }
    }

    /// <summary>
    /// Verifies Key input.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">KeyPressEventArgs</param>
    private void tb_NumericValue_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Lets digits, control keys such as Backspace, and both '.' and ',' through; other
      // characters are dropped before reaching the text.
      if ((!Char.IsNumber(e.KeyChar)) && (!Char.IsControl(e.KeyChar)) && e.KeyChar != '.' && e.KeyChar != ',')
        e.Handled = true;
    }

    /// <summary>
    /// Handles changes in seleted downsampling mode.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    private void cb_Downsampling_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Maps the item text back to the enum, stores it in the edited value or in every signal,
      // then repaints so the preview shows the new mode.
      if (this.SelectedValue != null)
      {
        ((PlotterDownsampling)this.SelectedValue).IntervalDisplayMode = GetDownSamplingMode(cb_Downsampling.SelectedItem.ToString());
      }
      else
      {
        object[] arrayContext = (object[])this.m_Context.Instance;
        foreach (object signal in arrayContext)
        {
          ((Signal)signal).Downsampling.IntervalDisplayMode = GetDownSamplingMode(cb_Downsampling.SelectedItem.ToString());
        }
      }
      this.Invalidate();
    }

    private void tb_NumericValue_TextChanged(object sender, EventArgs e)
    {
      // Every text change, typed or set by code, re-evaluates which modes are offered.
      CheckDownsamplingState();
    }

    /// <summary>
    /// Checks whether input key was the arrow key
    /// </summary>
    /// <param name="keyData">Keys</param>
    /// <returns>True if arrow key</returns>
    protected override bool IsInputKey(Keys keyData)
    {
      // Arrow keys are reported as input keys so they reach KeyDown instead of moving focus.
      switch (keyData)
      {
        case Keys.Right:
        case Keys.Left:
        case Keys.Up:
        case Keys.Down:
          return true;
      }
      return base.IsInputKey(keyData);
    }

    /// <summary>
    /// Handles key presses for editor - enter and escape.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">KeyEventArgs</param>
    public virtual void KeyHandler(object sender, KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        case Keys.Return:
          // Return keeps the current value as the new backup; Escape writes the opening values
          // back into the edited value.
          this.m_BackupValue = this.m_SelectedValue;
          this.m_Service.CloseDropDown();
          break;
        case Keys.Escape:
          // After Return the backup holds the PlotterDownsampling itself, and with several signals
          // it is null; in both cases the cast gives null and Escape only closes.
          object[] backup = this.m_BackupValue as object[];
          if (backup != null)
          {
            // Each slot is unboxed with the exact type stored in the constructor; a different
            // order or type there makes these casts throw.
            PlotterDownsampling down = (PlotterDownsampling)this.m_SelectedValue;
            down.Automatic = (bool)backup[0];
            down.IsPointInterval = (bool)backup[1];
            down.PointIntervalLength = (int)backup[2];
            down.TimeIntervalLength = (double)backup[3];
            down.IntervalDisplayMode = (DownsamplingDisplayModeConstants)backup[4];
          }
          this.m_Service.CloseDropDown();
          break;
      }
    }

    #endregion Component
    #region IParentWindow implementation

    /// <summary>
    /// The interface members are implemented explicitly and forward to the Control base members, so
    /// DoubleSpinButton can capture the mouse, set the cursor, repaint its area and reach the
    /// parent without hiding Control's own members.
    /// </summary>
    bool IParentWindow.Capture
    {
      get
      {
        return base.Capture;
      }
      set
      {
        base.Capture = value;
      }
    }

    System.Windows.Forms.Cursor IParentWindow.Cursor
    {
      get
      {
        return base.Cursor;
      }
      set
      {
        base.Cursor = value;
      }
    }

    void IParentWindow.Invalidate(Rectangle rect)
    {
      base.Invalidate(rect);
    }

    Control IParentWindow.Parent
    {
      get
      {
        return base.Parent;
      }
    }

    #endregion IParentWindow implementation

    #endregion Event Handlers

    #region Component Designer generated code
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Items are matched by their resource text in OnPaint, SetTristates, PrepareValues,
    /// GetDownSamplingMode and CheckDownsamplingState.
    /// </summary>
    private System.Windows.Forms.ComboBox cb_Downsampling;
    private System.Windows.Forms.CheckBox cb_Automatic;
    private System.Windows.Forms.GroupBox gb_Mode;
    private System.Windows.Forms.Button b_Ok;
    private System.Windows.Forms.Label l_Seconds;
    private System.Windows.Forms.Label l_IntervalType;
    private System.Windows.Forms.RadioButton rb_Point;
    private System.Windows.Forms.RadioButton rb_Time;
    /// <summary>
    /// WriteValueBack and CheckDownsamplingState read the length from this text, not from the spin
    /// button.
    /// </summary>
    private System.Windows.Forms.TextBox tb_NumericValue;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.cb_Downsampling = new System.Windows.Forms.ComboBox();
      this.cb_Automatic = new System.Windows.Forms.CheckBox();
      this.gb_Mode = new System.Windows.Forms.GroupBox();
      this.b_Ok = new System.Windows.Forms.Button();
      this.l_Seconds = new System.Windows.Forms.Label();
      this.l_IntervalType = new System.Windows.Forms.Label();
      this.rb_Point = new System.Windows.Forms.RadioButton();
      this.rb_Time = new System.Windows.Forms.RadioButton();
      this.tb_NumericValue = new System.Windows.Forms.TextBox();
      this.gb_Mode.SuspendLayout();
      this.SuspendLayout();
      // 
      // cb_Downsampling
      // 
      this.cb_Downsampling.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.cb_Downsampling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cb_Downsampling.FormattingEnabled = true;
      this.cb_Downsampling.Location = new System.Drawing.Point(6, 17);
      this.cb_Downsampling.Name = "cb_Downsampling";
      this.cb_Downsampling.Size = new System.Drawing.Size(169, 21);
      this.cb_Downsampling.TabIndex = 6;
      this.cb_Downsampling.SelectedIndexChanged += new System.EventHandler(this.cb_Downsampling_SelectedIndexChanged);
      // 
      // cb_Automatic
      // 
      this.cb_Automatic.AutoSize = true;
      this.cb_Automatic.Location = new System.Drawing.Point(3, 3);
      this.cb_Automatic.Name = "cb_Automatic";
      this.cb_Automatic.Size = new System.Drawing.Size(15, 14);
      this.cb_Automatic.TabIndex = 1;
      this.cb_Automatic.UseVisualStyleBackColor = true;
      this.cb_Automatic.CheckedChanged += new System.EventHandler(this.cb_Automatic_CheckedChanged);
      // 
      // gb_Mode
      // 
      this.gb_Mode.BackColor = System.Drawing.Color.Transparent;
      this.gb_Mode.Controls.Add(this.cb_Downsampling);
      this.gb_Mode.Location = new System.Drawing.Point(3, 64);
      this.gb_Mode.Name = "gb_Mode";
      this.gb_Mode.Size = new System.Drawing.Size(244, 192);
      this.gb_Mode.TabIndex = 5;
      this.gb_Mode.TabStop = false;
      // 
      // b_Ok
      // 
      this.b_Ok.Location = new System.Drawing.Point(195, 259);
      this.b_Ok.Name = "b_Ok";
      this.b_Ok.Size = new System.Drawing.Size(54, 20);
      this.b_Ok.TabIndex = 7;
      this.b_Ok.UseVisualStyleBackColor = true;
      this.b_Ok.Click += new System.EventHandler(this.b_Ok_Click);
      // 
      // l_Seconds
      // 
      this.l_Seconds.AutoSize = true;
      this.l_Seconds.Location = new System.Drawing.Point(234, 38);
      this.l_Seconds.Name = "l_Seconds";
      this.l_Seconds.Size = new System.Drawing.Size(12, 13);
      this.l_Seconds.TabIndex = 15;
      this.l_Seconds.Text = "s";
      // 
      // l_IntervalType
      // 
      this.l_IntervalType.AutoSize = true;
      this.l_IntervalType.Location = new System.Drawing.Point(99, 37);
      this.l_IntervalType.Name = "l_IntervalType";
      this.l_IntervalType.Size = new System.Drawing.Size(0, 13);
      this.l_IntervalType.TabIndex = 18;
      // 
      // rb_Point
      // 
      this.rb_Point.AutoSize = true;
      this.rb_Point.Checked = true;
      this.rb_Point.Location = new System.Drawing.Point(9, 26);
      this.rb_Point.Name = "rb_Point";
      this.rb_Point.Size = new System.Drawing.Size(14, 13);
      this.rb_Point.TabIndex = 2;
      this.rb_Point.TabStop = true;
      this.rb_Point.UseVisualStyleBackColor = true;
      this.rb_Point.CheckedChanged += new System.EventHandler(this.rb_Change);
      // 
      // rb_Time
      // 
      this.rb_Time.AutoSize = true;
      this.rb_Time.Location = new System.Drawing.Point(9, 43);
      this.rb_Time.Name = "rb_Time";
      this.rb_Time.Size = new System.Drawing.Size(14, 13);
      this.rb_Time.TabIndex = 3;
      this.rb_Time.TabStop = true;
      this.rb_Time.UseVisualStyleBackColor = true;
      this.rb_Time.CheckedChanged += new System.EventHandler(this.rb_Change);
      // 
      // tb_NumericValue
      // 
      this.tb_NumericValue.Location = new System.Drawing.Point(178, 35);
      this.tb_NumericValue.Name = "tb_NumericValue";
      this.tb_NumericValue.Size = new System.Drawing.Size(35, 20);
      this.tb_NumericValue.TabIndex = 4;
      this.tb_NumericValue.TextChanged += new System.EventHandler(this.tb_NumericValue_TextChanged);
      this.tb_NumericValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_NumericValue_KeyDown);
      this.tb_NumericValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_NumericValue_KeyPress);
      // 
      // DownsamplingModeControl
      // 
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.tb_NumericValue);
      this.Controls.Add(this.rb_Time);
      this.Controls.Add(this.rb_Point);
      this.Controls.Add(this.l_Seconds);
      this.Controls.Add(this.l_IntervalType);
      this.Controls.Add(this.gb_Mode);
      this.Controls.Add(this.b_Ok);
      this.Controls.Add(this.cb_Automatic);
      this.DoubleBuffered = true;
      this.MaximumSize = new System.Drawing.Size(250, 280);
      this.Name = "DownsamplingModeControl";
      this.Size = new System.Drawing.Size(250, 280);
      this.gb_Mode.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion Windows Form Designer generated code
    #endregion Component Designer generated code
  }
}
