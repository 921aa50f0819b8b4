/*
 * Wraps a plotter library XY signal, held in RCW, for an owning XAxis and exposes it as public
 * properties, as internal automation interfaces and as the COM-visible IViXYSignal. Most values
 * come from RCW.VariableManager, which is cast to different manager types depending on the member,
 * and most lookups fall back to null or a default when a cast fails. COM calls enter the explicit
 * IViXYSignal members and may re-dispatch through m_STAInvoker. They are then checked against the
 * owner's IsValid inside an AutomationFlag scope and forwarded to IXYSignalInternal or
 * ISupportsMainVariableInternal. Assigning the main variable goes either through the instrument's
 * PlotterConnectionObject or straight to the variable manager. Assigning it through the automation
 * path also switches the owning instrument into XY mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using torneTec.PlotterLib4;
using torneTec.Visualization.Automation.Internal;
using torneTec.Visualization.Layouter;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.Visualization.Instruments;
using torneTec.Common.VariableAccessLib;
using torneTec.Common.MeasurementConfiguration;
using System.Runtime.InteropServices;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Common.Automation.Enums;


namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// Class defines an XY signal which is shown in a graphical representation.
    /// </summary>
    [ComDefaultInterface(typeof(torneTec.Visualization.Automation.IViXYSignal))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class XYSignal : torneTec.Visualization.Automation.Internal.IXYSignalInternal, torneTec.Visualization.Automation.Internal.ISupportsMainVariableInternal, torneTec.Visualization.Automation.IViXYSignal
    {
        /// <summary>
        /// The axis whose Owner is treated as the instrument. The public MainVariable setter casts
        /// it to ConnectableInstrument, and the internal setter sets XYModeEnabled on it.
        /// </summary>
        private XAxis m_Owner;
        /// <summary>
        /// Every property reads RCW afresh; nothing from it is cached here.
        /// </summary>
        private torneTec.PlotterLib4.XYSignal RCW;

        /// <summary>
        /// Neither argument is checked. IsValid and the automation setters dereference owner, and
        /// most members dereference RCW.
        /// </summary>
        public XYSignal(torneTec.PlotterLib4.XYSignal RCW, XAxis owner)
        {
            this.RCW = RCW;
            m_Owner = owner;
        }

        #region XYSignal properties implementation

        /// <summary>
        /// Gets the name of the XY signal.
        /// </summary>
        [Browsable(false)]
        public string Name
        {
            get
            {
                return RCW.Name;
            }
        }

        /// <summary>
        /// Gets the description of the XY signal.
        /// </summary>
        [Browsable(false)]
        public string Description
        {
            get
            {
                return RCW.Description;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the signal is currently selected.
        /// </summary>
        [Browsable(false)]
        public bool Selected
        {
            get
            {
                return RCW.Selected;
            }
            set
            {
                RCW.Selected = value;
            }
        }

        /// <summary>
        /// Gets the variable manager of the signal.
        /// </summary>
        [Browsable(false)]
        public VariableManagerBase MainVariableManager
        {
            get
            {
                // Yields null when the manager is absent or is not a VariableManagerBase.
                return RCW.VariableManager as VariableManagerBase;
            }
        }

        /// <summary>
        /// Gets or sets the main variable of the signal.
        /// </summary>
        [Browsable(false)]
        public torneTec.Common.VariableAccessLib.IVaVariableInfo MainVariable
        {
            get
            {
                // Null unless the manager is a VariableManagerBase that has a main variable. In
                // that case the info comes from that variable's GetVariableInfo.
                torneTec.Common.VariableAccessLib.IVaVariableInfo variableInfo = null;
                VariableManagerBase variableManagerInternal = RCW.VariableManager as VariableManagerBase;
                if (variableManagerInternal != null)
                {
                    if (variableManagerInternal.MainVariable != null)
                    {
                        variableInfo = variableManagerInternal.MainVariable.GetVariableInfo();
                    }
                }
                return variableInfo;
            }
            set
            {
                VariableManagerBase variableManagerInternal = RCW.VariableManager as VariableManagerBase;
                // Both a VariableManagerBase and an owner are required; otherwise the assignment
                // is ignored without error.
                if (variableManagerInternal != null && m_Owner != null)
                {
                    // This is a direct cast, so an owner instrument that is not a
                    // ConnectableInstrument throws here. A connection object that is not a
                    // PlotterConnectionObject makes the setter do nothing.
                    PlotterConnectionObject plotterConnection = ((ConnectableInstrument)m_Owner.Owner).ConnectionObjectInternal as PlotterConnectionObject;
                    if (plotterConnection != null)
                    {
                        // The value is passed as given, including null, and connecting it is left
                        // to the connection object.
                        plotterConnection.ConnectSignal(value, variableManagerInternal);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the conversion mode of the variable.
        /// </summary>
        [Browsable(false)]
        public ValueConversionMode ConversionMode
        {
            get
            {
                // cmOn is reported whenever there is no manager or no main variable.
                ValueConversionMode valueConversionMode = ValueConversionMode.cmOn;
                IVariableManager variableManager = RCW.VariableManager;
                if (variableManager != null)
                {
                    IVariableAdapter mainVar = variableManager.MainVariable;
                    if (mainVar != null)
                    {
                        valueConversionMode = mainVar.ValueConversionMode;
                    }
                }
                return valueConversionMode;
            }
            set
            {
                // Writes go to the manager rather than to its main variable. When
                // RCW.VariableManager is not a VariableManager, the value is dropped without
                // error.
                VariableManager variableManager = RCW.VariableManager as VariableManager;
                if (variableManager != null)
                {
                    variableManager.ValueConversionMode = value;
                }
            }

        }

        /// <summary>
        /// Gets a value indicating whether the object is valid.
        /// </summary>
        [Browsable(false)]
        public bool IsValid
        {
            get
            {
                // Validity follows the owning axis, so m_Owner must be non-null.
                return m_Owner.IsValid;
            }
        }
        #endregion

        #region XYSignal methods implementation
        /// <summary>
        /// Releases all resources.
        /// </summary>
        public virtual void Dispose()
        {
            // Releases RCW until its reference count reaches zero, as in TriggerSettings.Dispose.
            // Any later use of RCW fails.
            int refCount = Marshal.IsComObject(RCW) ? Marshal.ReleaseComObject(RCW) : 0;
            while (refCount > 0)
            {
                refCount = Marshal.ReleaseComObject(RCW);
            }
        }

        /// <summary>
        /// Removes the XY signal.
        /// </summary>
        [Browsable(false)]
        public void Remove()
        {
            RCW.Remove();
        }

        SourceConvertedModeConstants torneTec.Visualization.Automation.Internal.IXYSignalInternal.ConversionMode
        {
            get
            {
                // Both directions cast between ValueConversionMode and
                // SourceConvertedModeConstants by underlying number. The two enums must keep
                // matching numeric values for the modes to round-trip.
                return (SourceConvertedModeConstants)ConversionMode;
            }
            set
            {
                ConversionMode = (ValueConversionMode)value;
            }
        }

        string torneTec.Visualization.Automation.Internal.IXYSignalInternal.Description
        {
            get
            {
                return Description;
            }
        }

        string torneTec.Visualization.Automation.Internal.IXYSignalInternal.Name
        {
            get
            {
                return Name;
            }
        }

        object torneTec.Visualization.Automation.Internal.ISupportsMainVariableInternal.MainVariable
        {
            get
            {
                // Forwards to the manager when it implements ISupportsMainVariableInternal;
                // otherwise the result is null.
                object mainVariable = null;
                IVariableManager variableManager = RCW.VariableManager;
                if (variableManager != null)
                {
                    ISupportsMainVariableInternal mainVariableSupport = variableManager as ISupportsMainVariableInternal;
                    if (mainVariableSupport != null)
                    {
                        mainVariable = mainVariableSupport.MainVariable;
                    }
                }
                return mainVariable;
            }
            set
            {
                // XY mode is switched on before any manager check, so it stays on even when no
                // assignment follows. m_Owner and its Owner must be non-null here, unlike in the
                // public MainVariable setter.
                m_Owner.Owner.XYModeEnabled = true;
                IVariableManager variableManager = RCW.VariableManager;
                if (variableManager != null)
                {
                    ISupportsMainVariableInternal mainVariableSupport = variableManager as ISupportsMainVariableInternal;
                    if (mainVariableSupport != null)
                    {
                        mainVariableSupport.MainVariable = value;
                    }
                }
            }
        }

        torneTec.Visualization.Automation.Internal.ICustomValueConversionInternal torneTec.Visualization.Automation.Internal.ISupportsMainVariableInternal.CustomValueConversion
        {
            get 
            {
                // Null when there is no manager or the manager does not support
                // ISupportsMainVariableInternal.
                IVariableManager variableManager = RCW.VariableManager;
                if (variableManager != null)
                {
                    ISupportsMainVariableInternal mainVariableSupport = variableManager as ISupportsMainVariableInternal;
                    if (mainVariableSupport != null)
                    {
                        return mainVariableSupport.CustomValueConversion;
                    }
                }
                return null;
            }
        }

        void torneTec.Visualization.Automation.Internal.IXYSignalInternal.Remove()
        {
            Remove();
        }

        [Browsable(false)]
        public object VariableManagerPropertyAccess
        {
            get
            {
                // Requires RCW.VariableManager to be a VariableManagerBase. Otherwise
                // MainVariableManager is null and this getter throws NullReferenceException.
                return MainVariableManager.VariableManagerPropertyAccess;
            }
        }

        #endregion

        /// <summary>
        /// When InvokeRequired is true, the accessor wraps a call to this same explicit member and
        /// passes it to m_STAInvoker.Call, where these steps run again. Otherwise it checks IsValid
        /// inside an AutomationFlag scope and forwards to the internal interface, or throws
        /// COMException for an invalid owner.
        /// </summary>
        string torneTec.Visualization.Automation.IViXYSignal.Name
        {
            get 
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<string> wrapper = () => ((torneTec.Visualization.Automation.IViXYSignal)this).Name;
                    return m_STAInvoker.Call(wrapper);
                }

                using (new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((torneTec.Visualization.Automation.Internal.IXYSignalInternal)this).Name;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        string torneTec.Visualization.Automation.IViXYSignal.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<string> wrapper = () => ((torneTec.Visualization.Automation.IViXYSignal)this).Description;
                    return m_STAInvoker.Call(wrapper);
                }

                using (new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((torneTec.Visualization.Automation.Internal.IXYSignalInternal)this).Description;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        Common.Automation.Enums.SourceConvertedModeConstants torneTec.Visualization.Automation.IViXYSignal.ConversionMode
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The wrapper type argument matches the COM-facing enum, which is what the
                    // internal ConversionMode returns.
                    Common.Automation.STAInvoker.STACallWrapper<Common.Automation.Enums.SourceConvertedModeConstants> wrapper =
                        () => ((torneTec.Visualization.Automation.IViXYSignal)this).ConversionMode;
                    return m_STAInvoker.Call(wrapper);
                }

                using (new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Reaches the public ConversionMode through the numeric enum cast in
                        // IXYSignalInternal.ConversionMode.
                        return ((torneTec.Visualization.Automation.Internal.IXYSignalInternal)this).ConversionMode;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<Common.Automation.Enums.SourceConvertedModeConstants> wrapper =
                        newValue => ((torneTec.Visualization.Automation.IViXYSignal)this).ConversionMode = newValue;
                    // The value travels as the wrapper's parameter into the re-entered setter.
                    m_STAInvoker.Call(wrapper, value);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((torneTec.Visualization.Automation.Internal.IXYSignalInternal)this).ConversionMode = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }

                }
            }
        }

        object torneTec.Visualization.Automation.IViXYSignal.MainVariable
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<object> wrapper =
                        () => ((torneTec.Visualization.Automation.IViXYSignal)this).MainVariable;
                    return m_STAInvoker.Call(wrapper);
                }

                using (new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Returns whatever the variable manager supplies as an automation object,
                        // or null.
                        return ((torneTec.Visualization.Automation.Internal.ISupportsMainVariableInternal)this).MainVariable;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<object> wrapper =
                        newValue => ((torneTec.Visualization.Automation.IViXYSignal)this).MainVariable = newValue;
                    // Setting through COM also turns on XY mode, via the internal setter.
                    m_STAInvoker.Call(wrapper, value);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((torneTec.Visualization.Automation.Internal.ISupportsMainVariableInternal)this).MainVariable = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }

                }
            }
        }



        torneTec.Visualization.Automation.IViCustomValueConversion torneTec.Visualization.Automation.IViXYSignal.CustomValueConversion
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<torneTec.Visualization.Automation.IViCustomValueConversion> wrapper =
                        () => ((torneTec.Visualization.Automation.IViXYSignal)this).CustomValueConversion;
                    return m_STAInvoker.Call(wrapper);
                }

                using (new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Null passes through this cast unchanged. Any non-null result must also
                        // implement IViCustomValueConversion, or an InvalidCastException is raised
                        // inside the flag scope.
                        return (torneTec.Visualization.Automation.IViCustomValueConversion)((torneTec.Visualization.Automation.Internal.ISupportsMainVariableInternal)this).CustomValueConversion;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Uses the parameterless wrapper because Remove takes no value.
        /// </summary>
        void torneTec.Visualization.Automation.IViXYSignal.Remove()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                Common.Automation.STAInvoker.STACallWrapperVoid wrapper =
                    () => ((torneTec.Visualization.Automation.IViXYSignal)this).Remove();
                m_STAInvoker.Call(wrapper);
            }
            else
            {
                using (new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((torneTec.Visualization.Automation.Internal.IXYSignalInternal)this).Remove();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the invoker exists even though it
        /// is declared last.
        /// </summary>
        private Common.Automation.STAInvoker m_STAInvoker = new Common.Automation.STAInvoker();

    }
}
