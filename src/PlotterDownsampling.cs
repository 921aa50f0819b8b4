/*
 * Adapts a plotter library downsampling object, held as a runtime callable wrapper for one owning
 * signal, and exposes its five settings through three routes. COM clients use the explicit
 * IViPlotterDownsampling members. When required, these move the call onto the invoker's thread,
 * then hold an AutomationFlag, check the owner's validity and call the public properties. The
 * public properties forward straight to the wrapper, and on write they drop NaN time lengths and
 * undefined display modes. The explicit IPlotterDownsamplingInternal members call the public
 * properties directly, while ToString, Equals and GetHashCode read the live values from the
 * wrapper.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Visualization.PropertyGrid;

using torneTec.Common.Automation;
using torneTec.Common.Automation.Enums;

using System.ComponentModel;

namespace torneTec.Visualization.Instruments.Adapter
{
    #region COM-Interface of PlotterDownsampling
    using torneTec.Visualization.Automation;
    using torneTec.Visualization.Automation.Internal;

    /// <summary>
    /// COM clients bind to IViPlotterDownsampling by default instead of to a generated class
    /// interface, so they reach this class through the explicit members below.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IViPlotterDownsampling))]
    public class PlotterDownsampling : IViPlotterDownsampling, IDisposable, IPlotterDownsamplingInternal
    {
        /// <summary>
        /// Every public property reads and writes this wrapper directly and nothing caches its
        /// values. Dispose releases it when it is a COM object, so the properties must not be used
        /// after Dispose.
        /// </summary>
        private torneTec.PlotterLib4.PlotterDownsampling RCW;
        /// <summary>
        /// Validity is taken from this signal on every check. The constructor stores it without a
        /// null test, so a null owner only shows up when IsValid is first read.
        /// </summary>
        private Signal m_Owner;
        /// <summary>
        /// Each instance has its own invoker. Its InvokeRequired decides whether the explicit COM
        /// members re-dispatch the call before touching the wrapper.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region Constructor
        /// <summary>
        /// Creates an instance of PlotterDownsampling.
        /// </summary>
        /// <param name="RCW">Runtime callable wrapper of PlotterDownsampling of the Plotter.</param>
        /// <param name="owner">The signal that owns the PlotterDownsampling.</param>
        public PlotterDownsampling(PlotterLib4.PlotterDownsampling RCW, Signal owner)
        {
            // Stored as given. Dispose later releases it, so this instance, not the caller, is
            // responsible for releasing the wrapper.
            this.RCW = RCW;
            this.m_Owner = owner;
        }
        #endregion

        #region IViPlotterDownsampling Members
        /// <summary>
        /// Defines whether IPlotterDownsampling uses point or time intervals.
        /// </summary>       
        bool IViPlotterDownsampling.IsPointInterval
        {
            // When invoking is required, the getter wraps a call to itself in a delegate and runs
            // it through the invoker. The re-entered call then does the real read in the else
            // branch, once InvokeRequired is false there.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> RealCall = delegate ()
                    {
                        // The cast selects the explicit interface member. Calling the plain
                        // property here would skip the validity check and the AutomationFlag.
                        return ((IViPlotterDownsampling)this).IsPointInterval;
                    };
                    // The invoker's return value is handed back unchanged to the COM caller.
                    return m_STAInvoker.Call<bool>(RealCall);
                }
                else
                {
                    // The using block disposes the flag even when the validity check throws, so
                    // the flag covers exactly this one access.
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        // Validity is not stored here but read from the owning signal, so this
                        // object turns invalid as soon as its signal does.
                        if (IsValid)
                        {
                            // Resolves to the public property, not to this explicit member, so
                            // there is no recursion. The value comes straight from the wrapper.
                            return this.IsPointInterval;
                        }
                        else
                        {
                            // An invalid owner is reported as a COMException, which COM clients
                            // see as a failed call.
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // The setter follows the same route as the getter. It hands the new value to the
            // delegate as its argument so the value can be reapplied on the invoker's thread.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> RealCall = delegate (bool args)
                    {
                        ((IViPlotterDownsampling)this).IsPointInterval = args;
                    };
                    // Passes value through the invoker so the re-entered setter receives the same
                    // argument.
                    m_STAInvoker.Call<bool>(RealCall, value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Writes to the wrapper through the public setter, which does no
                            // filtering for this flag.
                            this.IsPointInterval = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Defines the point interval length.
        /// </summary>     
        int IViPlotterDownsampling.PointIntervalLength
        {
            // Uses the same dispatch, flag and validity steps as IsPointInterval, applied to the
            // integer length.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> RealCall = delegate ()
                    {
                        return ((IViPlotterDownsampling)this).PointIntervalLength;
                    };
                    return m_STAInvoker.Call<int>(RealCall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Returns the wrapper's point length whether or not point intervals
                            // are currently active.
                            return this.PointIntervalLength;
                        }
                        else
                        {
                            // Every member throws this same message, so the text does not say
                            // which property failed.
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // The new length is carried through the invoker in the same way as the other setters.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> RealCall = delegate (int args)
                    {
                        ((IViPlotterDownsampling)this).PointIntervalLength = args;
                    };
                    m_STAInvoker.Call<int>(RealCall, value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // No range check is made here or in the public setter. Any int,
                            // including zero or a negative number, is passed on to the wrapper.
                            this.PointIntervalLength = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Defines the time interval length.
        /// </summary>       
        double IViPlotterDownsampling.TimeIntervalLength
        {
            // Dispatched like the other members, with the double passing through the invoker
            // unchanged.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> RealCall = delegate ()
                    {
                        return ((IViPlotterDownsampling)this).TimeIntervalLength;
                    };
                    return m_STAInvoker.Call<double>(RealCall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return this.TimeIntervalLength;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // The value reaches the wrapper only through the public setter further down.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> RealCall = delegate (double args)
                    {
                        ((IViPlotterDownsampling)this).TimeIntervalLength = args;
                    };
                    m_STAInvoker.Call<double>(RealCall, value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Because this goes through the public setter, a NaN sent by a COM
                            // client is dropped without an error and the old length stays.
                            this.TimeIntervalLength = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Defines the display mode of the intervals.
        /// </summary>       
        torneTec.Common.Automation.Enums.DownsamplingDisplayModeConstants IViPlotterDownsampling.IntervalDisplayMode
        {
            // Both the delegate and the call carry the enum, with casts to the interface's fully
            // qualified enum type around the invoker.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<DownsamplingDisplayModeConstants> RealCall = delegate ()
                    {
                        return (DownsamplingDisplayModeConstants)((IViPlotterDownsampling)this).IntervalDisplayMode;
                    };
                    return (torneTec.Common.Automation.Enums.DownsamplingDisplayModeConstants)m_STAInvoker.Call<DownsamplingDisplayModeConstants>(RealCall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // The value read from the wrapper is returned even if it is not a
                            // named member of the enum.
                            return (torneTec.Common.Automation.Enums.DownsamplingDisplayModeConstants)this.IntervalDisplayMode;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<DownsamplingDisplayModeConstants> RealCall = delegate (DownsamplingDisplayModeConstants args)
                    {
                        ((IViPlotterDownsampling)this).IntervalDisplayMode = (torneTec.Common.Automation.Enums.DownsamplingDisplayModeConstants)args;
                    };
                    m_STAInvoker.Call<DownsamplingDisplayModeConstants>(RealCall, (DownsamplingDisplayModeConstants)value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // The public setter ignores values not defined in the enum, so a COM
                            // client passing an out-of-range number gets no error and no change.
                            this.IntervalDisplayMode = (DownsamplingDisplayModeConstants)value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Defines whether the downsampling is automatic.
        /// </summary>       
        bool IViPlotterDownsampling.Automatic
        {
            // Same pattern as the other members, for the automatic flag.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> RealCall = delegate ()
                    {
                        return ((IViPlotterDownsampling)this).Automatic;
                    };
                    return m_STAInvoker.Call<bool>(RealCall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return this.Automatic;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> RealCall = delegate (bool args)
                    {
                        ((IViPlotterDownsampling)this).Automatic = args;
                    };
                    m_STAInvoker.Call<bool>(RealCall, value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Setting this to true makes ToString leave the interval out of its
                            // text.
                            this.Automatic = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        #endregion

        #region Owner
        /// <summary>
        /// Gets the signal the Plotter downsampling belongs to
        /// </summary>
        /// <value>The Signal object</value>
        [Browsable(false)]
        public Signal Owner
        {
            // The owner is fixed at construction and has no setter.
            get
            {
                return this.m_Owner;
            }
        }
        #endregion

        #region IViPlotterDownsampling Members
        /// <summary>
        /// Gets or sets whether point or time intervals are used.
        /// </summary>
        /// <value>true, if point intervals are used, otherwise false.</value>
        [LocalizableDescription("DESCRIPTION_PlotterDownsampling_IsPointInterval", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter"),
        HelpID(503316480),
        LocalizableDisplayName("DISPLAY_NAME_PlotterDownsampling_IsPointInterval", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")
        ]
        public bool IsPointInterval
        {
            // The public properties skip thread dispatch, the AutomationFlag and the validity
            // check. Those steps happen only in the explicit IViPlotterDownsampling members.
            get
            {
                return this.RCW.IsPointInterval;
            }
            set
            {
                // This flag also decides which length ToString prints and which label names it.
                this.RCW.IsPointInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets the point interval length.
        /// </summary>
        /// <value>The point interval length</value>
        [LocalizableDescription("DESCRIPTION_PlotterDownsampling_PointIntervalLength", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter"),
        HelpID(503316481),
        LocalizableDisplayName("DISPLAY_NAME_PlotterDownsampling_PointIntervalLength", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")
        ]
        public int PointIntervalLength
        {
            get
            {
                return this.RCW.PointIntervalLength;
            }
            set
            {
                // Any int is forwarded unchanged, and the wrapper decides what it accepts.
                this.RCW.PointIntervalLength = value;
            }
        }
        /// <summary>
        /// Gets or sets the time interval length.
        /// </summary>
        /// <value>The time interval length</value>
        [LocalizableDescription("DESCRIPTION_PlotterDownsampling_TimeIntervalLength", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter"),
        HelpID(503316482),
        LocalizableDisplayName("DISPLAY_NAME_PlotterDownsampling_TimeIntervalLength", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")
        ]
        public double TimeIntervalLength
        {
            get
            {
                return this.RCW.TimeIntervalLength;
            }
            set
            {
                // Only NaN is filtered. Positive or negative infinity still reaches the wrapper,
                // and a NaN write leaves the previous length in place.
                if (!double.IsNaN(value))
                {
                    this.RCW.TimeIntervalLength = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the display mode of the intervals
        /// </summary>
        /// <value>Specifies the display mode of the intervals</value>
        [LocalizableDescription("DESCRIPTION_PlotterDownsampling_IntervalDisplayMode", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter"),
        HelpID(503316483),
        LocalizableDisplayName("DISPLAY_NAME_PlotterDownsampling_IntervalDisplayMode", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")
        ]
        public DownsamplingDisplayModeConstants IntervalDisplayMode
        {
            get
            {
                // Cast without a check, so an unnamed number from the wrapper is returned as is,
                // and the switch in ToString then adds no mode text for it.
                return (DownsamplingDisplayModeConstants)this.RCW.IntervalDisplayMode;
            }
            set
            {
                // Enum.IsDefined rejects any value that is not a named member, for example a cast
                // 99, and that write is dropped silently.
                if (Enum.IsDefined(typeof(DownsamplingDisplayModeConstants), value))
                    this.RCW.IntervalDisplayMode = (torneTec.Common.Automation.Enums.DownsamplingDisplayModeConstants)value;
            }
        }
        /// <summary>
        /// Gets or sets whether the downsampling is automatic.
        /// </summary>
        /// <value>Specifies whether the downsampling is automatic</value>
        [LocalizableDescription("DESCRIPTION_PlotterDownsampling_Automatic", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter"),
        HelpID(503316484),
        LocalizableDisplayName("DISPLAY_NAME_PlotterDownsampling_Automatic", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")
        ]
        public bool Automatic
        {
            get
            {
                // Passed straight through to the wrapper, as for the other settings.
                return this.RCW.Automatic;
            }
            set
            {
                this.RCW.Automatic = value;
            }
        }
        #endregion

        #region IsValid
        /// <summary>
        /// Gets whether the object is valid.
        /// </summary>
        /// <value>true, if the object is valid, otherwise false.</value>
        [Browsable(false)]
        public bool IsValid
        {
            get
            {
                // Read through to the owner each time, so the answer can change between calls.
                return this.m_Owner.IsValid;
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Releases the PlotterDownsampling if it is an acquired RCW object.
        /// </summary>
        public virtual void Dispose()
        {
            // ReleaseComObject returns the wrapper's remaining reference count. A non-COM object
            // is not released and leaves the count at zero.
            int nRef = Marshal.IsComObject(this.RCW) ? Marshal.ReleaseComObject(this.RCW) : 0;
            // Releasing until the count reaches zero drops every reference held through this
            // wrapper. Since the runtime keeps one wrapper per COM object, this includes
            // references obtained elsewhere in the process for the same object.
            while (nRef > 0)
            {
                nRef = Marshal.ReleaseComObject(this.RCW);
            }
        }
        #endregion

        #region ToString
        /// <summary>
        /// Overrides base implementation
        /// </summary>
        public override string ToString()
        {
            // Held as a double so either length fits. A point length such as 10 widens to 10.0 and
            // still prints as 10.
            double interval;
            if (this.IsPointInterval)
                interval = this.PointIntervalLength;
            else
                interval = this.TimeIntervalLength;
            // Starts empty, so a mode not matched by the switch adds no text.
            string result = "";

            // Each matched mode contributes its localized name followed by a "; " separator.
            switch (this.IntervalDisplayMode)
            {
                case DownsamplingDisplayModeConstants.ddmLast:
                    result = Properties.Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmLast + "; ";
                    break;
                case DownsamplingDisplayModeConstants.ddmLastIntervalValue:
                    result = Properties.Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmLastIntervalValue + "; ";
                    break;
                case DownsamplingDisplayModeConstants.ddmMax:
                    result = Properties.Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMax + "; ";
                    break;
                case DownsamplingDisplayModeConstants.ddmMean:
                    result = Properties.Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMean + "; ";
                    break;
                case DownsamplingDisplayModeConstants.ddmMin:
                    result = Properties.Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMin + "; ";
                    break;
                case DownsamplingDisplayModeConstants.ddmMinMax:
                    result = Properties.Resources.ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax + "; ";
                    break;
            }

            // Automatic mode adds only its short label, with no trailing separator and no
            // interval. For example, Max mode gives the Max name, "; ", then the automatic label.
            if (Automatic)
            {
                result += Properties.Resources.DOWNSAMPLING_AUTOMATIC_SHORT;
            }
            else
            {
                // For a manual setting, the label names the active interval kind and the number
                // follows. For example, Mean mode with a point interval of 10 gives the Mean name,
                // "; ", the point label, "; ", then 10.
                if (this.IsPointInterval)
                {
                    result += Properties.Resources.DOWNSAMPLING_POINTINTERVAL_SHORT + "; ";
                }
                else
                {
                    result += Properties.Resources.DOWNSAMPLING_TIMEINTERVAL_SHORT + "; ";
                }
                // The double is appended with default formatting, so its decimal separator follows
                // the current culture.
                result += interval;
            }
            return result;
        }
        #endregion

        #region Equals
        /// <summary>
        /// Overrides base implementation.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Equality is by the values of the five settings, so two instances over different
            // wrappers with the same settings count as equal.
            bool isEqual = false;
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance here.
            if (obj != null && obj.GetType() == this.GetType())
            {
                // The as cast cannot yield null here because the type was checked just above.
                PlotterDownsampling tester = obj as PlotterDownsampling;
                // Reads all five settings from both wrappers on every call. A NaN time length held
                // by either wrapper makes the comparison false.
                if (tester.Automatic == this.Automatic &&
                    tester.IntervalDisplayMode == this.IntervalDisplayMode &&
                    tester.IsPointInterval == this.IsPointInterval &&
                    tester.PointIntervalLength == this.PointIntervalLength &&
                    tester.TimeIntervalLength == this.TimeIntervalLength)
                    isEqual = true;
            }
            else
            {
                // For null or another type this falls back to reference equality, which returns
                // false.
                isEqual = base.Equals(obj);
            }
            return isEqual;
        }
        
        /// <summary>
        /// Overrides base implementation.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash is built from the values Equals compares, so equal instances hash alike.
            return Automatic.GetHashCode() ^ IntervalDisplayMode.GetHashCode() ^ IsPointInterval.GetHashCode() ^
                PointIntervalLength ^ TimeIntervalLength.GetHashCode();
        }
        #endregion

        #region IPlotterDownsamplingInternal Members
		/// <summary>
		/// Gets or sets whether the downsampling is automatic.
		/// </summary>       
        bool IPlotterDownsamplingInternal.Automatic
        {
            // These internal interface members only forward to the public properties, with no
            // thread dispatch, AutomationFlag or validity check. They keep the public setters' NaN
            // and enum filtering.
            get
            {
                return Automatic;
            }
            set
            {
                Automatic = value;
            }
        }

		/// <summary>
		/// Defines the display mode of the intervals.
		/// </summary>       
        torneTec.Common.Automation.Enums.DownsamplingDisplayModeConstants IPlotterDownsamplingInternal.IntervalDisplayMode
        {
            get
            {
                // Casts the public property's enum to the type the internal interface declares.
                return (torneTec.Common.Automation.Enums.DownsamplingDisplayModeConstants)IntervalDisplayMode;
            }
            set
            {
                // Casts back to the type the public property expects, so the IsDefined check in
                // its setter still applies.
                IntervalDisplayMode = (DownsamplingDisplayModeConstants)value;
            }
        }
		/// <summary>
		/// Defines whether IPlotterDownsampling uses point or time intervals.
		/// </summary>       
        bool IPlotterDownsamplingInternal.IsPointInterval
        {
            get
            {
                return IsPointInterval;
            }
            set
            {
                IsPointInterval = value;
            }
        }
        /// <summary>
		/// Defines the point interval length.
		/// </summary>      
        int IPlotterDownsamplingInternal.PointIntervalLength
        {
            get
            {
                return PointIntervalLength;
            }
            set
            {
                PointIntervalLength = value;
            }
        }


		/// <summary>
		/// Defines the time interval length.
		/// </summary>      
        double IPlotterDownsamplingInternal.TimeIntervalLength
        {
            get
            {
                return TimeIntervalLength;
            }
            set
            {
                TimeIntervalLength = value;
            }
        }
        #endregion
    }
    #endregion
}
