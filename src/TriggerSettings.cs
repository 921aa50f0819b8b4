/*
 * Wraps a plotter library trigger settings COM object, held in RCW, and exposes it three ways:
 * public properties for property display, the internal IPlotterTriggerInternal interface, and the
 * COM-visible IViPlotterTrigger interface. A COM call enters an explicit IViPlotterTrigger member,
 * which may re-dispatch itself through m_STAInvoker. It then checks the owner's IsValid inside an
 * AutomationFlag scope and forwards to the matching IPlotterTriggerInternal member. That member
 * calls a public property, which reads or writes RCW directly. Start and stop triggers are
 * translated between ITrigger and automation objects through provider interfaces on the way.
 * Dispose releases RCW completely, and attribute strings tie several properties together for
 * display.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.VariableAccessLib;
using torneTec.PlotterLib4;
using torneTec.Common.MeasurementConfiguration;
using torneTec.Visualization.Layouter;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// ClassInterfaceType.None with ComDefaultInterface means COM clients get no generated class
    /// interface and see IViPlotterTrigger as the default. ExpandableObjectConverter lets the
    /// object be expanded as nested properties where it appears as a property value.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(torneTec.Visualization.Automation.IViPlotterTrigger))]
    public class TriggerSettings : torneTec.Visualization.Automation.IViPlotterTrigger,
        IDisposable, torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal
    {
        /// <summary>
        /// Each instance has its own invoker. Every IViPlotterTrigger accessor asks it first
        /// whether the call has to be re-dispatched.
        /// </summary>
        private Common.Automation.STAInvoker m_STAInvoker = new Common.Automation.STAInvoker();

        /// <summary>
        /// Both arguments are stored without checks. owner must be non-null because IsValid
        /// dereferences it. RCW must be non-null for every public property. Dispose releases this
        /// same RCW, so other holders of it must not use it afterwards.
        /// </summary>
        public TriggerSettings(torneTec.PlotterLib4.TriggerSettings RCW, Plotter2InstrumentAdapter owner)
        {
            m_Owner = owner;
            this.RCW = RCW;
        }

        #region IViPlotterTrigger implementation
        /// <summary>
        /// Used only for IsValid, which gates every COM-facing accessor.
        /// </summary>
        private Plotter2InstrumentAdapter m_Owner;
        /// <summary>
        /// Every public property reads or writes this object directly, with nothing cached here.
        /// </summary>
        private torneTec.PlotterLib4.TriggerSettings RCW;
        /// <summary>
        /// When InvokeRequired is true, the accessor wraps a call to this same explicit member in a
        /// lambda and hands it to m_STAInvoker.Call, so the steps below run again from inside that
        /// call. Otherwise it opens an AutomationFlag scope and checks IsValid. It then forwards
        /// through IPlotterTriggerInternal.TriggeredModeEnabled and TriggerModeEnabled to
        /// RCW.Enabled. An invalid owner yields a COMException instead of touching RCW.
        /// </summary>
        bool torneTec.Visualization.Automation.IViPlotterTrigger.TriggeredModeEnabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The cast to IViPlotterTrigger is needed because explicit interface members
                    // are reachable only through the interface type. Reading the public
                    // TriggerModeEnabled here would skip the invoker and validity steps.
                    Common.Automation.STAInvoker.STACallWrapper<bool> wrapper = () => ((torneTec.Visualization.Automation.IViPlotterTrigger)this).TriggeredModeEnabled;
                    return m_STAInvoker.Call(wrapper);
                }
                // The using block disposes the flag once the forwarded call returns or throws, so
                // the flag covers only this single access.
                using (new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal)this).TriggeredModeEnabled;
                    }
                    // Thrown inside the using block, so the flag is still disposed while the
                    // exception unwinds.
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter wrapper takes the new value as a parameter, and Call passes value
                    // into it.
                    Common.Automation.STAInvoker.STACallWrapperVoid<bool> wrapper = newValue => ((torneTec.Visualization.Automation.IViPlotterTrigger)this).TriggeredModeEnabled = newValue;
                    m_STAInvoker.Call(wrapper, value);
                }
                else
                {
                    // Same order as the getter: flag scope first, then validity, then forwarding.
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal)this).TriggeredModeEnabled = value;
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
        /// Same dispatch pattern as TriggeredModeEnabled. The internal member maps this to
        /// ShowOriginalTimeStamp, which ends at RCW.ShowOriginalTimeEnabled.
        /// </summary>
        bool torneTec.Visualization.Automation.IViPlotterTrigger.OriginalTimeVisible
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<bool> wrapper = () => ((torneTec.Visualization.Automation.IViPlotterTrigger)this).OriginalTimeVisible;
                    return m_STAInvoker.Call(wrapper);
                }
                using (new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal)this).OriginalTimeVisible;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<bool> wrapper = newValue => ((torneTec.Visualization.Automation.IViPlotterTrigger)this).OriginalTimeVisible = newValue;
                    m_STAInvoker.Call(wrapper, value);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal)this).OriginalTimeVisible = value;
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
        /// Typed as object for COM. The internal member converts between automation objects and
        /// ITrigger, so cast errors surface there, inside the flag scope.
        /// </summary>
        object torneTec.Visualization.Automation.IViPlotterTrigger.StartTrigger
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<object> wrapper = () => ((torneTec.Visualization.Automation.IViPlotterTrigger)this).StartTrigger;
                    return m_STAInvoker.Call(wrapper);
                }
                using (new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal)this).StartTrigger;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The value is passed on unchanged. Unwrapping to an ITrigger happens only in
                    // the internal setter.
                    Common.Automation.STAInvoker.STACallWrapperVoid<object> wrapper = newValue => ((torneTec.Visualization.Automation.IViPlotterTrigger)this).StartTrigger = newValue;
                    m_STAInvoker.Call(wrapper, value);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal)this).StartTrigger = value;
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
        /// Mirrors StartTrigger for RCW.StopTrigger. Replacing the stop trigger changes what
        /// IsAdvancedStopTrigger reports.
        /// </summary>
        object torneTec.Visualization.Automation.IViPlotterTrigger.StopTrigger
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<object> wrapper = () => ((torneTec.Visualization.Automation.IViPlotterTrigger)this).StopTrigger;
                    return m_STAInvoker.Call(wrapper);
                }
                using (new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal)this).StopTrigger;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<object> wrapper = newValue => ((torneTec.Visualization.Automation.IViPlotterTrigger)this).StopTrigger = newValue;
                    m_STAInvoker.Call(wrapper, value);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal)this).StopTrigger = value;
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
        #region ViPlotterTrigger properties implementation

        /// <summary>
        /// Gets or sets the trigger definition.
        /// </summary>
        [Browsable(false)]
        public ITrigger StartTrigger
        {
            get
            {
                // No validity check here; only the COM-facing path performs it before reaching
                // this property.
                return RCW.StartTrigger;
            }
            set
            {
                RCW.StartTrigger = value;
            }
        }

        /// <summary>
        /// Gets or sets the trigger definition.
        /// </summary>
        [Browsable(false)]
        public ITrigger StopTrigger
        {
            get
            {
                return RCW.StopTrigger;
            }
            set
            {
                RCW.StopTrigger = value;
            }
        }

        /// <summary>
        /// Gets or sets the time raster, from which recording has to start.
        /// </summary>
        [Browsable(false)]
        public IRaster LeadingRaster
        {
            get
            {
                return RCW.LeadingRaster; 
            }
            set
            {
                RCW.LeadingRaster = value;
            }
        }

        /// <summary>
        /// Gets or sets a value
        /// indicating whether enables or disables the leading raster.
        /// </summary>
        [Browsable(false)]
        public bool LeadingRasterEnabled
        {
            get
            {
                return RCW.LeadingRasterEnabled;
            }
            set
            {
                RCW.LeadingRasterEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether enables or disables the trigger mode.
        /// </summary>
        [DependencyMaster("F3D9CFA7-7AE7-4eee-88EE-7DCACD9FCE6A")]
        [HelpID(503316575)]
        [SortOrder(1000)]
        [LocalizableDisplayName("DISPLAY_NAME_Trigger_Enabled", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_NAME_Trigger_Enabled", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool TriggerModeEnabled
        {
            get
            {
                // Maps to RCW.Enabled. The DependencyMaster identifier on this property is the
                // same string used by DependencyBindings on ShowOriginalTimeStamp.
                return RCW.Enabled;
            }
            set
            {
                RCW.Enabled = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the original time stamp must be visible.
        /// </summary>
        [DependencyBindings("F3D9CFA7-7AE7-4eee-88EE-7DCACD9FCE6A", true)]
        [LocalizableDisplayName("DISPLAY_NAME_Trigger_ShowOriginalTimeStamp", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(503316572)]
        [SortOrder(900)]
        [LocalizableDescription("DESCRIPTION_NAME_Trigger_ShowOriginalTimeStamp", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool ShowOriginalTimeStamp
        {
            get
            {
                // Its DependencyBindings attribute names the same identifier string as
                // TriggerModeEnabled's DependencyMaster, with the value true. Changing either
                // string independently unpairs them.
                return RCW.ShowOriginalTimeEnabled;
            }
            set
            {
                RCW.ShowOriginalTimeEnabled = value;
            }
        }

        /// <summary>
        /// Gets the name of the current start trigger definition.
        /// </summary>
        [SortOrder(800)]
        [LocalizableDescription("DESCRIPTION_Trigger_StartTrigger", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDisplayName("DISPLAY_NAME_Trigger_Starttrigger", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(503316573)]
        public string StartTriggerName
        {
            get
            {
                // Shown when no start trigger is set. The property StartTrigger is read twice, and
                // each read goes to RCW.StartTrigger.
                string triggerName = "Not connected";
                if (StartTrigger != null)
                {
                    triggerName = StartTrigger.Name;
                }

                return triggerName;
            }
        }

        /// <summary>
        /// Gets the name of the current stop trigger definition.
        /// </summary>
        [LocalizableDisplayName("DISPLAY_NAME_Trigger_Stoptrigger", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(503316574)]
        [LocalizableDescription("DESCRIPTION_Trigger_StopTrigger", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [SortOrder(700)]
        public string StopTriggerName
        {
            get
            {
                // Same fallback text as StartTriggerName when RCW has no stop trigger.
                string triggerName = "Not connected";
                if (StopTrigger != null)
                {
                    triggerName = StopTrigger.Name;
                }
                return triggerName;
            }
        }

        /// <summary>
        /// Gets or sets a mode which defines how to scale the X-Axis in trigger mode.
        /// </summary>
        [DependencyInvokeBinding("IsAdvancedStopTrigger",true)]
        [LocalizableDisplayName("DISPLAY_NAME_Trigger_AxisScalingMode", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_NAME_Trigger_AxisScalingMode", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [DependencyMaster("F3D9CFA7-7AE3-4eee-88EE-7DCACD9FCE6A")]
        [SortOrder(600)]
        [HelpID(503316576)]
        public TriggerModeAxisModeConstantsReDef TriggerAxisMode
        {
            get
            {
                // Conversion is by cast, so values map by their underlying number. This property's
                // DependencyMaster string is paired with AxisLengthFixedMode's DependencyBindings
                // for tamFixed.
                return (TriggerModeAxisModeConstantsReDef)RCW.AxisMode;
            }
            set
            {
                RCW.AxisMode = (TriggerModeAxisModeConstantsReDef)value;
            }
        }

        /// <summary>
        /// Gets or sets the x axis length in trigger mode in seconds, used in Fixed mode of XAxis.
        /// </summary>
        [HelpID(503316577)]
        [DependencyBindings("F3D9CFA7-7AE3-4eee-88EE-7DCACD9FCE6A",TriggerModeAxisModeConstantsReDef.tamFixed)]
        [SortOrder(500)]
        [LocalizableDisplayName("DISPLAY_NAME_Trigger_AxisFixedModeLength", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_NAME_Trigger_AxisFixedModeLength", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [DependencyInvokeBinding("IsAdvancedStopTrigger", true)]
        public double AxisLengthFixedMode
        {
            get
            {
                // Read and written straight through to RCW.FixedLength. The binding to tamFixed
                // ties its display to TriggerAxisMode.
                return RCW.FixedLength;
            }
            set
            {
                RCW.FixedLength = value;
            }
        }


        #endregion
        #region ViPlotterTrigger properties additions implementation

        /// <summary>
        /// Gets or sets the default axis length.
        /// </summary>
        [Browsable(false)]
        public double AxisDefaultLength
        {
            get
            {
                return RCW.DefaultLength;
            }
            set
            {
                RCW.DefaultLength = value;
            }
        }
        /// <summary>
        /// True only when a stop trigger exists and is not an IDurationTrigger. For example, no
        /// stop trigger gives false, a duration trigger gives false, and any other ITrigger gives
        /// true. TriggerAxisMode and AxisLengthFixedMode name this property by the string
        /// "IsAdvancedStopTrigger", so renaming it breaks them without a compile error.
        /// </summary>
        [Browsable(false)]
        public bool IsAdvancedStopTrigger
        {
            get
            {

                bool val = true;
                if (RCW.StopTrigger == null)
                {
                    val = false;
                }
                else
                {
                    // The as-cast yields null for any other trigger kind, which leaves val true.
                    IDurationTrigger durTrigger = RCW.StopTrigger as IDurationTrigger;
                    if (durTrigger != null)
                    {
                        val = false;
                    }
                }
                return val;
            }
        }

        #endregion
        #region IDisposable
        [Browsable(false)]
        public bool IsValid
        {
            get
            {
                // Holds no state of its own; validity follows the owning adapter, so m_Owner must
                // be non-null.
                return m_Owner.IsValid;
            }
        }
        /// <summary>
        /// Releases all resources.
        /// </summary>
        public void Dispose()
        {
            // Marshal.ReleaseComObject returns the remaining reference count, and the loop
            // releases until it reaches zero. For example, a count of 3 goes to 2, then 1, then 0.
            // A non-COM object gives 0 and nothing is released. Afterwards, any property that
            // touches RCW fails.
            int refCount = Marshal.IsComObject(RCW) ? Marshal.ReleaseComObject(RCW) : 0;
            while (refCount > 0)
            {
                refCount = Marshal.ReleaseComObject(RCW);
            }
        }
        #endregion

        /// <summary>
        /// No validity check or invoker here. It simply forwards to ShowOriginalTimeStamp; callers
        /// on the COM path have already checked.
        /// </summary>
        bool  torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal.OriginalTimeVisible
        {
            get
            {
                return ShowOriginalTimeStamp;
            }
            set
            {
                ShowOriginalTimeStamp = value;
            }
        }
        object  torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal.StartTrigger
        {
            get
            {
                // A missing trigger maps to null rather than to an automation object.
                if (this.StartTrigger == null)
                {
                    return null;
                }
                // Any non-null start trigger must implement IAutomationObjectProvider, or this
                // cast throws InvalidCastException.
                return ((Common.Automation.Implementation.IAutomationObjectProvider)this.StartTrigger).AutomationObject;
            }
            set
            {
                // value must be a non-null IInternalObjectProvider whose InternalObject is an
                // ITrigger. Otherwise a cast or null-dereference exception escapes to the caller
                // and RCW is left unchanged.
                Common.Automation.Implementation.IInternalObjectProvider provider = (Common.Automation.Implementation.IInternalObjectProvider)value;
                ITrigger newval = (ITrigger)provider.InternalObject;
                StartTrigger = newval;
            }
        }



        object  torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal.StopTrigger
        {
            get
            {
                if (this.StopTrigger == null)
                {
                    return null;
                }
                // Same requirement as the start trigger: the stored ITrigger must implement
                // IAutomationObjectProvider.
                return ((Common.Automation.Implementation.IAutomationObjectProvider)this.StopTrigger).AutomationObject;
            }
            set
            {
                // Same unwrapping as StartTrigger: value must provide an ITrigger through
                // IInternalObjectProvider.
                Common.Automation.Implementation.IInternalObjectProvider provider = (Common.Automation.Implementation.IInternalObjectProvider)value;
                ITrigger newval = (ITrigger)provider.InternalObject;
                StopTrigger = newval;
            }
        }

        /// <summary>
        /// Completes the chain from IViPlotterTrigger.TriggeredModeEnabled through
        /// TriggerModeEnabled to RCW.Enabled.
        /// </summary>
        bool torneTec.Visualization.Automation.Internal.IPlotterTriggerInternal.TriggeredModeEnabled
        {
            get
            {
                return TriggerModeEnabled;
            }
            set
            {
                TriggerModeEnabled = value;
            }
        }
    }
}
