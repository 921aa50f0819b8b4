/*
 * Exposes one end of a two-ended cursor as a COM-visible point that reads and moves its X/Y values
 * on the owning Cursor. A flag fixed at construction picks which of the owner's paired members,
 * the ...T1 set or the ...T2 set, each call goes to. The internal interface forwards straight to
 * the owner. The public IViCursorPoint members first ask m_STAInvoker whether to re-enter through
 * it; otherwise they check the owner's validity inside an AutomationFlag scope and then call the
 * internal members.
 */
using System;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// COM clients get no generated class interface, because ClassInterfaceType is None; they reach
    /// the object through IViCursorPoint, which is declared as its default interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(torneTec.Visualization.Automation.IViCursorPoint))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class CursorPoint : torneTec.Visualization.Automation.Internal.ICursorPointInternal, torneTec.Visualization.Automation.IViCursorPoint
    {
        #region Members
        /// <summary>
        /// Each point owns its own invoker, and every public member asks it whether the call must
        /// be re-routed before it touches the owner.
        /// </summary>
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();
        /// <summary>
        /// The Cursor whose values and validity this point uses; it is not null-checked, so a null
        /// owner fails with NullReferenceException on the first member call.
        /// </summary>
        private Cursor m_Owner;
        /// <summary>
        /// Fixes for the point's whole lifetime which member pair on the owner is used: true goes
        /// to XValueT1, SelectNextValueT1 and the like, false to the T2 members.
        /// </summary>
        private bool m_IsFirstCursor;
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores its arguments; two points built on the same Cursor with opposite flags share
        /// that owner but read and write different members.
        /// </summary>
        public CursorPoint(Cursor owner, bool isFirstCursor)
        {
            m_Owner = owner;
            m_IsFirstCursor = isFirstCursor;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Validity is not kept here but read live from the owner, so a point becomes unusable as
        /// soon as its Cursor reports invalid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return m_Owner.IsValid;
            }
        }
        #endregion

        #region private methods
        #region ICursorPointInternal explicit implementations
        /// <summary>
        /// Internal path with no validity or invoker check; the public SelectNextValue reaches it
        /// only after both have passed, and it returns whatever the chosen owner method yields.
        /// </summary>
        double torneTec.Visualization.Automation.Internal.ICursorPointInternal.SelectNextValue()
        {
            double point = 0;
            if (m_IsFirstCursor)
            {
                point = m_Owner.SelectNextValueT1();
            }
            else
            {
                point = m_Owner.SelectNextValueT2();
            }
            return point;
        }
        double torneTec.Visualization.Automation.Internal.ICursorPointInternal.SelectPreviousValue()
        {
            double point = 0;
            if (m_IsFirstCursor)
            {
                point = m_Owner.SelectPreviousValueT1();
            }
            else
            {
                point = m_Owner.SelectPreviousValueT2();
            }
            return point;
        }
        /// <summary>
        /// The getter and setter pick their property with the same flag test, so the getter reads
        /// the very owner property that the setter writes.
        /// </summary>
        double torneTec.Visualization.Automation.Internal.ICursorPointInternal.ValueX
        {
            get
            {
                if (m_IsFirstCursor)
                {
                    return m_Owner.XValueT1;
                }
                else
                {
                    return m_Owner.XValueT2;
                }
            }
            set
            {
                if (m_IsFirstCursor)
                {
                    m_Owner.XValueT1 = value;
                }
                else
                {
                    m_Owner.XValueT2 = value;
                }
            }
        }
        /// <summary>
        /// Y has a getter on both interfaces and no setter, so callers can only read it.
        /// </summary>
        double torneTec.Visualization.Automation.Internal.ICursorPointInternal.ValueY
        {
            get
            {
                if (m_IsFirstCursor)
                {
                    return m_Owner.YValueT1;
                }
                else
                {
                    return m_Owner.YValueT2;
                }
            }
        }
        #endregion

        #region torneTec.Visualization.Automation.IViCursorPoint implementation
        /// <summary>
        /// Every public member follows this pattern: re-dispatch through m_STAInvoker when
        /// InvokeRequired is true; otherwise run under an AutomationFlag and forward to the
        /// internal interface if the owner is valid, else throw COMException.
        /// </summary>
        double torneTec.Visualization.Automation.IViCursorPoint.ValueX
        {
            get
            {
                // When this is true the call is not served here; the invoker runs this same getter
                // again, and that nested call reaches the else branch only if InvokeRequired is
                // then false.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The delegate is bound by name to this explicit interface accessor, so the
                    // string must match the interface's full name plus get_ValueX; renaming the
                    // interface or namespace makes CreateDelegate throw ArgumentException at run
                    // time instead of failing at build time.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<double> callwrapper = ((torneTec.Common.Automation.STAInvoker.STACallWrapper<double>)(Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<double>), this, "torneTec.Visualization.Automation.IViCursorPoint.get_ValueX")));
                    return m_STAInvoker.Call<double>(callwrapper);
                }
                else
                {
                    // The using block disposes the flag on every exit, including when the
                    // COMException below is thrown.
                    using (new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Explicit implementations are reachable only through an interface
                            // reference, so the cast selects the internal ValueX rather than this
                            // accessor.
                            return ((torneTec.Visualization.Automation.Internal.ICursorPointInternal)this).ValueX;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter uses the void wrapper, with the new value passed as the argument
                    // so that it reaches set_ValueX on the re-entered call.
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double> callwrapper = ((torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double>)(Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double>), this, "torneTec.Visualization.Automation.IViCursorPoint.set_ValueX")));
                    m_STAInvoker.Call(callwrapper, value);
                }
                else
                {
                    using (new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((torneTec.Visualization.Automation.Internal.ICursorPointInternal)this).ValueX = value;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        double torneTec.Visualization.Automation.IViCursorPoint.ValueY
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<double> callwrapper = ((torneTec.Common.Automation.STAInvoker.STACallWrapper<double>)(Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<double>), this, "torneTec.Visualization.Automation.IViCursorPoint.get_ValueY")));
                    return m_STAInvoker.Call<double>(callwrapper);
                }
                else
                {
                    using (new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        if(this.IsValid)
                        {
                            return ((torneTec.Visualization.Automation.Internal.ICursorPointInternal)this).ValueY;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The invoker path returns the nested call's result unchanged; the direct path returns the
        /// value the owner's next-value method reports.
        /// </summary>
        double torneTec.Visualization.Automation.IViCursorPoint.SelectNextValue()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapper<double> callwrapper = ((torneTec.Common.Automation.STAInvoker.STACallWrapper<double>)(Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<double>), this, "torneTec.Visualization.Automation.IViCursorPoint.SelectNextValue")));
                return m_STAInvoker.Call<double>(callwrapper);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((torneTec.Visualization.Automation.Internal.ICursorPointInternal)this).SelectNextValue();
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }
        /// <summary>
        /// An invalid owner raises COMException before the owner is asked to move this end.
        /// </summary>
        double torneTec.Visualization.Automation.IViCursorPoint.SelectPreviousValue()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapper<double> callwrapper = ((torneTec.Common.Automation.STAInvoker.STACallWrapper<double>)(Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<double>), this, "torneTec.Visualization.Automation.IViCursorPoint.SelectPreviousValue")));
                return m_STAInvoker.Call<double>(callwrapper);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((torneTec.Visualization.Automation.Internal.ICursorPointInternal)this).SelectPreviousValue();
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }
              
        #endregion
        #endregion
    }
}
