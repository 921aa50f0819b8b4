/*
 * Wraps a plotter grid COM object for automation. The public Visible property reads and writes the
 * wrapped object directly. The IViGrid implementation first sends the call through an STAInvoker
 * when one is required, then checks the owner's IsValid and throws a COMException if it is false.
 * IGridInternal.Visible only forwards to the public property, so an automation call runs IViGrid,
 * then IGridInternal, then Visible, then the RCW. Dispose releases the wrapped COM object until
 * its reference count reaches zero.
 */
using System;
using System.ComponentModel;

namespace torneTec.Visualization.Instruments.Adapter
{
    ////Declaring the class accessible to the automation
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(torneTec.Visualization.Automation.IViGrid))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Grid : System.IDisposable, torneTec.Visualization.Automation.Internal.IGridInternal, torneTec.Visualization.Automation.IViGrid
    {
        #region Fields (3) 

        /// <summary>
        /// Set by the constructor; the public Visible property and Dispose both act directly on it.
        /// </summary>
        private torneTec.PlotterLib4.Grid RCW;
        private Plotter2InstrumentAdapter m_Owner;
        /// <summary>
        /// Each Grid creates its own invoker, and its InvokeRequired decides whether an IViGrid
        /// call must be redirected through Call.
        /// </summary>
        private Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

        #endregion Fields 

        #region Constructors (1) 

        public Grid(torneTec.PlotterLib4.Grid RCW, Plotter2InstrumentAdapter owner)
        {
            this.RCW = RCW;
            m_Owner = owner;
        }

        #endregion Constructors 

        #region Properties (2) 

        [Browsable(false)]
        public bool Visible
        {
            get
            {
                return RCW.Visible;
            }
            set
            {
                RCW.Visible = value;
            }
        }

        /// <summary>
        /// Validity is not stored here but read from the owning adapter, so a grid becomes invalid
        /// whenever its owner does.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return m_Owner.IsValid;
            }
        }

        #endregion Properties 

        #region Methods (1) 

        /// <summary>
        /// ReleaseComObject returns the remaining reference count, so the loop repeats until it
        /// reaches zero and drops every reference held by this runtime, not just one. If RCW is not
        /// a COM object the count starts at 0 and nothing is released. The RCW must not be used
        /// after this.
        /// </summary>
        public virtual void Dispose()
        {
            ////Free the object which is represented by the RCW member.
            int refCount = System.Runtime.InteropServices.Marshal.IsComObject(RCW) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(RCW) : 0;

            ////Free the object, also all other references exists
            while (refCount > 0)
            {
                refCount = System.Runtime.InteropServices.Marshal.ReleaseComObject(RCW);
            }
        }

        #region IGridInternal Member

        bool Automation.Internal.IGridInternal.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }


        #endregion

        #region IViGrid Members

        ////Exposed Properties 

        bool Automation.IViGrid.Visible
        {
            get
            {
                ////Redirect the call if needed.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The delegate is bound by name to this object's explicit IViGrid getter, so
                    // the invoker runs this same getter again. If the interface or property is
                    // renamed, CreateDelegate throws at run time because the name no longer
                    // matches.
                    Common.Automation.STAInvoker.STACallWrapper<bool> wrapper = (Common.Automation.STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                      typeof(Common.Automation.STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViGrid.get_Visible");
                    return m_STAInvoker.Call<bool>(wrapper);
                }
                // The flag exists only for the using block and is disposed on leaving it,
                // including when the COMException below is thrown.
                using (new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (this as Automation.Internal.IGridInternal).Visible;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                ////Redirect the call if needed.
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<bool> wrapper = (Common.Automation.STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(
                      typeof(Common.Automation.STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.Visualization.Automation.IViGrid.set_Visible");
                    // Uses the void wrapper and passes the new value as its argument. The return
                    // stops the setter from also running the local path on the calling thread.
                    m_STAInvoker.Call<bool>(wrapper, value);
                    return;
                }
                using (new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        (this as Automation.Internal.IGridInternal).Visible = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        #endregion

        #endregion Methods 
    }
}
