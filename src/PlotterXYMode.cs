namespace torneTec.Visualization.Instruments.Adapter
{
    using System;
    using System.Runtime.InteropServices;
    using torneTec.Common.Automation;
    using torneTec.Common.Automation.Enums;
    using torneTec.Visualization.Automation;
    using torneTec.Visualization.Automation.Internal;
    using torneTec.Visualization.Instruments.Adapter.Properties;
    using System.ComponentModel;

    /// <summary>
    /// Wraps the XY mode settings of a plotter signal (for XY-Mode only!).
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IViPlotterXYMode))]
    [ComVisible(true)]
    public class PlotterXYMode : IViPlotterXYMode, IDisposable, IPlotterXYModeInternal
    {
        /// <summary>
        /// Wrapped COM object; it is released by Dispose, after which no member may touch it.
        /// </summary>
        private torneTec.PlotterLib4.PlotterXYMode RCW;

        /// <summary>
        /// Owner signal whose validity gates every automation access.
        /// </summary>
        private Signal m_Owner;

        private STAInvoker m_STAInvoker = new STAInvoker();

        torneTec.Common.Automation.Enums.XYDisplayModeConstants IViPlotterXYMode.DisplayMode
        {
            get
            {
                // When the caller is not on the STA thread, the call is re-dispatched through the
                // invoker by binding a delegate to the explicit interface getter by its full name;
                // renaming the interface or its namespace breaks this string lookup at runtime.
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<torneTec.Common.Automation.Enums.XYDisplayModeConstants> method = (STAInvoker.STACallWrapper<torneTec.Common.Automation.Enums.XYDisplayModeConstants>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<torneTec.Common.Automation.Enums.XYDisplayModeConstants>), this, "torneTec.Visualization.Automation.IViPlotterXYMode.get_DisplayMode");
                    return this.m_STAInvoker.Call<torneTec.Common.Automation.Enums.XYDisplayModeConstants>(method);
                }
                // The automation flag is held for the whole access so that code below can tell the
                // change came from an automation client.
                using (new AutomationFlag(true))
                {
                    // Access is refused once the owning signal is no longer valid; automation
                    // clients get a COMException instead of a call on a stale COM object.
                    if (this.IsValid)
                    {
                        return ((IPlotterXYModeInternal)this).DisplayMode;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                // Same STA re-dispatch as the getter; the delegate name must match the explicit
                // setter exactly.
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<torneTec.Common.Automation.Enums.XYDisplayModeConstants> method = (STAInvoker.STACallWrapperVoid<torneTec.Common.Automation.Enums.XYDisplayModeConstants>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<torneTec.Common.Automation.Enums.XYDisplayModeConstants>), this, "torneTec.Visualization.Automation.IViPlotterXYMode.set_DisplayMode");
                    this.m_STAInvoker.Call<torneTec.Common.Automation.Enums.XYDisplayModeConstants>(method, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IPlotterXYModeInternal)this).DisplayMode = value;
                            return;
                        }
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Constructor which initializes the RCW object.
        /// </summary>
        /// <param name="RCW">RCW object to initialize.</param>
        /// <param name="owner">Specified the owner of this instance.</param>
        public PlotterXYMode(torneTec.PlotterLib4.PlotterXYMode RCW, Signal owner)
        {
            this.RCW = RCW;
            this.m_Owner = owner;
        }

        /// <summary>
        /// Specifies the display mode for the XY-Plot.
        /// </summary>
        /// <value>A <see cref="XYDisplayModeConstants"/> value, default is 'xydmLast'.</value>
        [Browsable(false)]
        public XYDisplayModeConstants DisplayMode
        {
            get
            {
                // No validity check here; this path is for internal callers and the property grid,
                // which reach the COM object directly.
                return (XYDisplayModeConstants)RCW.DisplayMode;
            }
            set
            {
                RCW.DisplayMode = (torneTec.Common.Automation.Enums.XYDisplayModeConstants)value;
            }
        }

        [Browsable(false)]
        private bool IsValid
        {
            get
            {
                // Validity is taken entirely from the owner, so the owner must be set for
                // automation calls to work.
                return this.m_Owner.IsValid;
            }
        }

        /// <summary>
        /// Release the wrapped COM object.
        /// </summary>
        public virtual void Dispose()
        {
            // Make sure all references are really released           
            int refCount = Marshal.IsComObject(RCW) ? Marshal.ReleaseComObject(RCW) : 0;

            // ReleaseComObject returns the remaining count of the wrapper, so looping until zero
            // drops every reference held by this process.
            while (refCount > 0)
            {
                refCount = Marshal.ReleaseComObject(RCW);
            }
        }

        /// <summary>
        /// Used to define hwo this Object will be displayed in the property grid.
        /// </summary>
        public override string ToString()
        {
            // Any display mode not listed below shows as an empty string.
            string res = "";

            switch (DisplayMode)
            {
                case XYDisplayModeConstants.xydmLast:
                    res = Resources.ENUM_MEMBER_XYDisplayModeConstants_xydmLast;
                    break;
                case XYDisplayModeConstants.xydmMin:
                    res = Resources.ENUM_MEMBER_XYDisplayModeConstants_xydmMin;
                    break;
                case XYDisplayModeConstants.xydmMax:
                    res = Resources.ENUM_MEMBER_XYDisplayModeConstants_xydmMax;
                    break;
                case XYDisplayModeConstants.xydmMean:
                    res = Resources.ENUM_MEMBER_XYDisplayModeConstants_xydmMean;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Compares two <see cref="PlotterXYMode"/> instances on their current <see cref="DisplayMode"/>.
        /// </summary>
        /// <param name="obj">Overrides <see cref="object.Equals"/>.</param>
        /// <returns>True in case the current <see cref="DisplayMode"/> matches. Otherwise false</returns>
        public override bool Equals(object obj)
        {
            // Starts from reference equality, so an instance always equals itself even if its mode
            // cannot be read.
            bool val = base.Equals(obj);

            PlotterXYMode xyMode = obj as PlotterXYMode;
            if (xyMode != null)
            {
                // Two distinct wrappers with the same display mode count as equal.
                if (xyMode.DisplayMode == this.DisplayMode)
                {
                    val = true;
                }
            }
            return val;
        }

        /// <summary>
        /// Hashing function for this class, built from the display mode that <see cref="Equals(object)"/> compares.
        /// </summary>
        /// <returns>A hash code for the current <see cref="PlotterXYMode"/>.</returns>
        public override int GetHashCode()
        {
            // Wrappers equal by display mode hash alike.
            return DisplayMode.GetHashCode();
        }

        /// <summary>
        /// The internal interface forwards to the public property and skips the STA and validity
        /// checks of the automation interface.
        /// </summary>
        torneTec.Common.Automation.Enums.XYDisplayModeConstants IPlotterXYModeInternal.DisplayMode
        {
            get
            {
                return (torneTec.Common.Automation.Enums.XYDisplayModeConstants)DisplayMode;
            }
            set
            {
                DisplayMode = (XYDisplayModeConstants)value;
            }
        }
    }
}
