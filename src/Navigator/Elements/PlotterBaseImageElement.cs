using System;
using System.Drawing;
using torneTec.Visualization.Navigator;
using System.Drawing.Drawing2D;

namespace torneTec.Visualization.Instruments.Adapter.Navigator.Elements
{
    /// <summary>
    /// This class represents the image of the base class element  
    /// for Plotter adapter
    /// </summary>
    public class PlotterBaseImageElement : NavigatorItemImageElement
    {
        //Background Color of Image.
        private Color fillColor;
        //Border Color  of Image.
        private Color lineColor = Color.Gray;
        /// <summary>
        /// Negative so that Inflate shrinks the drawing area, 4 pixels on each side; a 16 by 16
        /// bound becomes 8 by 8.
        /// </summary>
        private int inflateOffset = -4;

        /// <summary>
        /// Constructor, it will set backgroundColor to default color i.e. white
        /// </summary>
        public PlotterBaseImageElement()
        {
            // Alert overlay is turned on in both constructors so every derived element can show
            // it.
            this.fillColor = Color.White;
            this.EnableAlertOverlay = true;
        }

        /// <summary>
        /// Constructor, it will set backgroundColor to specified color.
        /// </summary>
        /// <param name="fillColorInit">Background color of image</param>
        public PlotterBaseImageElement(Color fillColorInit)
        {
            this.fillColor = fillColorInit;
            this.EnableAlertOverlay = true;
        }

        /// <summary>
        /// Returns default width of image
        /// </summary>
        public override Int32 NecessaryWidth
        {
            get
            {
                // Fixed at 16 pixels whatever the item size.
                return 16;
            }
        }

        /// <summary>
        /// Gets/Sets Image, Get will always returns Null, Set is default.
        /// </summary>
        public override Bitmap Image
        {
            get
            {
                // Always null; derived classes draw their figure themselves in Draw instead of
                // supplying a bitmap.
                return null;
            }
            set
            {
                //Set is default, do nothing.
            }
        }

        /// <summary>
        /// Gets/Sets FillColor
        /// </summary>
        internal Color FillColor
        {
            get { return this.fillColor; }
            set { this.fillColor = value; }
        }

        /// <summary>
        /// Gets Line Color of figure being displayed.
        /// </summary>
        protected Color LineColor
        {
            get { return this.lineColor; }
        }

        /// <summary>
        /// Gets Inflate Offset for image being displayed.
        /// </summary>
        protected int InflateOffset
        {
            get { return inflateOffset; }
        }
    }
}
