/*
 * Paints the navigator icon for a signal as an inset rectangle whose fill depends on whether the
 * item state includes Selected, and then lets the base element draw over it.
 */
using System.Drawing;
using torneTec.Visualization.Navigator;
using System.Drawing.Drawing2D;

namespace torneTec.Visualization.Instruments.Adapter.Navigator.Elements
{
    public class SignalImageElement : PlotterBaseImageElement
    {
        #region Constructor
        public SignalImageElement()
        {
        }
        public SignalImageElement(Color fillColorInit)
            : base(fillColorInit)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Draws an image on a graphic object.
        /// </summary>
        /// <param name="g">Graphic context of image</param>
        /// <param name="state">State of image</param>
        public override void Draw(Graphics g, NavigatorItemState state)
        {
            // Bounds is copied into a local struct, so inflating it leaves the element's own
            // bounds alone. InflateOffset is -4, which shrinks each side by 4: a 16x16 box at
            // (0,0) becomes 8x8 at (4,4).
            Rectangle bound = Bounds;
            bound.Inflate(InflateOffset, InflateOffset);
            // State is a flag set, so the mask test holds even when other flags are combined with
            // Selected.
            if ((state & NavigatorItemState.Selected) == NavigatorItemState.Selected)
            {
                using (SolidBrush shadeBrush = new SolidBrush(this.FillColor))
                {
                    g.FillRectangle(shadeBrush, bound);
                }

                using (Pen borderPen = new Pen(this.LineColor))
                {
                    g.DrawRectangle(borderPen, bound);

                }
            }
            else//not selected
            {
                // Unselected items ignore FillColor and show a diagonal hatch of LineColor on
                // light gray, with the same border.
                using (HatchBrush hatchBrush = new HatchBrush(HatchStyle.LightDownwardDiagonal, this.LineColor, Color.LightGray))
                {
                    g.FillRectangle(hatchBrush, bound);
                }
                using (Pen borderPen = new Pen(this.LineColor))
                {
                    g.DrawRectangle(borderPen, bound);

                }
            }

            // Called last so that anything the base paints lies over the rectangle.
            base.Draw(g, state);
        }//end Draw
        #endregion
    }
}
