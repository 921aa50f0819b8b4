using System;

using System.ComponentModel;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// Represents the border of the inner rectangle of a plotter instrument.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class InnerBorder : IDisposable
    {
        /// <summary>
        /// Plotter object behind this wrapper. Every property reads and writes it directly, so
        /// nothing is cached here.
        /// </summary>
        private PlotterLib4.InnerBorder RCW;

        /// <summary>
        /// Constructor with RCW parameter
        /// </summary>
        /// <param name="RCW">RCW</param>
        public InnerBorder(PlotterLib4.InnerBorder RCW)
        {
            this.RCW = RCW;
        }

        #region Public Properties

        /// <summary>
        /// Value indicating the bottom border (py).
        /// </summary>
        [Browsable(false)]
        public int Bottom
        {
            get
            {
                return RCW.Bottom;
            }
            set
            {
                RCW.Bottom = value;
            }
        }

        /// <summary>
        /// Value indicating the right border (py).
        /// </summary>
        [Browsable(false)]
        public int Right
        {
            get
            {
                return RCW.Right;
            }
            set
            {
                RCW.Right = value;
            }
        }

        /// <summary>
        /// Value indicating the left border (py).
        /// </summary>
        [Browsable(false)]
        public int Left
        {
            get
            {
                return RCW.Left;
            }
            set
            {
                RCW.Left = value;
            }
        }

        /// <summary>
        /// Value indicating the top border (py).
        /// </summary>
        [Browsable(false)]
        public int Top
        {
            get
            {
                return RCW.Top;
            }
            set
            {
                RCW.Top = value;
            }
        }

        /// <summary>
        /// Value indicating whether to use standard values (default borders).
        /// </summary>
        [Browsable(false)]
        public bool UseDefault
        {
            get
            {
                return RCW.UseDefault;
            }
            set
            {
                RCW.UseDefault = value;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the wrapper until its reference count reaches zero, so the plotter object is
        /// freed even if the wrapper was handed out more than once. Any property access after this
        /// throws, because the wrapper is then detached from its object.
        /// </summary>
        public virtual void Dispose()
        {
            int count;

            count = System.Runtime.InteropServices.Marshal.IsComObject(RCW) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(RCW) : 0;

            while (count > 0)
            {
                count = System.Runtime.InteropServices.Marshal.ReleaseComObject(RCW);
            }
        }

        #endregion

    }
}
