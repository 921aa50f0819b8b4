using System.ComponentModel;
using System.Drawing;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// Represents the background of a plotter instrument.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Background : IBackgroundCOM, System.IDisposable
    {
        /// <summary>
        /// Plotter background object. All properties read and write it directly; only the picture
        /// wrapper is cached.
        /// </summary>
        private PlotterLib4.Background RCW;
        private Picture objPicture;

        /// <summary>
        /// Constructor with RCW parameter
        /// </summary>
        /// <param name="RCW">RCW</param>
        public Background(PlotterLib4.Background RCW)
        {
            this.RCW = RCW;
        }

        #region IBackgroundCOM Members

        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        public Color Color
        {
            get
            {
                // The plotter stores colors as unsigned integers; ConversionHelper converts in
                // both directions.
                return ConversionHelper.ConvertUintToColor(RCW.Color);
            }
            set
            {
                RCW.Color = ConversionHelper.ConvertColorToUint(value);
            }
        }

        /// <summary>
        /// Gets or sets whether the background color should appear transparent for the instrument background picture.
        /// </summary>
        public bool Transparent
        {
            get
            {
                return RCW.Transparent;
            }
            set
            {
                RCW.Transparent = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="IPictureCOM"/> instance of the background.
        /// </summary>
        public IPictureCOM Picture
        {
            get
            {
                // Checked on every call, so a picture removed in the plotter yields null even
                // after a wrapper was cached.
                if (RCW.Picture == null)
                {
                    return null;
                }

                // Created once on first access with a picture present, then reused and disposed
                // together with this instance.
                if (objPicture == null)
                {
                    objPicture = new Picture(RCW.Picture);
                }

                return objPicture;
            }
        }

        /// <summary>
        /// Gets or sets wether a gray selection rectangle for selected instruments replaces the plotter environment's picture and background colors.
        /// </summary>
        [Browsable(false)]
        public bool ColoredSelection
        {
            get
            {
                return RCW.ColoredSelection;
            }
            set
            {
                RCW.ColoredSelection = value;
            }
        }
        #endregion

        #region IDisposable Members

        public virtual void Dispose()
        {
            int count;

            // The picture wrapper is released before the background's own wrapper.
            if (objPicture != null) objPicture.Dispose();

            // Releases until the reference count reaches zero; this instance cannot be used
            // afterwards.
            count = System.Runtime.InteropServices.Marshal.IsComObject(RCW) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(RCW) : 0;
            while (count > 0)
            {
                count = System.Runtime.InteropServices.Marshal.ReleaseComObject(RCW);
            }
        }

        #endregion

    }
}
