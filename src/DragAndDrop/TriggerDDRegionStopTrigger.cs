using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
	/// <summary>
	/// This class implements the behaviour of the trigger icons to add a stop trigger.
	/// When a trigger area of this kind is activated by a drag-drop operation, a stop trigger may be added to
	/// the instrument's trigger collection.
	/// </summary>
	public class TriggerDDRegionStopTrigger : TriggerDDRegion
	{
		#region TriggerDDRegionStopTrigger interface stuff

		// Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="owner">The drag-drop manager owning this drag-drop region</param>
		public TriggerDDRegionStopTrigger(DragDropManagerBase owner)
			: base(owner)
		{
		}
		#endregion

		#region overrides
		/// <summary>
		/// Fill the context menu.
		/// </summary>
		public override void FillContextMenu(ref ContextMenuStrip toFill, Point point, DragEventArgs e)
		{
			ToolStripMenuItem mnuAddItem = new ToolStripMenuItem();
			mnuAddItem.Text = "Add stop trigger";
			mnuAddItem.Click += new EventHandler(contextMenuItem_Click);
			// The menu item carries the add command in its Tag together with the drag data, so the
			// click handler can add the trigger later.
			mnuAddItem.Tag = new AddTriggerCmd(new AddTriggerEventHandler(AddTrigger), TriggerType.StopTrigger,
				false, e);
			toFill.Items.Add(mnuAddItem);
		}

		/// <summary>
		/// Describes the type of the drop region to operate with.
		/// </summary>
		public override PlotterDropRegions DropRegion
		{
			get
			{
				return PlotterDropRegions.StopTrigger;
			}
		}
		#endregion

		#region overrides
		/// <summary>
		/// Insert the clipboard element.
		/// </summary>
		protected override void InsertClipboardElement()
		{
			// A paste on this region always adds a stop trigger, whatever else the clipboard
			// holds.
			AddTrigger(TriggerType.StopTrigger);
		}
		#endregion

		#region overrides
		/// <summary>
		/// Indicates wether the dragged data can be accepted for trigger creation or not.
		/// </summary>
		/// <returns>True if relevant data are available for trigger creation</returns>
		protected override bool CanHandleRelevantData()
		{
			// Only a dragged trigger list is accepted; any other payload is refused.
			// only trigger lists can be handled, no other data
			if (this.DataObjectTriggers != null)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Graphically represents the stop triggerDropRegion.
		/// </summary>
		/// <param name="graphics">Graphics object to paint to.</param>
		protected override void RenderOnLayeredWindow(Graphics graphics)
		{
			// Draw half transparent trigger symbol in the trigger region
			graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// Get trigger rectangle
			RectangleF rect = graphics.VisibleClipBounds;

			// A 2-pixel margin on every side keeps the symbol off the region border.
			rect.Inflate(-2, -2);

			// Draw step trigger symbol
			float x = rect.Left + rect.Width / 2;
			float y = rect.Top + rect.Height / 3;
			float height = rect.Height / 3;
			Pen redPen = new Pen(Color.FromArgb(220, Color.Red), 1);
			Pen whitePen = new Pen(Color.FromArgb(100, Color.White));
			Pen blackPen = new Pen(Color.FromArgb(150, Color.Black), 3);
			graphics.DrawLine(whitePen, x, y, x, y + height);
			// Each shape is drawn three times: a white line in place, a black shadow offset by 3,
			// then red offset by 1. The last translate restores the net offset to zero.
			graphics.TranslateTransform(3, 3);
			graphics.DrawLine(blackPen, x, y, x, y + height);
			graphics.TranslateTransform(-2, -2);
			graphics.DrawLine(redPen, x, y, x, y + height);
			graphics.TranslateTransform(-1, -1);

			// Draw bypass trigger symbol
			redPen.Width = 2;
			y = rect.Top + rect.Height / 2;
			x = x - 2;
			// The wave runs from x 2 up to the centre minus 2, one point per pixel; for example a
			// 104-wide region gives x = 52 - 2 = 50 and 48 points. A centre below 4 leaves fewer
			// than two points, which DrawLines rejects.
			PointF[] wave = new PointF[(int)x - 2];
			Int32 i = 0;
			for (Int32 n = 2; n < (int)x; n++)
			{
				wave[i].X = n;
				// Amplitude is a ninth of the rectangle height, and one period covers about 31
				// pixels (2π times 5).
				wave[i++].Y = y + height / 3 * (float)Math.Sin(Math.PI + n / 5f);
			}

			graphics.DrawLines(whitePen, wave);
			graphics.TranslateTransform(3, 3);
			graphics.DrawLines(blackPen, wave);
			graphics.TranslateTransform(-2, -2);
			graphics.DrawLines(redPen, wave);
			graphics.TranslateTransform(-1, -1);

			// Draw signal/pulse symbol
			x = rect.Left + rect.Width / 2 + rect.Width / 10;
			y = rect.Top + rect.Height / 2;
			// The square's side is 2r, two ninths of the width; it is reduced so it fits the
			// height with 2 pixels to spare.
			float r = rect.Width / 9;
			if (2 * r >= rect.Height)
			{
				r = (rect.Height - 2) / 2;
			}

			RectangleF squareRect = new RectangleF(x, y - r, 2 * r, 2 * r);

			Pen outlinePen = new Pen(Color.FromArgb(220, Color.Black));
			// The shadow is filled 2 pixels down and right, then the square is outlined and filled
			// in red at its real position.
			graphics.TranslateTransform(2, 2);
			using (SolidBrush shadowBrush = new SolidBrush(Color.FromArgb(100, Color.Black))) graphics.FillRectangle(shadowBrush, squareRect);

			graphics.TranslateTransform(-2, -2);
			graphics.DrawRectangle(outlinePen, squareRect.X, squareRect.Y, squareRect.Width, squareRect.Height);
			using (SolidBrush fillBrush = new SolidBrush(Color.FromArgb(220, Color.Red))) graphics.FillRectangle(fillBrush, squareRect);
			// The pens are released after their last use.
			redPen.Dispose();
			whitePen.Dispose();
			blackPen.Dispose();
			outlinePen.Dispose();
		}
		#endregion
	}
}
