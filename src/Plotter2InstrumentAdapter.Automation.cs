/*
 * Wraps a COM plotter control, held in the RCW field, as an instrument and exposes it three ways:
 * through IViPlotterInstrument for automation clients, through the PlotterLib4 interfaces that
 * pass straight to the control, and through public wrapper properties for the property grid and
 * navigator. Automation accessors first hand the call to m_STAInvoker when it reports
 * InvokeRequired. Otherwise they do the work under an AutomationFlag, and most of them throw
 * COMException once IsValid is false. Change notifications from the control arrive in
 * COMInstrumentPropertyChanged as dotted paths. They are parsed into axis, signal and
 * binary-signal indices and routed to the cached wrappers, to the CLR events, and then to either
 * the open signals dialog or the base class. Wrappers for the axes and binary signals are built in
 * OnStartCreating and initialised in OnEndCreating, the others are built lazily and cached, and
 * Dispose disposes the cached ones, marks the adapter invalid and releases the COM object.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using torneTec.Common.Automation;
using torneTec.Common.Interop.Win32Native;
using torneTec.Common.Types.Automation.Events;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Automation.Internal;
using torneTec.Visualization.Instruments.Adapter.TypeConverter;
using torneTec.Visualization.Layouter;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.PropertyGrid;
using torneTec.Visualization.Searching;
using torneTec.PlotterLib4;
using Enums = torneTec.Common.Automation.Enums;
using torneTec.Visualization.Instruments.Adapter.Navigator;

namespace torneTec.Visualization.Instruments.Adapter {
    /// <summary>
    /// A plotter foreign instrument integrates the torneTec PlotterControl version 1.2 into the VEE.
    /// </summary>
    [Serializable]
    [HelpID(503316571)]
    [Guid("72003325-3DD5-4c30-8E29-F54636EAFA89")]
    [ComSourceInterfaces(typeof(torneTec.Visualization.Automation.COMEvents.IViPlotterInstrumentEvents))]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IViPlotterInstrument))]
    [ClassInterface(ClassInterfaceType.None)]
    [InstrumentAttributes(typeof(Plotter2InstrumentAdapter), CanRead = true, CanWrite = false,
    DefaultWidth = 450, DefaultHeight = 350, DefaultPositionX = 400, DefaultPositionY = 0,
    DisplayNameResourceKey = "INSTRUMENT_DISPLAYNAME_Plotter2InstrumentAdapter", DescriptionResourceKey = "INSTRUMENT_DESCRIPTION_Plotter2InstrumentAdapter",
    Hidden = false, Icon = typeof(PlotterIcon),
    MaxConnections = -1, Name = "Plotter2InstrumentAdapter", NeedsOwnLayout = false, RequiredArrayInstrument = null,
    SupportsBitVariables = true, SupportsIncrements = false, UniqName = "Plotter")]
    [SupportedDisplayFormats(SupportsDisplayFormats = false, SupportsBin = false, SupportsDec = true, SupportsHex = false)]
    [SupportedDataType(DSTEnumSupportedDataType.INTEGER, DSTEnumSupportedDataType.REAL)]
    [VariableCharacteristic(VaVariableCharacteristicsConstants.Timer,
    VaVariableCharacteristicsConstants.Event, VaVariableCharacteristicsConstants.Pointer)]
    [RequiredUDOsAttribute(new String[]{"7BD7928E-A040-4DDC-8F61-35503A8EF8D5"})]
    [SupportedSearchCriteria(typeof(SearchCriterionFullText), typeof(SearchCriterionInstrumentName), typeof(SearchCriterionVariableName),
    typeof(SearchCriterionUnconnected), typeof(SearchCriterionInvalidConnection))]
    [InstrumentSupportsConverted(SupportsConverted=true, SupportsConvertedForVerbalConversion=false)]
    [TypeConverter(typeof(Plotter2InstrumentAdapterExpandableObjectConverter))]    
    [CLRAutomationEventInterface(typeof(IViPlotterInstrumentEvents))]
    public class Plotter2InstrumentAdapter : InstrumentCOMAdapterPlotter, IViPlotterInstrument, ISerializable,
        PlotterLib4.DSIPlotter2, DSIInstrumentContext, PlotterLib4.IDSPlotterTimeCursor2, PlotterLib4.IDSPlotterDataCursor2,
        PlotterLib4.IDSPlotterMeasurementEvents, IDisposable, IPlotterBaseInternal, IViPlotterInstrumentEvents
    {
        // Cached wrappers around the control's sub-objects. objYAxes, objXAxis and
        // objBinarySignals are assigned in OnStartCreating; each of the others is created on the
        // first read of its property that finds the control's object non-null, and is reused after
        // that. Dispose disposes every one of them that is not null.
        private YAxes objYAxes;
        private TriggerSettings objTriggerSettings;
        private ExtentManager objExtentManager;
        private XAxis objXAxis;
        private InnerBorder objInnerBorder;
        private Grid objGrid;
        private BinarySignals objBinarySignals;
        private Cursor objCursor;
        private PlotterSettings objSettings;
        private PlotterHeader objHeader;
        private PlotterInternals objInternals;
        private Zoom objZoom;
        private Background objBackground;

        #region IViPlotterInstrument Members

        // One invoker per adapter. Every IViPlotterInstrument member below asks it InvokeRequired
        // first and, if so, passes the call through Call instead of doing the work on the current
        // thread.
        private STAInvoker m_STAInvoker = new STAInvoker();

        // Automation members follow one pattern. When m_STAInvoker reports InvokeRequired, the
        // accessor builds a delegate to itself and has the invoker run it. Otherwise it does the
        // work inside an AutomationFlag scope and, for most members, throws COMException when
        // IsValid is false, for example after Dispose.
        IViBinarySignals IViPlotterInstrument.BinarySignals
        {
            get
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    // Delegate.CreateDelegate binds by the explicit-interface method name given
                    // here as a string. Renaming the interface, its namespace or the accessor
                    // without updating this string makes CreateDelegate throw ArgumentException at
                    // run time instead of failing at compile time.
                    STAInvoker.STACallWrapper<IViBinarySignals> wrapper = (STAInvoker.STACallWrapper<IViBinarySignals>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IViBinarySignals>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_BinarySignals");
                    // The invoker runs this same accessor through the delegate, and its result is
                    // returned unchanged.
                    return m_STAInvoker.Call(wrapper);
                }
                // The AutomationFlag is disposed on leaving the block, including when the
                // COMException below is thrown.
                using( new AutomationFlag( true ) )
                {
                    // The read goes through IPlotterBaseInternal, which returns the wrapper cached
                    // in objBinarySignals.
                    if( this.IsValid )
                        return ((IPlotterBaseInternal)this).BinarySignals;
                    throw new COMException( "Object is invalid.");
                }
            }
        }

        // Reads and writes end in RCW.BufferDataEnabled, through IPlotterBaseInternal and the
        // public BufferDataEnabled property.
        bool IViPlotterInstrument.BufferDataEnabled
        {
            get
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<bool> wrapper = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_BufferDataEnabled");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IPlotterBaseInternal)this).BufferDataEnabled;
                    throw new COMException( "Object is invalid.");
                }
            }
            set
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    // Setters use the void wrapper type and pass the new value as its argument.
                    // The name string must point at the set_ accessor; with the get_ name,
                    // CreateDelegate would not match the signature.
                    STAInvoker.STACallWrapperVoid<bool> wrapper = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.set_BufferDataEnabled");
                    m_STAInvoker.Call(wrapper, value);
                    // Returning here keeps the value from also being written on the calling thread
                    // after the invoker has written it.
                    return;
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        ((IPlotterBaseInternal)this).BufferDataEnabled = value;
                    else
                        throw new COMException( "Object is invalid.");
                }
            }
        }

        // Yields the lazily created Cursor wrapper, or null while the control has no cursor
        // object.
        IViCursor IViPlotterInstrument.Cursor
        {
            get
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<IViCursor> wrapper = (STAInvoker.STACallWrapper<IViCursor>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IViCursor>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_Cursor");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IPlotterBaseInternal)this).Cursor;
                    throw new COMException( "Object is invalid.");
                }
            }
        }

        // Yields the lazily created Grid wrapper, or null while the control has no grid object.
        IViGrid IViPlotterInstrument.Grid
        {
            get
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<IViGrid> wrapper = (STAInvoker.STACallWrapper<IViGrid>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IViGrid>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_Grid");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IPlotterBaseInternal)this).Grid;
                    throw new COMException( "Object is invalid.");
                }
            }
        }

        // This is the same object the public PlotterHeader property returns, because both fill
        // objHeader.
        IViPlotterHeader IViPlotterInstrument.Header
        {
            get
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<IViPlotterHeader> wrapper = (STAInvoker.STACallWrapper<IViPlotterHeader>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IViPlotterHeader>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_Header");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IPlotterBaseInternal)this).Header;
                    throw new COMException( "Object is invalid.");
                }
            }
        }

        // Yields the cached PlotterSettings wrapper, or null while RCW.Settings is null.
        IViPlotterSettings IViPlotterInstrument.Settings
        {
            get
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<IViPlotterSettings> wrapper = (STAInvoker.STACallWrapper<IViPlotterSettings>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IViPlotterSettings>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_Settings");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IPlotterBaseInternal)this).Settings;
                    throw new COMException( "Object is invalid.");
                }
            }
        }

        IViXAxis IViPlotterInstrument.XAxis
        {
            get
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<IViXAxis> wrapper = (STAInvoker.STACallWrapper<IViXAxis>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IViXAxis>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_XAxis");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IPlotterBaseInternal)this).XAxis;
                    throw new COMException( "Object is invalid.");
                }
            }
        }

        // Read-only here even though the public XYModeEnabled property has a setter, because
        // IPlotterBaseInternal only declares a getter.
        bool IViPlotterInstrument.XYModeEnabled
        {
            get
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<bool> wrapper = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_XYModeEnabled");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IPlotterBaseInternal)this).XYModeEnabled;
                    throw new COMException( "Object is invalid.");
                }
            }
        }

        IViYAxes IViPlotterInstrument.YAxes
        {
            get
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<IViYAxes> wrapper = (STAInvoker.STACallWrapper<IViYAxes>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IViYAxes>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_YAxes");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IPlotterBaseInternal)this).YAxes;
                    throw new COMException( "Object is invalid.");
                }
            }
        }
        // Trigger maps to the TriggerSettings property, so it yields null while the control has no
        // trigger settings.
        IViPlotterTrigger IViPlotterInstrument.Trigger
        {
            get
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<IViPlotterTrigger> wrapper = (STAInvoker.STACallWrapper<IViPlotterTrigger>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IViPlotterTrigger>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_Trigger");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IPlotterBaseInternal)this).Trigger;
                    throw new COMException( "Object is invalid.");
                }
            }
        }

        // Name and the members after it go through IInstrumentCoreInternal instead of
        // IPlotterBaseInternal.
        string IViPlotterInstrument.Name 
        {
            get 
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<string> wrapper = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_Name");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IInstrumentCoreInternal)this).Name;
                    throw new COMException( "Object is invalid.");
                }
            }
            set 
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapperVoid<string> wrapper = (STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<string>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.set_Name");
                    m_STAInvoker.Call(wrapper, value);
                    return;
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        ((IInstrumentCoreInternal)this).Name = value;
                    else
                        throw new COMException( "Object is invalid.");
                }
            }
        }

        string IViPlotterInstrument.TypeName 
        {
            get 
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<string> wrapper = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_TypeName");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IInstrumentCoreInternal)this).TypeName;
                    throw new COMException( "Object is invalid.");
                }
            }
        }

        // Position has no IsValid check, so it forwards to IInstrumentCoreInternal.Position even
        // after Dispose has cleared m_IsValid.
        IRectangle IViPlotterInstrument.Position 
        {
            get 
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<IRectangle> wrapper = (STAInvoker.STACallWrapper<IRectangle>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IRectangle>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_Position");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    return ((IInstrumentCoreInternal)this).Position;
                }
            }
        }

        int IViPlotterInstrument.UniqueID 
        {
            get 
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<int> wrapper = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_UniqueID");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IInstrumentCoreInternal)this).UniqueID;
                    throw new COMException( "Object is invalid.");
                }
            }
        }

        object IViPlotterInstrument.Parent 
        {
            get 
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<object> wrapper = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_Parent");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IInstrumentCoreInternal)this).Parent;
                    throw new COMException( "Object is invalid.");
                }
            }
        }

        Enums.SelectionBorderStyle IViPlotterInstrument.SelectionBorderStyle 
        {
            get 
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<Enums.SelectionBorderStyle> wrapper = (STAInvoker.STACallWrapper<Enums.SelectionBorderStyle>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<Enums.SelectionBorderStyle>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_SelectionBorderStyle");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IInstrumentCoreInternal)this).SelectionBorderStyle;
                    throw new COMException( "Object is invalid.");
                }
            }
            set 
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapperVoid<Enums.SelectionBorderStyle> wrapper = (STAInvoker.STACallWrapperVoid<Enums.SelectionBorderStyle>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<Enums.SelectionBorderStyle>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.set_SelectionBorderStyle");
                    m_STAInvoker.Call(wrapper, value);
                    return;
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        ((IInstrumentCoreInternal)this).SelectionBorderStyle = value;
                    else
                        throw new COMException( "Object is invalid.");
                }
            }
        }

        // Read-only. Selection is changed through Select, SelectMulti and Deselect.
        bool IViPlotterInstrument.Selected 
        {
            get 
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<bool> wrapper = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_Selected");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IInstrumentCoreInternal)this).Selected;
                    throw new COMException( "Object is invalid.");
                }
            }
        }

        bool IViPlotterInstrument.IsMainItem 
        {
            get 
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<bool> wrapper = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_IsMainItem");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        return ((IInstrumentCoreInternal)this).IsMainItem;
                    throw new COMException( "Object is invalid.");
                }
            }
            set 
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapperVoid<bool> wrapper = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.set_IsMainItem");
                    m_STAInvoker.Call(wrapper, value);
                    return;
                }
                using( new AutomationFlag( true ) )
                {
                    if( this.IsValid )
                        ((IInstrumentCoreInternal)this).IsMainItem = value;
                    else
                        throw new COMException( "Object is invalid.");
                }
            }
        }

        // Neither the getter nor the setter of Active checks IsValid.
        bool IViPlotterInstrument.Active 
        {
            get 
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<bool> wrapper = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.get_Active");
                    return m_STAInvoker.Call(wrapper);
                }
                using( new AutomationFlag( true ) )
                {
                    return ((IInstrumentCoreInternal)this).Active;
                }
            }
            set
            {
                if( this.m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapperVoid<bool> wrapper = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.Visualization.Automation.IViPlotterInstrument.set_Active");
                    m_STAInvoker.Call(wrapper, value);
                    return;
                }
                using( new AutomationFlag( true ) )
                {
                    ((IInstrumentCoreInternal)this).Active = value;
                }
            }
        }

        // Ends in RCW.Print through IPlotterBaseInternal.
        void IViPlotterInstrument.Print() 
        {
            if( this.m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapperVoid wrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.Visualization.Automation.IViPlotterInstrument.Print");
                m_STAInvoker.Call(wrapper);
                return;
            }
            using( new AutomationFlag( true ) )
            {
                if( this.IsValid )
                    ((IPlotterBaseInternal)this).Print();
                else
                    throw new COMException( "Object is invalid.");
            }
        }

        // Delete skips the IsValid check, so it still forwards after Dispose.
        void IViPlotterInstrument.Delete() 
        {
            if( this.m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapperVoid wrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.Visualization.Automation.IViPlotterInstrument.Delete");
                m_STAInvoker.Call(wrapper);
                return;
            }
            using( new AutomationFlag( true ) )
            {
                ((IInstrumentCoreInternal)this).Delete();
            }
        }

        void IViPlotterInstrument.Deselect() 
        {
            if( this.m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapperVoid wrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.Visualization.Automation.IViPlotterInstrument.Deselect");
                m_STAInvoker.Call(wrapper);
                return;
            }
            using( new AutomationFlag( true ) )
            {
                if( this.IsValid )
                    ((IInstrumentCoreInternal)this).Deselect();
                else
                    throw new COMException( "Object is invalid.");
            }
        }

        void IViPlotterInstrument.Select() 
        {
            if( this.m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapperVoid wrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.Visualization.Automation.IViPlotterInstrument.Select");
                m_STAInvoker.Call(wrapper);
                return;
            }
            using( new AutomationFlag( true ) )
            {
                if( this.IsValid )
                    ((IInstrumentCoreInternal)this).Select();
                else
                    throw new COMException( "Object is invalid.");
            }
        }

        void IViPlotterInstrument.SelectMulti() 
        {
            if( this.m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapperVoid wrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.Visualization.Automation.IViPlotterInstrument.SelectMulti");
                m_STAInvoker.Call(wrapper);
                return;
            }
            using( new AutomationFlag( true ) )
            {
                if( this.IsValid )
                    ((IInstrumentCoreInternal)this).SelectMulti();
                else
                    throw new COMException( "Object is invalid.");
            }
        }

        // MoveDown, MoveUp, MoveToTop and MoveToBottom change the z-order through IZOrderInternal,
        // and each is guarded by IsValid.
        void IViPlotterInstrument.MoveDown() 
        {
            if( this.m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapperVoid wrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.Visualization.Automation.IViPlotterInstrument.MoveDown");
                m_STAInvoker.Call(wrapper);
                return;
            }
            using( new AutomationFlag( true ) )
            {
                if( this.IsValid )
                    ((IZOrderInternal)this).MoveDown();
                else
                    throw new COMException( "Object is invalid.");
            }
        }

        void IViPlotterInstrument.MoveUp() 
        {
            if( this.m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapperVoid wrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.Visualization.Automation.IViPlotterInstrument.MoveUp");
                m_STAInvoker.Call(wrapper);
                return;
            }
            using( new AutomationFlag( true ) )
            {
                if( this.IsValid )
                    ((IZOrderInternal)this).MoveUp();
                else
                    throw new COMException( "Object is invalid.");
            }
        }

        void IViPlotterInstrument.MoveToTop() 
        {
            if( this.m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapperVoid wrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.Visualization.Automation.IViPlotterInstrument.MoveToTop");
                m_STAInvoker.Call(wrapper);
                return;
            }
            using( new AutomationFlag( true ) )
            {
                if( this.IsValid )
                    ((IZOrderInternal)this).MoveToTop();
                else
                    throw new COMException( "Object is invalid.");
            }
        }

        void IViPlotterInstrument.MoveToBottom() 
        {
            if( this.m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapperVoid wrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.Visualization.Automation.IViPlotterInstrument.MoveToBottom");
                m_STAInvoker.Call(wrapper);
                return;
            }
            using( new AutomationFlag( true ) )
            {
                if( this.IsValid )
                    ((IZOrderInternal)this).MoveToBottom();
                else
                    throw new COMException( "Object is invalid.");
            }
        }
        #endregion IViPlotterInstrument Members

        #region COM and CLR Events
        // The control's events are not re-raised by the adapter. Add and remove attach handlers
        // directly to RCW, so handlers run with the control's arguments and on whatever thread the
        // control raises them.
        public event PlotterLib4.DSIPlotter2Events_ClickEventHandler Click
        {
            add { RCW.Click += value; }
            remove { RCW.Click -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_DblClickEventHandler DblClick
        {
            add { RCW.DblClick += value; }
            remove { RCW.DblClick -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_MouseDownEventHandler MouseDown
        {
            add { RCW.MouseDown += value; }
            remove { RCW.MouseDown -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_MouseUpEventHandler MouseUp
        {
            add { RCW.MouseUp += value; }
            remove { RCW.MouseUp -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_KeyDownEventHandler KeyDown
        {
            add { RCW.KeyDown += value; }
            remove { RCW.KeyDown -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_KeyUpEventHandler KeyUp
        {
            add { RCW.KeyUp += value; }
            remove { RCW.KeyUp -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_KeyPressEventHandler KeyPress
        {
            add { RCW.KeyPress += value; }
            remove { RCW.KeyPress -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_SetFocusEventHandler SetFocus
        {
            add { RCW.SetFocus += value; }
            remove { RCW.SetFocus -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_KillFocusEventHandler KillFocus
        {
            add { RCW.KillFocus += value; }
            remove { RCW.KillFocus -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_RemoveConnectionEventHandler RemoveConnection
        {
            add { RCW.RemoveConnection += value; }
            remove { RCW.RemoveConnection -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_CursorGrabChangedEventHandler CursorGrabChanged
        {
            add { RCW.CursorGrabChanged += value; }
            remove { RCW.CursorGrabChanged -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_CursorPosChangedEventHandler CursorPosChanged
        {
            add { RCW.CursorPosChanged += value; }
            remove { RCW.CursorPosChanged -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_SignalChangedEventHandler SignalChanged
        {
            add { RCW.SignalChanged += value; }
            remove { RCW.SignalChanged -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_ZoomDefStateChangedEventHandler ZoomDefStateChanged
        {
            add { RCW.ZoomDefStateChanged += value; }
            remove { RCW.ZoomDefStateChanged -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_SignalRemovedEventHandler SignalRemoved
        {
            add { RCW.SignalRemoved += value; }
            remove { RCW.SignalRemoved -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_SignalRemovingEventHandler SignalRemoving
        {
            add { RCW.SignalRemoving += value; }
            remove { RCW.SignalRemoving -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_CursorTextChangedEventHandler CursorTextChanged
        {
            add { RCW.CursorTextChanged += value; }
            remove { RCW.CursorTextChanged -= value; }
        }

        public event PlotterLib4.DSIPlotter2Events_UpdateProxyNamesEventHandler UpdateProxyNames
        {
            add { RCW.UpdateProxyNames += value; }
            remove { RCW.UpdateProxyNames -= value; }
        }

        // Handlers added here sit on the same RCW event that InitializeAdapter subscribes
        // COMInstrumentPropertyChanged to, so both receive each change.
        public event PlotterLib4.DSIPlotter2Events_PropertyChangedEventHandler PropertyChanged
        {
            add { RCW.PropertyChanged += value; }
            remove { RCW.PropertyChanged -= value; }
        }

        // Backing delegate for AxesPropertyChangedEvent. AxesPropertyChanged invokes it, and it is
        // null while nobody is subscribed.
        private AxesPropertyChangedEventHandler AxesPropertyChangedEventInternal;
        // The custom accessors update the backing delegate without taking a lock.
        public event AxesPropertyChangedEventHandler AxesPropertyChangedEvent
        {
            add
            {
                // Compare-and-swap loop: the handler is combined into the value just read and
                // stored only if the field still holds that value. If another thread changed the
                // field in between, CompareExchange returns the newer value and the loop retries
                // with it, so a concurrent subscription is not lost.
                AxesPropertyChangedEventHandler currentHandler = this.AxesPropertyChangedEventInternal;
                AxesPropertyChangedEventHandler initialHandler;
                do
                {
                    initialHandler = currentHandler;
                    AxesPropertyChangedEventHandler modifiedHandler = (AxesPropertyChangedEventHandler)Delegate.Combine(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange<AxesPropertyChangedEventHandler>(ref this.AxesPropertyChangedEventInternal, modifiedHandler, initialHandler);
                }
                while( !ReferenceEquals( currentHandler, initialHandler ) );
            }
            remove
            {
                AxesPropertyChangedEventHandler currentHandler = this.AxesPropertyChangedEventInternal;
                AxesPropertyChangedEventHandler initialHandler;
                do
                {
                    initialHandler = currentHandler;
                    // Delegate.Remove drops the last occurrence of value from the list. Removing a
                    // handler that was never added leaves the list unchanged, and removing the
                    // only one gives null.
                    AxesPropertyChangedEventHandler modifiedHandler = (AxesPropertyChangedEventHandler)Delegate.Remove(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange<AxesPropertyChangedEventHandler>(ref this.AxesPropertyChangedEventInternal, modifiedHandler, initialHandler);
                }
                while( !ReferenceEquals( currentHandler, initialHandler ) );
            }
        }

        // Same lock-free pattern for AxisPropertyChanged; handlers receive the axis index and the
        // property name.
        private AxisPropertyChangedEventHandler AxisPropertyChangedEventInternal;
        public event AxisPropertyChangedEventHandler AxisPropertyChangedEvent
        {
            add
            {
                AxisPropertyChangedEventHandler currentHandler = this.AxisPropertyChangedEventInternal;
                AxisPropertyChangedEventHandler initialHandler;
                do
                {
                    initialHandler = currentHandler;
                    AxisPropertyChangedEventHandler modifiedHandler = (AxisPropertyChangedEventHandler)Delegate.Combine(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange<AxisPropertyChangedEventHandler>(ref this.AxisPropertyChangedEventInternal, modifiedHandler, initialHandler);
                }
                while( !ReferenceEquals( currentHandler, initialHandler ) );
            }
            remove
            {
                AxisPropertyChangedEventHandler currentHandler = this.AxisPropertyChangedEventInternal;
                AxisPropertyChangedEventHandler initialHandler;
                do
                {
                    initialHandler = currentHandler;
                    AxisPropertyChangedEventHandler modifiedHandler = (AxisPropertyChangedEventHandler)Delegate.Remove(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange<AxisPropertyChangedEventHandler>(ref this.AxisPropertyChangedEventInternal, modifiedHandler, initialHandler);
                }
                while( !ReferenceEquals( currentHandler, initialHandler ) );
            }
        }

        // Same pattern for SignalsPropertyChanged; handlers receive the axis index and the
        // property name.
        private SignalsPropertyChangedEventHandler SignalsPropertyChangedEventInternal;
        public event SignalsPropertyChangedEventHandler SignalsPropertyChangedEvent
        {
            add
            {
                SignalsPropertyChangedEventHandler currentHandler = this.SignalsPropertyChangedEventInternal;
                SignalsPropertyChangedEventHandler initialHandler;
                do
                {
                    initialHandler = currentHandler;
                    SignalsPropertyChangedEventHandler modifiedHandler = (SignalsPropertyChangedEventHandler)Delegate.Combine(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange<SignalsPropertyChangedEventHandler>(ref this.SignalsPropertyChangedEventInternal, modifiedHandler, initialHandler);
                }
                while( !ReferenceEquals( currentHandler, initialHandler ) );
            }
            remove
            {
                SignalsPropertyChangedEventHandler currentHandler = this.SignalsPropertyChangedEventInternal;
                SignalsPropertyChangedEventHandler initialHandler;
                do
                {
                    initialHandler = currentHandler;
                    SignalsPropertyChangedEventHandler modifiedHandler = (SignalsPropertyChangedEventHandler)Delegate.Remove(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange<SignalsPropertyChangedEventHandler>(ref this.SignalsPropertyChangedEventInternal, modifiedHandler, initialHandler);
                }
                while( !ReferenceEquals( currentHandler, initialHandler ) );
            }
        }

        // Same pattern for SignalPropertyChanged; handlers receive the axis index, the signal
        // index and the property name.
        private SignalPropertyChangedEventHandler SignalPropertyChangedEventInternal;
        public event SignalPropertyChangedEventHandler SignalPropertyChangedEvent
        {
            add
            {
                SignalPropertyChangedEventHandler currentHandler = this.SignalPropertyChangedEventInternal;
                SignalPropertyChangedEventHandler initialHandler;
                do
                {
                    initialHandler = currentHandler;
                    SignalPropertyChangedEventHandler modifiedHandler = (SignalPropertyChangedEventHandler)Delegate.Combine(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange<SignalPropertyChangedEventHandler>(ref this.SignalPropertyChangedEventInternal, modifiedHandler, initialHandler);
                }
                while( !ReferenceEquals( currentHandler, initialHandler ) );
            }
            remove
            {
                SignalPropertyChangedEventHandler currentHandler = this.SignalPropertyChangedEventInternal;
                SignalPropertyChangedEventHandler initialHandler;
                do
                {
                    initialHandler = currentHandler;
                    SignalPropertyChangedEventHandler modifiedHandler = (SignalPropertyChangedEventHandler)Delegate.Remove(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange<SignalPropertyChangedEventHandler>(ref this.SignalPropertyChangedEventInternal, modifiedHandler, initialHandler);
                }
                while( !ReferenceEquals( currentHandler, initialHandler ) );
            }
        }

        // Same pattern for BinarySignalsPropertyChanged; handlers receive only the property name.
        private BinarySignalsChangedEventHandler BinarySignalsChangedEventInternal;
        public event BinarySignalsChangedEventHandler BinarySignalsChangedEvent
        {
            add
            {
                BinarySignalsChangedEventHandler currentHandler = this.BinarySignalsChangedEventInternal;
                BinarySignalsChangedEventHandler initialHandler;
                do
                {
                    initialHandler = currentHandler;
                    BinarySignalsChangedEventHandler modifiedHandler = (BinarySignalsChangedEventHandler)Delegate.Combine(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange<BinarySignalsChangedEventHandler>(ref this.BinarySignalsChangedEventInternal, modifiedHandler, initialHandler);
                }
                while( !ReferenceEquals( currentHandler, initialHandler ) );
            }
            remove
            {
                BinarySignalsChangedEventHandler currentHandler = this.BinarySignalsChangedEventInternal;
                BinarySignalsChangedEventHandler initialHandler;
                do
                {
                    initialHandler = currentHandler;
                    BinarySignalsChangedEventHandler modifiedHandler = (BinarySignalsChangedEventHandler)Delegate.Remove(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange<BinarySignalsChangedEventHandler>(ref this.BinarySignalsChangedEventInternal, modifiedHandler, initialHandler);
                }
                while( !ReferenceEquals( currentHandler, initialHandler ) );
            }
        }

        // Same pattern for BinarySignalPropertyChanged; handlers receive the binary signal index
        // and the property name.
        private BinarySignalChangedEventHandler BinarySignalChangedEventInternal;
        public event BinarySignalChangedEventHandler BinarySignalChangedEvent
        {
            add
            {
                BinarySignalChangedEventHandler currentHandler = this.BinarySignalChangedEventInternal;
                BinarySignalChangedEventHandler initialHandler;
                do
                {
                    initialHandler = currentHandler;
                    BinarySignalChangedEventHandler modifiedHandler = (BinarySignalChangedEventHandler)Delegate.Combine(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange<BinarySignalChangedEventHandler>(ref this.BinarySignalChangedEventInternal, modifiedHandler, initialHandler);
                }
                while( !ReferenceEquals( currentHandler, initialHandler ) );
            }
            remove
            {
                BinarySignalChangedEventHandler currentHandler = this.BinarySignalChangedEventInternal;
                BinarySignalChangedEventHandler initialHandler;
                do
                {
                    initialHandler = currentHandler;
                    BinarySignalChangedEventHandler modifiedHandler = (BinarySignalChangedEventHandler)Delegate.Remove(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange<BinarySignalChangedEventHandler>(ref this.BinarySignalChangedEventInternal, modifiedHandler, initialHandler);
                }
                while( !ReferenceEquals( currentHandler, initialHandler ) );
            }
        }
        #endregion

        // The wrapped plotter control. It is created by this field initialiser, so both
        // constructors already have it. GetRCW returns it, and Dispose releases it.
        internal Plotter2Class RCW = new torneTec.PlotterLib4.Plotter2Class( );

        #region IDSPlotterTimeCursor2 Members
        // Plotter2Class carries both cursor interfaces. Its plain Enabled, Position and
        // MouseInteractionEnabled are used here for the time cursor, while the data cursor's
        // members of the same name are reached through the IDSPlotterDataCursor2_ prefixed methods
        // further down.
        bool PlotterLib4.IDSPlotterTimeCursor2.Enabled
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

        double PlotterLib4.IDSPlotterTimeCursor2.Position
        {
            get
            {
                return RCW.Position;
            }
            set
            {
                RCW.Position = value;
            }
        }

        bool PlotterLib4.IDSPlotterTimeCursor2.MouseInteractionEnabled
        {
            get
            {
                return RCW.MouseInteractionEnabled;
            }
            set
            {
                RCW.MouseInteractionEnabled = value;
            }
        }
        #endregion

        #region IDSPlotterDataCursor2 Members
        // Uses the prefixed accessor because RCW.Enabled is already used for the time cursor.
        bool PlotterLib4.IDSPlotterDataCursor2.Enabled
        {
            get
            {
                return RCW.IDSPlotterDataCursor2_get_Enabled( );
            }

            set
            {
                RCW.IDSPlotterDataCursor2_set_Enabled( value );
            }
        }

        double PlotterLib4.IDSPlotterDataCursor2.PositionT1
        {
            get
            {
                return RCW.PositionT1;
            }
            set
            {
                RCW.PositionT1 = value;
            }
        }

        double PlotterLib4.IDSPlotterDataCursor2.PositionT2
        {
            get
            {
                return RCW.PositionT2;
            }
            set
            {
                RCW.PositionT2 = value;
            }
        }

        // ValueT1 and ValueT2 return the signal values at the cursors, not their positions.
        double PlotterLib4.IDSPlotterDataCursor2.ValueT1
        {
            get
            {
                // RCW is cast to the interface to reach ValueT1.
                return ((PlotterLib4.IDSPlotterDataCursor2)RCW).ValueT1;
            }
        }

        double PlotterLib4.IDSPlotterDataCursor2.ValueT2
        {
            get
            {
                return ((PlotterLib4.IDSPlotterDataCursor2)RCW).ValueT2;
            }
        }

        bool PlotterLib4.IDSPlotterDataCursor2.MouseInteractionEnabled
        {
            get
            {
                return RCW.IDSPlotterDataCursor2_get_MouseInteractionEnabled( );
            }

            set
            {
                RCW.IDSPlotterDataCursor2_set_MouseInteractionEnabled( value );
            }
        }
        #endregion

        #region DSIPlotter2 Members
        // DSIPlotter2 members hand back the control's raw sub-objects, not the wrappers cached in
        // the obj fields.
        PlotterLib4.YAxes PlotterLib4.DSIPlotter2.YAxes
        {
            get
            {
                return RCW.YAxes;
            }
        }

        PlotterLib4.XAxis PlotterLib4.DSIPlotter2.XAxis
        {
            get
            {
                return RCW.XAxis;
            }
        }

        PlotterLib4.InnerBorder PlotterLib4.DSIPlotter2.InnerBorder
        {
            get
            {
                return RCW.InnerBorder;
            }
        }

        PlotterLib4.Grid PlotterLib4.DSIPlotter2.Grid
        {
            get
            {
                return RCW.Grid;
            }
        }

        // The same control flag as the public BufferDataEnabled property; both read and write RCW
        // directly.
        bool PlotterLib4.DSIPlotter2.BufferDataEnabled
        {
            get
            {
                return RCW.BufferDataEnabled;
            }
            set
            {
                RCW.BufferDataEnabled = value;
            }
        }

        // The control's own BinarySignals object. The adapter's BinarySignals property instead
        // returns the wrapper that OnStartCreating builds around this object.
        PlotterLib4.BinarySignals PlotterLib4.DSIPlotter2.BinarySignals
        {
            get
            {
                return RCW.BinarySignals;
            }
        }

        PlotterLib4.Cursor PlotterLib4.DSIPlotter2.Cursor
        {
            get
            {
                return RCW.Cursor;
            }
        }

        bool PlotterLib4.DSIPlotter2.XYModeEnabled
        {
            get
            {
                return RCW.XYModeEnabled;
            }
            set
            {
                RCW.XYModeEnabled = value;
            }
        }

        PlotterLib4.PlotterSettings PlotterLib4.DSIPlotter2.Settings
        {
            get
            {
                return RCW.Settings;
            }
        }

        PlotterLib4.PlotterHeader PlotterLib4.DSIPlotter2.Header
        {
            get
            {
                return RCW.Header;
            }
        }

        PlotterLib4.PlotterInternals PlotterLib4.DSIPlotter2.Internals
        {
            get
            {
                return RCW.Internals;
            }
        }


        PlotterLib4.Zoom PlotterLib4.DSIPlotter2.Zoom
        {
            get
            {
                return RCW.Zoom;
            }
        }

        PlotterLib4.Background PlotterLib4.DSIPlotter2.Background
        {
            get
            {
                return RCW.Background;
            }
        }

        PlotterLib4.IndicedProperty PlotterLib4.DSIPlotter2.GetDSIndicedProperty()
        {
            return RCW.GetDSIndicedProperty();
        }

        PlotterLib4.TriggerSettings PlotterLib4.DSIPlotter2.TriggerSettings
        {
            get 
            {
                return RCW.TriggerSettings;
            }
        }

        PlotterLib4.ExtentManager PlotterLib4.DSIPlotter2.ExtentManager
        {
            get
            {
                return RCW.ExtentManager;
            }
        }

        void PlotterLib4.DSIPlotter2.Print()
        {
            RCW.Print();
        }


        // Both arguments are passed to the control unchanged.
        void PlotterLib4.DSIPlotter2.DisplayHelp(int HelpId, int lCallerHandle)
        {
            RCW.DisplayHelp(HelpId, lCallerHandle);
        }
        #endregion

        #region ------------ Overriden Properties/Methods -----------

        // Valid only while the base reports valid and Dispose has not cleared m_IsValid. The
        // automation members that check validity test this before forwarding.
        [Browsable(false)]
        public override bool IsValid 
        {
            get { return base.IsValid && m_IsValid; }
        }
        
        // The navigator info made here is a PlotterNavigatorInfo. AxesPropertyChanged casts to
        // that type directly, while OnEndCreating and NavigatorChildCollectionChanged test for it.
        protected override INavigatorInfo CreateNavigatorInfo()
        {
            return new torneTec.Visualization.Instruments.Adapter.Navigator.PlotterNavigatorInfo(this);
        }

        // Gives the base class the control; ShowSignalsAxesDialog also reads it back through here.
        protected override object GetRCW()
        {
            return this.RCW;
        }

        // The base handles deletion first, then the control stops being the override interface,
        // and only then does Dispose release it. This way the released control is not left set as
        // override interface.
        protected override void OnStartDeleting()
        {
            base.OnStartDeleting();
            SetOverrideInterface(null);
            Dispose();
        }

        // Searches InstrumentAttributes on this type and its base types and returns the
        // DisplayName of the first one found. If there is none, it falls back to base.ToString.
        public override string ToString()
        {
            object[] attributes = GetType().GetCustomAttributes(typeof(InstrumentAttributes), true);
            foreach( object attribute in attributes )
            {
                InstrumentAttributes instrumentAttributes = attribute as InstrumentAttributes;
                if( instrumentAttributes != null )
                    return instrumentAttributes.DisplayName;
            }
            return base.ToString();
        }
        #endregion

        #region ----------- IDSPlotterDataCursor2_Enabled, IDSPlotterDataCursor2_MouseInteractionEnabled -----------
        // Public, non-COM, non-browsable access to the data cursor's Enabled and
        // MouseInteractionEnabled flags, without casting to IDSPlotterDataCursor2.
        [Browsable(false)]
        [ComVisible(false)]
        public bool IDSPlotterDataCursor2_Enabled
        {
            get
            {
                return RCW.IDSPlotterDataCursor2_get_Enabled( );
            }

            set
            {
                RCW.IDSPlotterDataCursor2_set_Enabled( value );
            }
        }

        [Browsable(false)]
        [ComVisible(false)]
        public  bool IDSPlotterDataCursor2_MouseInteractionEnabled
        {
            get
            {
                return RCW.IDSPlotterDataCursor2_get_MouseInteractionEnabled( );
            }

            set
            {
                RCW.IDSPlotterDataCursor2_set_MouseInteractionEnabled( value );
            }
        }
        #endregion

        // Used for new instruments; the serialization constructor runs the same InitializeAdapter.
        public Plotter2InstrumentAdapter() { InitializeAdapter(); }

        // Shared by both constructors: the control is the override interface until OnStartDeleting,
        // and its change notifications go to COMInstrumentPropertyChanged. The wrappers are built
        // later, in OnStartCreating.
        private void InitializeAdapter()
        {
            SetOverrideInterface(RCW);
            RCW.PropertyChanged += COMInstrumentPropertyChanged;
        }

        // Data of version 1 knows none of the cached wrappers; they are dropped so that each one is
        // built again from the control when it is first used.
        private void ResetDefaultClasses()
        {
            // objYAxes, objXAxis and objBinarySignals are not in this list; OnStartCreating
            // assigns them fresh.
            objTriggerSettings = null;
            objExtentManager = null;
            objInnerBorder = null;
            objGrid = null;
            objCursor = null;
            objSettings = null;
            objHeader = null;
            objInternals = null;
            objZoom = null;
            objBackground = null;
        }

        // Maps a property name of the control to the name of the wrapper property that shows it.
        private string CorrectPropertyChangedString(string propertyName)
        {
            // Example: "PointConnectionType" becomes "PointConnectionTypeView", and every other
            // name passes through unchanged. The match is exact and case-sensitive.
            if( propertyName == "PointConnectionType" )
                return "PointConnectionTypeView";
            return propertyName;
        }

        // Deserialization path: the base restores its own state from info first, then the control
        // link is set up as for a new adapter.
        protected Plotter2InstrumentAdapter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            InitializeAdapter();
            // Data without the PlotterAdapterVERSION entry counts as version 1. GetInt32 throws
            // SerializationException for it, and the catch below keeps this default.
            int version = 1;
            try
            {
                version = info.GetInt32("PlotterAdapterVERSION");
            }
            catch( SerializationException )
            {
            }
            // Only version 1 clears the caches. Data written by GetObjectData carries 2, and the
            // fields then keep whatever they hold.
            if( version == 1 )
                ResetDefaultClasses();
        }

        // Adds the version marker after the base data. The constructor above reads it back under
        // the same key, so the key must match in both places.
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("PlotterAdapterVERSION", 2, typeof(int));
        }

        // The three eagerly built wrappers are assigned before base.OnStartCreating runs, so
        // YAxes, XAxis and BinarySignals are already non-null during the base step.
        protected override void OnStartCreating()
        {
            this.objYAxes = new YAxes(RCW.YAxes, this);      
            this.objXAxis = new XAxis(RCW.XAxis, this);
            this.objBinarySignals = new BinarySignals(RCW.BinarySignals, this);
            base.OnStartCreating();
        }

        // Init on the axes and binary-signal wrappers runs only after the base has finished
        // creating. The navigator's child collection is then told it changed, and each link of the
        // chain is null-checked so that a missing navigator or sink just skips the notice.
        protected override void OnEndCreating()
        {
            base.OnEndCreating();
            this.objYAxes.Init();
            this.BinarySignals.Init();

            PlotterNavigatorInfo navInfo = this.NavigatorInfo as PlotterNavigatorInfo;
            if( navInfo != null )
                if( navInfo.ChildrenInternal != null )
                    if( navInfo.ChildrenInternal.NotificationSink != null )
                        navInfo.ChildrenInternal.NotificationSink.OnCollectionChanged();
        }

        // Property-grid face of the header. It and the Header property below fill the same
        // objHeader, so both return one shared wrapper.
        [LocalizableDisplayName("DISPLAY_NAME_Plotter2InstrumentAdapter_Header", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableCategory("CATEGORY_INSTRUMENTHEADER", "torneTec.Visualization.Instruments.Properties.Resources", "InstrumentFundamentals", 1000)]
        [LocalizableDescription("DESCRIPTION_Plotter2InstrumentAdapter_Header", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [DispId(13)]        
        [SortOrder(9)]
        [HelpID(503316508)]
        public PlotterHeader PlotterHeader
        {
            get
            {
                // RCW.Header is read on every call; while it is null the getter returns null and
                // builds nothing.
                if( RCW.Header == null )
                    return null;
                if( objHeader == null )
                    objHeader = new PlotterHeader( RCW.Header, this );
                return objHeader;
            }
        }

        // Returns the field set in OnStartCreating, which is null before that.
        [DispId(3)]
        [Browsable(false)]
        public XAxis XAxis
        {
            get
            {
                return objXAxis;
            }
        }

        [LocalizableDisplayName("DISPLAY_NAME_Plotter2InstrumentAdapter_YAxes", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableCategory("CATEGORY_AXES", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter", -2000)]
        [LocalizableDescription("DESCRIPTION_Plotter2InstrumentAdapter_YAxes", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [DispId(1)]
        [HelpID(503316511)]
        public YAxes YAxes
        {
            get 
            {
                return objYAxes;
            }
        }

        // Lazy and cached like the other wrappers; it is also the object behind
        // IPlotterBaseInternal.Trigger.
        [LocalizableCategory("CATEGORY_TRIGGER", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public override TriggerSettings TriggerSettings
        {
            get
            {
                if( RCW.TriggerSettings == null )
                    return null;

                if( objTriggerSettings == null )
                    objTriggerSettings = new TriggerSettings( RCW.TriggerSettings, this );
                return objTriggerSettings;
            }
        }

        // Hidden from the grid, and built lazily and cached like TriggerSettings.
        [Browsable(false)]
        public ExtentManager ExtentManager
        {
            get
            {
                if( RCW.ExtentManager == null )
                    return null;

                if( objExtentManager == null )
                    objExtentManager = new ExtentManager( RCW.ExtentManager, this );
                return objExtentManager;
            }
        }

        #region ----- Proxies -----
        // The proxies forward to the BinarySignals and YAxes wrappers, so they only work after
        // OnStartCreating has built those. Before that, a read throws NullReferenceException.
        [SortOrder(100)]
        [HelpID(503316489)]
        [LocalizableCategory("CATEGORY_SIGNALS", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter", -3000)]
        [LocalizableDisplayName("DISPLAY_NAME_BinarySignals_AutoSizingEnabled", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_BinarySignals_AutoSizingEnabled", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool AutoSizingEnabled
        {
            get { return BinarySignals.AutoSizingEnabled;  }
            set { BinarySignals.AutoSizingEnabled = value; }
        }

        [SortOrder(200)]
        [HelpID(503316486)]
        [LocalizableCategory("CATEGORY_SIGNALS", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter", -3000)]
        [LocalizableDisplayName("DISPLAY_NAME_YAxes_ActiveSignalHighlighted", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_YAxes_ActiveSignalHighlighted", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool ActiveSignalHighlighted
        {
            get { return YAxes.ActiveSignalHighlighted;  }
            set { YAxes.ActiveSignalHighlighted = value; }
        }

        // The value is constantly true; the OwnerDrawCell attribute with OpenDialogButtonCell
        // decides how the grid shows this row.
        [HelpID(503316567)]
        [LocalizableDisplayName("DISPLAY_NAME_Button_Signals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_Button_Signals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [SortOrder(50)]
        [LocalizableCategory("CATEGORY_SIGNALS", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter", -3000)]
        [OwnerDrawCell(typeof(OpenDialogButtonCell))]
        public bool AnalogSignalsDialog { get { return true; } }

        [LocalizableDescription("DESCRIPTION_Button_BinarySignals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(503316568)]
        [LocalizableCategory("CATEGORY_SIGNALS", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter", -3000)]
        [LocalizableDisplayName("DISPLAY_NAME_Button_BinarySignals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [SortOrder(10)]
        [OwnerDrawCell(typeof(OpenDialogButtonCell))]
        public bool BinarySignalsDialog { get { return true; } }

        [LocalizableCategory("CATEGORY_SIGNALS", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter", -3000)]
        [LocalizableDisplayName("DISPLAY_NAME_Plotter2InstrumentAdapter_BinarySignals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_Plotter2InstrumentAdapter_BinarySignals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(503316512)]
        public BinarySignals BinarySignals { get { return this.objBinarySignals; } }

        #endregion ----- Proxies -----

        #region ----- non automatically generated stuff ----
        // Unlike most wrappers, InnerBorder, PlotterInternals, Zoom and Background are built
        // without a reference to this adapter.
        [DispId(2)]
        [Browsable(false)]
        public InnerBorder InnerBorder
        {
            get
            {
                if( RCW.InnerBorder == null )
                    return null;
                if( objInnerBorder == null )
                    objInnerBorder = new InnerBorder( RCW.InnerBorder );
                return objInnerBorder;
            }
        }

        // Built with this adapter as owner, like Cursor, Settings and the header.
        [DispId(6)]
        [Browsable(false)]
        public Grid Grid
        {
            get
            {
                if( RCW.Grid == null )
                    return null;
                if( objGrid == null )
                    objGrid = new Grid( RCW.Grid, this );
                return objGrid;
            }
        }

        // No cache: reads and writes go straight to the control each time.
        [DispId(7)]
        [Browsable(false)]
        public bool BufferDataEnabled
        {
            get
            {
                return RCW.BufferDataEnabled;
            }
            set
            {
                RCW.BufferDataEnabled = value;
            }
        }

        [DispId(4)]
        [Browsable(false)]
        public Cursor Cursor
        {
            get
            {
                if( RCW.Cursor == null )
                    return null;
                if( objCursor == null )
                    objCursor = new Cursor( RCW.Cursor, this );
                return objCursor;
            }
        }

        // Writes go straight to the control. If the control then reports "XYModeEnabled" as a
        // single-part change, InvokeEventFunctionsFromPropertyString calls InitializeVarManager on
        // the x-axis navigator info.
        [DispId(10)]
        [Browsable(false)]
        public bool XYModeEnabled
        {
            get
            {
                return RCW.XYModeEnabled;
            }
            set
            {
                RCW.XYModeEnabled = value;
            }
        }

        [DispId(12)]
        [Browsable(false)]
        public PlotterSettings Settings
        {
            get
            {
                if( RCW.Settings == null )
                    return null;

                if( objSettings == null )
                    objSettings = new PlotterSettings( RCW.Settings, this );
                return objSettings;
            }
        }

        // Same DispId 13 and same cached object as PlotterHeader, but hidden from the grid.
        [DispId(13)]
        [Browsable(false)]
        public PlotterHeader Header
        {
            get
            {
                if( RCW.Header == null )
                    return null;

                if( objHeader == null )
                    objHeader = new PlotterHeader( RCW.Header, this );
                return objHeader;
            }
        }

        // Built from RCW.Internals without an owner reference, and cached after the first non-null
        // read.
        [DispId(14)]
        [Browsable(false)]
        public PlotterInternals Internals
        {
            get
            {
                if( RCW.Internals == null )
                    return null;

                if( objInternals == null )
                    objInternals = new PlotterInternals( RCW.Internals );
                return objInternals;
            }
        }

        [DispId(5)]
        [Browsable(false)]
        public Zoom Zoom
        {
            get
            {
                if( RCW.Zoom == null )
                    return null;
                if( objZoom == null )
                    objZoom = new Zoom( RCW.Zoom );
                return objZoom;
            }
        }

        // Overrides the base's background source. The object is built once from RCW.Background and
        // returned as IBackgroundCOM.
        [DispId(1065)]
        protected override IBackgroundCOM BackgroundInternal
        {
            get
            {
                if( RCW.Background == null )
                    return null;

                if( objBackground == null )
                    objBackground = new Background( RCW.Background );
                return objBackground;
            }
        }

        #endregion

        // Passing IntPtr.Zero as the rectangle invalidates the whole client area of the window,
        // and true requests that the background be erased on the next paint. Nothing is drawn
        // here.
        public void Refresh()
        {
            IntPtr hwnd = this.WindowHandle;
            User32.InvalidateRect(hwnd, IntPtr.Zero, true);
        }

        // Called from OnStartDeleting after the override interface has been cleared.
        public virtual void Dispose()
        {
            // Cleared first, so IsValid is already false while the wrappers and the control are
            // released. From then on, the automation members that test it throw COMException.
            this.m_IsValid = false;
            if( objYAxes != null ) objYAxes.Dispose();
            if( objXAxis != null ) objXAxis.Dispose();
            if( objInnerBorder != null ) objInnerBorder.Dispose();
            if( objGrid != null ) objGrid.Dispose();
            if( objBinarySignals != null ) objBinarySignals.Dispose();
            if( objCursor != null ) objCursor.Dispose();
            if( objSettings != null ) objSettings.Dispose();
            if( objHeader != null ) objHeader.Dispose();
            if( objInternals != null ) objInternals.Dispose();
            if( objZoom != null ) objZoom.Dispose();
            if( objBackground != null ) objBackground.Dispose();
            if( objTriggerSettings != null ) objTriggerSettings.Dispose();
            if( objExtentManager != null ) objExtentManager.Dispose();

            // Marshal.ReleaseComObject returns the remaining reference count of the runtime
            // wrapper, and the loop repeats until that count reaches 0, so the wrapper is fully
            // released even if it was handed out several times. If RCW is not a COM object, the
            // count starts at 0 and nothing is released.
            int referenceCount = Marshal.IsComObject(this.RCW) ? Marshal.ReleaseComObject(this.RCW) : 0;
            while( referenceCount > 0 )
            {
                referenceCount = Marshal.ReleaseComObject(this.RCW);
            }
        }

        // Cleared only by Dispose; IsValid combines it with base.IsValid.
        private bool m_IsValid = true;

        // While true, COMInstrumentPropertyChanged drops every notification: nothing is routed, no
        // dialog is told, and the base is not called. The property is internal, so only code in
        // this assembly can set it.
        bool lockPropertyChangeEvents = false;
        [Browsable(false)]
        internal bool LockPropertyChangeEvents
        {
            get
            {
                return lockPropertyChangeEvents;
            }
            set
            {
                lockPropertyChangeEvents = value;
            }
        }

        #region IPlotterBaseInternal Members

        // These members let the automation layer read the public wrappers through one interface;
        // each returns the same object as the matching public property.
        IViBinarySignals torneTec.Visualization.Automation.Internal.IPlotterBaseInternal.BinarySignals
        {
            get
            {
                return this.BinarySignals;
            }
        }

        bool torneTec.Visualization.Automation.Internal.IPlotterBaseInternal.BufferDataEnabled
        {
            get
            {
                return this.BufferDataEnabled;
            }
            set
            {
                this.BufferDataEnabled = value;
            }
        }

        IViCursor torneTec.Visualization.Automation.Internal.IPlotterBaseInternal.Cursor
        {
            get
            {
                return this.Cursor;
            }
        }

        IViGrid torneTec.Visualization.Automation.Internal.IPlotterBaseInternal.Grid
        {
            get
            {
                return this.Grid;
            }
        }

        IViPlotterHeader torneTec.Visualization.Automation.Internal.IPlotterBaseInternal.Header
        {
            get
            {
                return this.Header;
            }
        }

        // Goes to the control directly instead of through DSIPlotter2.Print; both end in
        // RCW.Print.
        void torneTec.Visualization.Automation.Internal.IPlotterBaseInternal.Print()
        {
            RCW.Print();
        }

        IViPlotterSettings torneTec.Visualization.Automation.Internal.IPlotterBaseInternal.Settings
        {
            get
            {
                return this.Settings;
            }
        }

        IViXAxis torneTec.Visualization.Automation.Internal.IPlotterBaseInternal.XAxis
        {
            get
            {
                return this.XAxis;
            }
        }

        bool torneTec.Visualization.Automation.Internal.IPlotterBaseInternal.XYModeEnabled
        {
            get
            {
                return this.XYModeEnabled;
            }
        }

        IViYAxes torneTec.Visualization.Automation.Internal.IPlotterBaseInternal.YAxes
        {
            get
            {
                return this.YAxes;
            }
        }

        // The interface calls it Trigger; here it is the TriggerSettings property.
        IViPlotterTrigger torneTec.Visualization.Automation.Internal.IPlotterBaseInternal.Trigger
        {
            get
            {
                return this.TriggerSettings;
            }
        }
        #endregion

        #region IDSPlotterMeasurementEvents Members

        // Measurement notifications are passed to the control unchanged; the adapter keeps no
        // measurement state of its own.
        void PlotterLib4.IDSPlotterMeasurementEvents.InitForNewMeasurement()
        {
            RCW.InitForNewMeasurement();
        }

        void PlotterLib4.IDSPlotterMeasurementEvents.MeasurementStarted()
        {
            RCW.MeasurementStarted();
        }

        void PlotterLib4.IDSPlotterMeasurementEvents.MeasurementFinished()
        {
            RCW.MeasurementFinished();
        }

        void PlotterLib4.IDSPlotterMeasurementEvents.BeforeMeasurementFinished()
        {
            RCW.BeforeMeasurementFinished();
        }
        #endregion

        #region ---- Interface IDSInstrumentContext/IDSPlotter.CoreMethods -----

        // Menu requests pass the coordinates through unchanged and return whatever int the control
        // gives.
        int DSIInstrumentContext.GetContextMenu(int xPos, int yPos)
        {
            return this.RCW.GetContextMenu(xPos, yPos);   
        }

        int DSIInstrumentContext.GetDragAndDropMenu(int xPos, int yPos)
        {
            return this.RCW.GetDragAndDropMenu(xPos, yPos);
        }

        #endregion

        #region ----- Events ----

        // Requires NavigatorInfo to be a PlotterNavigatorInfo with a non-null ChildrenInternal,
        // because the cast throws otherwise. The navigator hears of the change before the CLR
        // event subscribers do.
        private void AxesPropertyChanged(string propertyIdentification)
        {
            ((PlotterNavigatorInfo)NavigatorInfo).ChildrenInternal.PropertyChanged( propertyIdentification );

            if( this.AxesPropertyChangedEventInternal != null )
                this.AxesPropertyChangedEventInternal(propertyIdentification);
        }

        private void AxisPropertyChanged(int axisIndex, string propertyIdentification)
        {
            // Only indices below YAxes.Count reach a wrapper. The event below is raised for any
            // index, whether or not a matching axis exists.
            if( this.YAxes.Count > axisIndex )
                this.YAxes.Item(axisIndex).PropertyChanged(propertyIdentification);

            if( this.AxisPropertyChangedEventInternal != null )
                this.AxisPropertyChangedEventInternal(axisIndex, propertyIdentification);
        }

        private void SignalPropertyChanged(int axisIndex, int signalIndex, string propertyIdentification)
        {
            // Both the axis index and the signal index are checked against their counts before the
            // signal wrapper is told.
            if( this.YAxes.Count > axisIndex )
                if( this.YAxes.Item(axisIndex).Signals.Count > signalIndex )
                    this.YAxes.Item(axisIndex).Signals.Item(signalIndex).PropertyChanged(propertyIdentification);

            if( this.SignalPropertyChangedEventInternal != null )
                this.SignalPropertyChangedEventInternal(axisIndex, signalIndex, propertyIdentification);
        }

        private void SignalsPropertyChanged(int axisIndex, string propertyIdentification)
        {
            // Only the Signals collection of an existing axis is told; subscribers get the index
            // either way.
            if( this.YAxes.Count > axisIndex )
                this.YAxes.Item(axisIndex).Signals.PropertyChanged(propertyIdentification);

            if( this.SignalsPropertyChangedEventInternal != null )
                this.SignalsPropertyChangedEventInternal(axisIndex, propertyIdentification);
        }

        private void BinarySignalsPropertyChanged(string propertyIdentification)
        {
            // No index here: the whole BinarySignals wrapper is notified.
            this.BinarySignals.PropertyChanged(propertyIdentification);

            if( this.BinarySignalsChangedEventInternal != null )
                this.BinarySignalsChangedEventInternal(propertyIdentification);
        }

        private void BinarySignalPropertyChanged(int signalID, string propertyIdentification)
        {
            // Example: with 3 binary signals, signalID 2 reaches its wrapper and 3 does not, but
            // subscribers get both.
            if( this.BinarySignals.Count > signalID )
                this.BinarySignals.Item(signalID).PropertyChanged(propertyIdentification);

            if( this.BinarySignalChangedEventInternal != null )
                this.BinarySignalChangedEventInternal(signalID, propertyIdentification);
        }

        // Parses a dotted change path from the control, calls the matching routing method and
        // returns the last part it read, which is handed on to the signals dialog. Examples:
        // "YAxes.Count" calls AxesPropertyChanged("Count"); "YAxes[1].Title" calls
        // AxisPropertyChanged(1, "Title"); "YAxes[1].Signals.Count" calls
        // SignalsPropertyChanged(1, "Count"); "YAxes[1].Signals[2].Color" calls
        // SignalPropertyChanged(1, 2, "Color"). Paths it does not route, including single-part
        // ones, return an empty name.
        private string InvokeEventFunctionsFromPropertyString(string propertyIdentification)
        {
            string routedPropertyName = "";
            char[] delimiterChar = {'.'};

            // A null argument throws NullReferenceException here. Parts beyond the ones a branch
            // reads are ignored, so "BinarySignals[3].Name.X" is handled like
            // "BinarySignals[3].Name". A first part such as "Grid" matches neither branch and
            // returns the empty name.
            string[] allPropertyIdentifications = propertyIdentification.Split(delimiterChar);


            //allPropertyIdentifications contains the whole propertyIdentification splitted at the delimiterChar
            if (allPropertyIdentifications.Length >= 2)
            {

                //YAxes changed: YAxes, YAxes[n], YAxes[n].Signals, YAxes[n].Signals[n]
                if (allPropertyIdentifications[0].StartsWith("YAxes"))
                {

                    //YAxes changed PropertiesChanged-Event
                    if (allPropertyIdentifications[0] == "YAxes")
                    {
                        // A first part of exactly "YAxes" means a change on the axis collection as
                        // a whole; any further parts are ignored.
                        AxesPropertyChanged(allPropertyIdentifications[1]);
                        routedPropertyName = allPropertyIdentifications[1];
                    }

                    //YAxis changed: YAxes[n]
                    else
                    {
                        // Any other first part starting with YAxes is read as YAxes[n]. One
                        // without brackets, such as "YAxesX", gets index 0 from
                        // ConvertPropertyStringToOrderIndex.
                        int axisID = ConvertPropertyStringToOrderIndex(allPropertyIdentifications[0]);

                        //YAxis changed PropertyChanged-Event or Signals changed PropertiesChanged-Event
                        if (allPropertyIdentifications.Length < 3)
                        {
                            // Two parts mean a property of the axis itself. Three or more parts
                            // whose second does not start with Signals, such as
                            // "YAxes[0].Title.Font", reach no branch and return the empty name.
                            AxisPropertyChanged(axisID, allPropertyIdentifications[1]);
                            routedPropertyName = allPropertyIdentifications[1];
                        }

                        //Signals changed: YAxes[n].Signals,  YAxes[n].Signals[n]
                        else if (allPropertyIdentifications[1].StartsWith("Signals"))
                        {
                            //Signals changed PropertiesChanged-Event
                            if (allPropertyIdentifications[1] == "Signals")
                            {
                                // "YAxes[n].Signals.X" addresses the signal collection of axis n.
                                SignalsPropertyChanged(axisID, allPropertyIdentifications[2]);
                            }

                            //Signal changed: YAxes[n].Signals[n]
                            else
                            {
                                // Example: "Signals[2]" gives signalID 2.
                                int signalID = ConvertPropertyStringToOrderIndex(allPropertyIdentifications[1]);

                                //Signal changed PropertyChanged-Event
                                SignalPropertyChanged(axisID, signalID, allPropertyIdentifications[2]);
                            }
                            routedPropertyName = allPropertyIdentifications[2];
                        }
                    }
                }

                //BinarySignals changed: BinarySignals, BinarySignals[n]
                else if (allPropertyIdentifications[0].StartsWith("BinarySignals"))
                {
                    //BinarySignals changed propertychanged event
                    if (allPropertyIdentifications[0] == "BinarySignals")
                    {
                        // A change on the binary-signal collection as a whole.
                        BinarySignalsPropertyChanged(allPropertyIdentifications[1]);
                    }

                    //BinarySignal changed: BinarySignals[n]
                    else
                    {
                        // Example: "BinarySignals[4]" gives signalID 4.
                        int signalID = ConvertPropertyStringToOrderIndex(allPropertyIdentifications[0]);

                        //BinarySignal changed PropertyChanged-Event    
                        BinarySignalPropertyChanged(signalID, allPropertyIdentifications[1]);
                    }
                    routedPropertyName = allPropertyIdentifications[1];
                }
            }

            //probably PropertyIdentification == "TimeOffsetEnabled" oder "TimeOffset" or XYModeEnabled
            else
            {
                // Of the single-part paths, only XYModeEnabled acts: it needs XAxis built and its
                // NavigatorInfo to be a PlotterXAxisNavigatorInfo, or the cast throws. Every
                // single-part path returns the empty name.
                if (propertyIdentification == "XYModeEnabled")
                    ((PlotterXAxisNavigatorInfo)this.XAxis.NavigatorInfo).InitializeVarManager();
            }

            return routedPropertyName;
        }

        // Reads the number between the first '[' and the first ']'. For "YAxes[12]", '[' is at 5
        // so startIndex is 6 and ']' is at 8, so "12" becomes 12. Without '[', IndexOf gives -1
        // and startIndex becomes 0, so startIndex is never negative and the endIndex test decides;
        // "Signals" or "[]" gives 0.
        private int ConvertPropertyStringToOrderIndex(string propertyString)
        {
            int returnValue = 0;
            int startIndex = propertyString.IndexOf('[') + 1;
            int endIndex = propertyString.IndexOf(']');

            if (startIndex >= 0 && endIndex > startIndex)
            {
                string orderIndexString = propertyString.Substring(startIndex, endIndex - startIndex);
                try
                {
                    // Non-numeric text, as in "YAxes[a]", falls back to 0 through the
                    // FormatException catch. Digits beyond the int range throw OverflowException,
                    // which is not caught here.
                    returnValue = Convert.ToInt32(orderIndexString);
                }
                catch (InvalidCastException) { }
                catch (FormatException) { }
            }

            return returnValue;
        }

        // Receives the control's change notifications through the subscription made in
        // InitializeAdapter. When the base allows notifications and LockPropertyChangeEvents is
        // false, the path is first routed to the wrappers and events. After that, an open signals
        // dialog gets the corrected last name instead of the base; with no dialog open, the base
        // receives the full path.
        public override void COMInstrumentPropertyChanged(string propertyIdentification)
        {
            if( this.PropertyChangedNotificationAllowed && !LockPropertyChangeEvents )
            {
                string changedPropertyName = this.InvokeEventFunctionsFromPropertyString(propertyIdentification);
                if( m_SignalsDialog != null )
                {
                    // Example: "YAxes[0].Signals[1].PointConnectionType" with the dialog open
                    // updates signal 1 of axis 0 and tells the dialog "PointConnectionTypeView". A
                    // path that returns the empty name tells the dialog nothing, and in neither
                    // case is the base called.
                    if( changedPropertyName != String.Empty )
                    {
                        string convertedString = this.CorrectPropertyChangedString(changedPropertyName);
                        m_SignalsDialog.NotifyPropertyChanged(convertedString);
                    }
                }
                else
                    base.COMInstrumentPropertyChanged(propertyIdentification);
            }
        }

        #endregion

        // Last bounds of the signals dialog. It starts empty, so the first showing uses
        // CenterParent and later showings reopen at the stored bounds. It is kept only in this
        // field.
        System.Drawing.Rectangle m_DialogPosition = new System.Drawing.Rectangle();
        // Non-null while ShowSignalsAxesDialog has the dialog open; COMInstrumentPropertyChanged
        // checks it to decide where notifications go.
        SignalsDialog m_SignalsDialog = null;
        public override void ShowSignalsAxesDialog(bool selectSignals, bool forceAnalogSignals, bool forceBinarySignals)
        {
            // rcw is used only to check that GetRCW yields a Plotter2Class; if it does not,
            // nothing is shown.
            PlotterLib4.Plotter2Class rcw = this.GetRCW() as PlotterLib4.Plotter2Class;
            if( rcw != null )
            {
                // Any exception from building, showing or closing the dialog is caught and
                // dropped, so the caller gets no error.
                try
                {
                    // The field is set before ShowDialog so that notifications arriving while the
                    // modal dialog is open reach it.
                    m_SignalsDialog = new SignalsDialog();
                    m_SignalsDialog.Text = Properties.Resources.DIALOG_NAME_SignalsAxes;
                    m_SignalsDialog.SetOwner(this);
                    // The three flags are passed to FillTree unchanged.
                    m_SignalsDialog.FillTree(selectSignals, forceAnalogSignals, forceBinarySignals);
                    m_SignalsDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

                    // Bounds are applied after StartPosition, so once a position has been stored
                    // it takes the place of the centring.
                    if( !m_DialogPosition.IsEmpty )
                        m_SignalsDialog.Bounds = m_DialogPosition;

                    // ShowDialog blocks until the dialog closes; on OK the dialog is also closed
                    // explicitly.
                    if( m_SignalsDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK )
                    {
                        m_SignalsDialog.Close();
                    }
                    // Bounds are read before Dispose, and the field is then cleared so later
                    // notifications go to the base again.
                    m_DialogPosition = m_SignalsDialog.Bounds;
                    m_SignalsDialog.Dispose();
                    m_SignalsDialog = null;

                }
                catch( Exception )
                {
                }
            }
        }

        // Sets Selected to false on every analog signal of every axis, then on every binary
        // signal. It needs YAxes and BinarySignals to be built, so it can only run after
        // OnStartCreating.
        internal void DeselectAllSignals()
        {
            for (int axisIndex = 0; axisIndex < this.YAxes.Count; ++axisIndex )
            {
                Signals allAnalogSignals = this.YAxes.Item( axisIndex ).Signals;
                for (int signalIndex = 0; signalIndex < allAnalogSignals.Count; ++signalIndex )
                {
                    allAnalogSignals.Item( signalIndex ).Selected = false;
                }
            }

            for (int signalIndex = 0; signalIndex < this.BinarySignals.Count; ++signalIndex )
            {
                this.BinarySignals.Item( signalIndex ).Selected = false;
            }
        }

        // Same null-checked notice as at the end of OnEndCreating, available to the rest of the
        // assembly; nothing happens if any link in the chain is missing.
        internal void NavigatorChildCollectionChanged()
        {
            PlotterNavigatorInfo navInfo = this.NavigatorInfo as PlotterNavigatorInfo;
            if( navInfo != null )
                if( navInfo.ChildrenInternal != null )
                    if( navInfo.ChildrenInternal.NotificationSink != null )
                        navInfo.ChildrenInternal.NotificationSink.OnCollectionChanged();
        }
    }
}
