using System.Drawing;
using torneTec.Visualization.Navigator;
using torneTec.PlotterLib4;
using Automation = torneTec.Visualization.Automation;

namespace torneTec.Visualization.Instruments.Adapter.Navigator.Elements
{
    /// <summary>
    /// Implements visualization of binary signals in the navigator for Plotter instruments.
    /// </summary>
    public class BinarySignalImageElement : PlotterBaseImageElement
    {
        #region Public Methods (2) 

        /// <summary>
        /// Initializes a new instance of the BinarySignalImageElement class.
        /// </summary>
        public BinarySignalImageElement()
            : base()
        {
            
        }
        /// <summary>
	    /// Initializes a new instance of the BinarySignalImageElement class.
	    /// </summary>
        /// <param name="fillColorInit">Color of shape fill.</param>
        public BinarySignalImageElement(Color fillColorInit)
            : base(fillColorInit)
        {
            
        }
        /// <summary>
        /// Draws the geometrical shape representing a binary signal in an instrument into the specified Graphics object.
        /// </summary>
	    /// <param name="g">The graphics object into which the element should draw.</param>
        /// <param name="state">The state in which the item is drawn.</param>
        public override void Draw(Graphics g, NavigatorItemState state)
        {
            // InflateOffset is applied on every side. For example, an offset of 2 turns a 10x10
            // box into 14x14, and a negative offset shrinks it.
            Rectangle itemBounds = Bounds;
            itemBounds.Inflate(InflateOffset, InflateOffset);
            // The fill comes before the outline so the border stays visible. The brush and pen are
            // created and released on every call.
            using (SolidBrush brush = new SolidBrush(FillColor)) g.FillEllipse(brush, itemBounds);
            using (Pen pen = new Pen(LineColor)) g.DrawEllipse(pen, itemBounds);
            // The base is drawn last, so the alert overlay lies on top of the ellipse.
            base.Draw(g, state);
        }

        #endregion Public Methods 
    }
}
