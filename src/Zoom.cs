/*
 * Wraps a plotter COM zoom object so it can appear as an expandable property node, passing every
 * property get, set and method call straight through to that object. Dispose releases the COM
 * wrapper, so calls made afterwards reach a released COM object.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.Visualization.Instruments.Adapter
{
    [global::System.ComponentModel.TypeConverterAttribute(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
    public class Zoom : IDisposable
    {
        #region local member

        /// <summary>
        /// Every member forwards to this runtime callable wrapper, so it has to be set before any
        /// property or method is used.
        /// </summary>
        private torneTec.PlotterLib4.Zoom RCW;

        #endregion

        #region construction

        public Zoom(torneTec.PlotterLib4.Zoom RCW)
        {
            this.RCW = RCW;
        }

        #endregion

        #region public properties

        public bool Enabled
        {
            get
            {
                return RCW.Enabled;
            }
            set
            {
                RCW.Enabled = value;
            }
        }

        public int StackPosition
        {
            get
            {
                return RCW.StackPosition;
            }
            set
            {
                RCW.StackPosition = value;
            }
        }

        public torneTec.PlotterLib4.ZoomStateConstants State
        {
            get
            {
                return RCW.State;
            }
            set
            {
                RCW.State = value;
            }
        }

        /// <summary>
        /// Read-only here; the zoom stack depth is changed only through Execute, Undo, Redo or
        /// Reset on the COM side.
        /// </summary>
        public int StackSize
        {
            get
            {
                return RCW.StackSize;
            }

        }
        #endregion

        #region public methods

        /// <summary>
        /// The integer result of the COM call is returned unchanged.
        /// </summary>
        public int Execute(double Left, double Right, double Top, double Bottom)
        {
            return RCW.Execute(Left, Right, Top, Bottom);
        }

        public int Undo()
        {
            return RCW.Undo();
        }

        public int Redo()
        {
            return RCW.Redo();
        }

        public int Reset()
        {
            return RCW.Reset();
        }
        #endregion

        #region IDisposable Members

        public virtual void Dispose()
        {
            // ReleaseComObject returns the remaining reference count, so looping until it reaches
            // zero frees the wrapper completely; a non-COM object yields 0 and skips the loop.
            int n = Marshal.IsComObject(RCW) ? Marshal.ReleaseComObject(RCW) : 0;
            while (n > 0)
            {
                n = Marshal.ReleaseComObject(RCW);
            }
        }

        #endregion
    }
}
