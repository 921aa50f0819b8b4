using System;
using System.Windows.Forms;
using System.Drawing;
using torneTec.Visualization.Layouter;
using torneTec.Visualization.Instruments.Adapter.Properties;
using torneTec.Common.MeasurementConfiguration;
using System.Drawing.Drawing2D;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Class to acquire a drop region for start triggers
    /// </summary>
    public class TriggerDDRegionStartTrigger : TriggerDDRegion
    {
        /// <summary>
        /// Initialization of <see cref="TriggerDDRegionStartTrigger"/> class
        /// </summary>
        /// <param name="owner">The drag-and-drop manager</param>
        public TriggerDDRegionStartTrigger(DragDropManagerBase owner)
            : base(owner)
        {

        }

        /// <summary>
        /// Fills the context menu with appropriate menu items
        /// </summary>
        /// <param name="toFill">The context menu to fill</param>
        /// <param name="point">The position where the context menu will be shown</param>
        /// <param name="e">The original drag event notification</param>
        public override void FillContextMenu(ref ContextMenuStrip toFill, System.Drawing.Point point, DragEventArgs e)
        {
            // The single menu entry adds a start trigger; its command object travels in Tag and is
            // run by contextMenuItem_Click.
            ToolStripMenuItem addMenuItem = new ToolStripMenuItem();
            addMenuItem.Text = "Add start trigger";
            addMenuItem.Click += new EventHandler(contextMenuItem_Click);
            addMenuItem.Tag = (new AddTriggerCmd(new AddTriggerEventHandler(AddTrigger), TriggerType.StartTrigger, false, e));
            toFill.Items.Add(addMenuItem);
        }

        /// <summary>
        /// Gets the associated drop region type
        /// </summary>
        public override PlotterDropRegions DropRegion
        {
            get
            {
                return PlotterDropRegions.StartTrigger;
            }
        }

        /// <summary>
        /// Inserts the clipboard element in the target drop region
        /// </summary>
        protected override void InsertClipboardElement()
        {
            AddTrigger(TriggerType.StartTrigger);
        }

        /// <summary>
        /// Determines whether the dragged element is an allowable object in the target drop region
        /// </summary>
        /// <returns>True, if the dragged object can be dropped there; otherwise false</returns>
        protected override bool CanHandleRelevantData()
        {
            bool isAllowed = false;

            // A null or empty trigger list is refused, so there is always an element 0 to inspect
            // below.
            if (DataObjectTriggers != null && DataObjectTriggers.Count > 0)
            {
                // Only the first dragged trigger is checked; if it is a duration trigger, the
                // whole drop is refused.
                if (DataObjectTriggers[0] is IDurationTrigger)
                {
                    // no support for drag&drop duration trigger objects
                    // we would need a start and an end value for dropping in target drop region
                    isAllowed = false;
                }
                else
                {
                    isAllowed = true;
                }
            }
            return isAllowed;
        }

        /// <summary>
        /// Renders the associated drop region type on a <see cref="Graphics"/> object
        /// </summary>
        /// <param name="graphics">Graphics object to be rendered on</param>
        protected override void RenderOnLayeredWindow(System.Drawing.Graphics graphics)
        {
            // Set the drawing parameters
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // calculate the target rectangle
            RectangleF drawArea = graphics.VisibleClipBounds;
            // Leaves a 2 pixel margin on every side, so a 100 x 60 clip becomes 96 x 56 starting
            // at (2, 2).
            drawArea.Inflate(-2, -2);

            // Vertical line, start X, Start Y
            float startTriggerPosX = drawArea.Left + drawArea.Width / 2;
            // The vertical line covers the middle third of the height. For a 56 pixel high area
            // starting at 2, it runs from Y 20.67 to Y 39.33.
            float startTriggerPosY = drawArea.Top + drawArea.Height / 3;
            float startTriggerHeight = drawArea.Height / 3;

            // create the light green pen, width = 1
            Pen lightGreen = new Pen(Color.LightGreen, 1f);

            // create the white transparent pen, width = 1
            Pen whiteEdge = new Pen(Color.FromArgb(100, Color.White));

            // create the black transparent pen, width = 3
            Pen blackEdge = new Pen(Color.FromArgb(150, Color.Black), 3f);

            // draw the highlight line (top, left edge)
            graphics.DrawLine(whiteEdge, startTriggerPosX, startTriggerPosY, startTriggerPosX, startTriggerPosY + startTriggerHeight);
            // selected by a line with thicker black edge (bottom, right edge)
            graphics.TranslateTransform(3, 3);
            // The translations add up: +3, then -2, then -1 brings the origin back to 0. The dark
            // shadow is drawn 3 pixels down and right, and the green line 1 pixel down and right.
            graphics.DrawLine(blackEdge, startTriggerPosX, startTriggerPosY, startTriggerPosX, startTriggerPosY + startTriggerHeight);
            // draw the light green material line
            graphics.TranslateTransform(-2, -2);
            graphics.DrawLine(lightGreen, startTriggerPosX, startTriggerPosY, startTriggerPosX, startTriggerPosY + startTriggerHeight);
            graphics.TranslateTransform(-1, -1);
            // The wider green pen only applies to the sine curve below. The vertical line has
            // already been drawn at width 1.
            lightGreen.Width = 2;

            // Angle sinus, start Y, Start X
            startTriggerPosY = drawArea.Top + drawArea.Height / 2;
            // The curve starts 2 pixels to the right of the vertical line so the two do not
            // overlap.
            startTriggerPosX += 2;

            // length of sinus
            PointF[] sinusToDraw = new PointF[(int)drawArea.Right - (int)startTriggerPosX];
            int index = 0;
            for (int i = (int)startTriggerPosX; i < (int)drawArea.Right; i++)
            {
                sinusToDraw[index].X = i;
                // Sinus function
                sinusToDraw[index++].Y = startTriggerPosY + startTriggerHeight / 3 * (float)Math.Sin(Math.PI + i / 5f);
            }

            // The curve uses the same three-pass highlight, shadow and colour drawing as the
            // vertical line, with the same origin reset.
            graphics.DrawLines(whiteEdge, sinusToDraw);
            // selected by a line with thicker black edge
            graphics.TranslateTransform(3, 3);
            graphics.DrawLines(blackEdge, sinusToDraw);
            // draw the light green material line
            graphics.TranslateTransform(-2, -2);
            graphics.DrawLines(lightGreen, sinusToDraw);
            graphics.TranslateTransform(-1, -1);

            // Triangle
            // calculate position of triangle
            startTriggerPosX = drawArea.Left + drawArea.Width / 2 - drawArea.Width / 10;
            startTriggerPosY = drawArea.Top + drawArea.Height / 2;
            // height of triangle = width of triangle = 2 * triangleHalfSize
            float triangleHalfSize = drawArea.Width / 8;
            // don't get bigger than the available rect
            if (2 * triangleHalfSize >= drawArea.Height)
            {
                triangleHalfSize = (drawArea.Height - 2) / 2;
            }

            PointF pt1 = new PointF(startTriggerPosX - 2 * triangleHalfSize, startTriggerPosY - triangleHalfSize);
            PointF pt2 = new PointF(startTriggerPosX - 2 * triangleHalfSize, startTriggerPosY + triangleHalfSize);
            PointF pt3 = new PointF(startTriggerPosX, startTriggerPosY);
            // Repeating pt1 closes the outline back to the first corner.
            PointF[] triangleToDraw = { pt1, pt2, pt3, pt1 };

            GraphicsPath pathTriangle = new GraphicsPath();
            pathTriangle.AddLines(triangleToDraw);

            Pen triangleOutline = new Pen(Color.FromArgb(220, Color.Black));

            // Bottom right edge
            graphics.TranslateTransform(2, 2);
            using (SolidBrush shadowBrush = new SolidBrush(Color.FromArgb(100, Color.Black))) graphics.FillPath(shadowBrush, pathTriangle);
            // Set the bottom right edge
            graphics.TranslateTransform(-2, -2);
            // edge around triangle
            graphics.DrawPath(triangleOutline, pathTriangle);
            // filling of triangle
            using (SolidBrush fillBrush = new SolidBrush(Color.LightGreen)) graphics.FillPath(fillBrush, pathTriangle);
            // The pens and the path are released after their last use.
            lightGreen.Dispose();
            whiteEdge.Dispose();
            blackEdge.Dispose();
            triangleOutline.Dispose();
            pathTriangle.Dispose();
        }
    }
}
