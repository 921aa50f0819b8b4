/*
 * Wraps one plotter signal from the COM library torneTec.PlotterLib4 so that the property grid,
 * the navigator and automation clients can read and change it. Most public properties forward
 * straight to the wrapped runtime callable wrapper. A few convert types (colour as uint or OLE
 * int, two families of point connection enums), build the Downsampling and XYMode wrappers on
 * first read, or climb from the owning Signals collection three Owner steps up to reach XY mode
 * state, signal deselection and the connection object. The ISignalInternal and
 * ISupportsMainVariableInternal members delegate to those public members. Each IViSignal member
 * adds a hop to the STA thread through STAInvoker, an AutomationFlag scope and an IsValid check
 * that throws COMException. Dispose releases the child wrappers and then drops every COM reference
 * held by the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.PlotterLib4;
using torneTec.Visualization;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Automation.Internal;
using torneTec.Visualization.PropertyGrid;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.Instruments.Adapter.Navigator;
using torneTec.Common.Automation;
using torneTec.Common.Automation.Enums;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Instruments.Adapter.Properties;
using Resources = torneTec.Visualization.Instruments.Adapter.Properties.Resources;
using PointConnectionTypeConstants = torneTec.Common.Automation.Enums.PointConnectionTypeConstants;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// Represents a signal.
    /// </summary>
    /// <seealso cref="Signals"/>
    [ComVisible(true),
    ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IViSignal))]
    [TypeConverter(typeof(PlotterSignalExpandableObjectConverter))]
    public class Signal : IDisposable, ISignalInternal, ISupportsMainVariableInternal, INavigatorInfoAccess, IViSignal
    {
        /// <summary>
        /// Represents the owner of the signal.
        /// </summary>
        /// <seealso cref="Signals"/>
        private Signals m_Owner = null;

        /// <summary>
        /// Represents the COM wrapper object.
        /// </summary>
        internal torneTec.PlotterLib4.Signal RCW
        {
            // Returns the wrapper passed to the constructor, and every forwarding property below
            // goes through it. Dispose releases the COM object but leaves this field set, so a
            // later property call reaches a released wrapper and the runtime raises
            // InvalidComObjectException.
            get
            {
                return rcw;
            }
        }

        /// <summary>
        /// Represents the RCW.
        /// </summary>
        /// <seealso cref="RCW"/>
        private torneTec.PlotterLib4.Signal rcw = null;

        /// <summary>
        /// Represents the downsampling wrapper of the signal.
        /// </summary>
        private PlotterDownsampling objDownsampling = null;

        /// <summary>
        /// Represents the XY mode wrapper of the signal.
        /// </summary>
        private PlotterXYMode objXYMode = null;

        /// <summary>
        /// STAInvoker instance to support STA COM marshalling 
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Initializes a new instance of the <see cref="Signal"/> class.
        /// </summary>
        /// <param name="initRCW">The signal instance to wrap. Must not be null.</param>
        /// <param name="owner">The signals collection object.</param>
        public Signal(torneTec.PlotterLib4.Signal initRCW, Signals owner)
        {
            // The collection is kept for Remove, IsValid and the Signals property, and for
            // climbing to the object that holds XY mode state. Nothing here checks it for null,
            // and the navigator setup below dereferences it at once, so a null owner ends
            // construction with a NullReferenceException.
            m_Owner = owner;
            // Stored without a check; the summary requires a non-null instance because each
            // forwarding property dereferences it on every call.
            rcw = initRCW;
            // The navigator info gets this signal and the object three Owner steps above the
            // collection. XYModeEnabled, SingleSelectSignal and the MainVariable setter reach that
            // same object through m_Owner. It is created once here, returned by NavigatorInfo and
            // disposed first in Dispose.
            naviImpl = new PlotterSignalNavigatorInfo(this, owner.Owner.Owner.Owner);
        }

        /// <summary>
        /// Defines if graph is visible <seealso cref="Graph"/>.
        /// </summary>
        [Browsable(false)]
        public bool Active
        {
            // Plain pass-through with no caching, so every read and write crosses into the COM
            // object; ISignalInternal.Active and IViSignal.Active both end here.
            get
            {
                return this.RCW.Active;
            }
            set
            {
                this.RCW.Active = value;
            }
        }


        /// <summary>
        /// Hidden from the property grid and read-only on the managed side; the text comes
        /// unchanged from the COM signal.
        /// </summary>
        [Browsable(false)]
        public string Description
        {
            get
            {
                return this.RCW.Description;
            }
        }

        /// <summary>
        /// Write-only: the object is handed to the COM signal unchanged, and there is no getter, so
        /// what was appended cannot be read back through this class.
        /// </summary>
        [Browsable(false)]
        public object Append
        {
            set
            {
                this.RCW.Append = value;
            }
        }

        /// <summary>
        /// Defines if the signal is displayed in xy mode.
        /// </summary>
        /// <seealso cref="XYMode"/>
        [LocalizableDisplayName("DISPLAY_NAME_SignalXYMode_Enabled",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_SignalXYMode_Enabled",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [HelpID(0x1E000011)]
        [TableCellDefaultWidth(50)]
        [SortOrder(600)]
        public bool Enabled
        {
            // Pass-through to the COM Enabled flag; the automation setter reaches it through
            // ISignalInternal after its validity check.
            get
            {
                return this.RCW.Enabled;
            }
            set
            {
                this.RCW.Enabled = value;
            }
        }

        /// <summary>
        /// Read-only from the COM object; ToString shows a resource text in its place when it is
        /// empty.
        /// </summary>
        [Browsable(false)]
        public string Name
        {
            get
            {
                return this.RCW.Name;
            }
        }

        /// <summary>
        /// Returns or sets the line width of the signal curve in the graph.
        /// </summary>
        [HelpID(0x1E000013)]
        [TableCellDefaultWidth(50)]
        [LocalizableDisplayName("DISPLAY_NAME_SignalXYMode_LineWidth",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_SignalXYMode_LineWidth",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        public int LineWidth
        {
            // No range check is made here; whatever integer arrives, zero or negative included,
            // goes to the COM object, which decides how to treat it.
            get
            {
                return this.RCW.LineWidth;
            }
            set
            {
                this.RCW.LineWidth = value;
            }
        }

        /// <summary>
        /// Defines the point style in the signal's XY mode. 
        /// </summary>
        /// <seealso cref="XYMode"/>
        [LocalizableDisplayName("DISPLAY_NAME_SignalXYMode_PointStyle",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_SignalXYMode_PointStyle",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [HelpID(0x1E000014)]
        [TableCellDefaultWidth(45)]
        [SortOrder(300)]
        [PointStyleImages]
        public PointStyleConstants PointStyle
        {
            // Pass-through; the enum type comes from the COM library, so no conversion is needed
            // in either direction.
            get
            {
                return this.RCW.PointStyle;
            }
            set
            {
                this.RCW.PointStyle = value;
            }
        }

        /// <summary>
        /// Defines the point size in the signal's XY mode.
        /// </summary>
        /// <seealso cref="XYMode"/>
        [LocalizableDisplayName("DISPLAY_NAME_SignalXYMode_PointSize",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]

        [LocalizableDescription("DESCRIPTION_SignalXYMode_PointSize",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [HelpID(0x1E000015)]
        [TableCellDefaultWidth(50)]
        public int PointSize
        {
            // Like LineWidth, forwarded without checking the range.
            get
            {
                return this.RCW.PointSize;
            }
            set
            {
                this.RCW.PointSize = value;
            }
        }

        /// <summary>
        /// Write-only pass-through of a raw value to the COM signal; there is no getter to read it
        /// back.
        /// </summary>
        [Browsable(false)]
        public object Value
        {
            set
            {
                this.RCW.Value = value;
            }
        }

        /// <summary>
        /// Defines the color of the signal curve in the graph.
        /// </summary>
        /// <remarks>
        /// The color is in <b>Microsoft Windows Color</b> format <c>R + (G * 256) + (B * 65536)</c>.
        /// This values can be calculated with the Windows function 
        /// <c>RGB( ByVal R As Long, ByVal G As Long, ByVal B As Long) As Long</c>.
        /// </remarks>
        [LocalizableDisplayName("DISPLAY_NAME_SignalXYMode_Color",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_SignalXYMode_Color",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [HelpID(0x1E000017)]
        [TableCellDefaultWidth(35)]
        [SortOrder(700)]
        public Color Color
        {
            // The COM signal stores colour as an unsigned integer, and ConversionHelper turns it
            // into a System.Drawing.Color. With the layout in the remarks, pure blue (R 0, G 0, B
            // 255) is 255 * 65536 = 16711680.
            get
            {
                return ConversionHelper.ConvertUintToColor(this.RCW.Color);
            }
            set
            {
                // The reverse conversion; ISignalInternal.Color also ends here after turning its
                // OLE integer into a Color.
                this.RCW.Color = ConversionHelper.ConvertColorToUint(value);
            }
        }

        /// <summary>
        /// Defines how the points in a signal's XY mode are connected.
        /// </summary>
        /// <seealso cref="XYMode"/>
        [LocalizableDisplayName("DISPLAY_NAME_SignalXYMode_PointConnectionType",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_SignalXYMode_PointConnectionType",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [HelpID(0x1E000018)]
        [TableCellDefaultWidth(45)]
        [SortOrder(200)]
        public torneTec.Common.Automation.Enums.PointConnectionTypeConstants PointConnectionTypeView
        {
            // Maps the COM library's enum to the automation enum member by member, by name rather
            // than by number, so the two enums may number their members differently. For example,
            // a COM value of vaStepRight is returned as the automation vaStepRight.
            get
            {
                switch (this.RCW.PointConnectionType)
                {
                    case torneTec.PlotterLib4.PointConnectionTypeConstants.vaLinear:
                        return torneTec.Common.Automation.Enums.PointConnectionTypeConstants.vaLinear;
                    case torneTec.PlotterLib4.PointConnectionTypeConstants.vaCubic:
                        return torneTec.Common.Automation.Enums.PointConnectionTypeConstants.vaCubic;
                    case torneTec.PlotterLib4.PointConnectionTypeConstants.vaNoConnection:
                        return torneTec.Common.Automation.Enums.PointConnectionTypeConstants.vaNoConnection;
                    case torneTec.PlotterLib4.PointConnectionTypeConstants.vaStepLeft:
                        return torneTec.Common.Automation.Enums.PointConnectionTypeConstants.vaStepLeft;
                    case torneTec.PlotterLib4.PointConnectionTypeConstants.vaStepRight:
                        return torneTec.Common.Automation.Enums.PointConnectionTypeConstants.vaStepRight;
                    // Any COM value outside the five listed members is reported as vaLinear rather
                    // than raising an error.
                    default:
                        return torneTec.Common.Automation.Enums.PointConnectionTypeConstants.vaLinear;
                }
            }
            // Maps back by name. An automation value outside the five listed members, such as an
            // integer cast to the enum, writes nothing, so the COM value stays as it was.
            set
            {
                switch (value)
                {
                    case torneTec.Common.Automation.Enums.PointConnectionTypeConstants.vaCubic:
                        this.RCW.PointConnectionType = torneTec.PlotterLib4.PointConnectionTypeConstants.vaCubic;
                        break;
                    case torneTec.Common.Automation.Enums.PointConnectionTypeConstants.vaLinear:
                        this.RCW.PointConnectionType = torneTec.PlotterLib4.PointConnectionTypeConstants.vaLinear;
                        break;
                    case torneTec.Common.Automation.Enums.PointConnectionTypeConstants.vaNoConnection:
                        this.RCW.PointConnectionType = torneTec.PlotterLib4.PointConnectionTypeConstants.vaNoConnection;
                        break;
                    case torneTec.Common.Automation.Enums.PointConnectionTypeConstants.vaStepLeft:
                        this.RCW.PointConnectionType = torneTec.PlotterLib4.PointConnectionTypeConstants.vaStepLeft;
                        break;
                    case torneTec.Common.Automation.Enums.PointConnectionTypeConstants.vaStepRight:
                        this.RCW.PointConnectionType = torneTec.PlotterLib4.PointConnectionTypeConstants.vaStepRight;
                        break;
                    default:  // do nothing
                        break;
                }
            }
        }

        /// <summary>
        /// Hidden from the grid; each read builds a fresh PCT from the COM value and the
        /// XYModeEnabled flag of the object above the collection. When that flag is false a stored
        /// vaCubic is reported as vaLinear, while the COM object keeps vaCubic because the getter
        /// writes nothing back.
        /// </summary>
        [Browsable(false)]
        public PCT PointConnectionType
        {
            get
            {
                return new PCT(this.RCW.PointConnectionType, m_Owner.Owner.Owner.Owner.XYModeEnabled);
            }
            // Writes the PCT's already filtered value straight to the COM object, so cubic only
            // gets through when the PCT was built with cubic allowed. A null PCT throws
            // NullReferenceException.
            set
            {
                this.RCW.PointConnectionType = value.PointConnectionType;
            }
        }

        /// <summary>
        /// Pass-through; SingleSelectSignal sets it after clearing the other signals, and
        /// PropertyChanged("Selected") tells the navigator sink about the change.
        /// </summary>
        [Browsable(false)]
        public bool Selected
        {
            get
            {
                return this.RCW.Selected;
            }
            set
            {
                this.RCW.Selected = value;
            }
        }

        /// <summary>
        /// Indicates the downsampling mode of the corresponding signal. 
        /// This parameter is read-only at runtime.
        /// </summary>
        [LocalizableDisplayName("DISPLAY_NAME_Signal_Downsampling",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_Signal_Downsampling",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [HelpID(0x1E00001A)]
        [TableCellDefaultWidth(120)]
        [Editor(typeof(DownsamplingModeUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public PlotterDownsampling Downsampling
        {
            // Builds the wrapper on first read and caches it. The COM Downsampling is checked for
            // null on every read, so a null there returns null even when a cached wrapper exists,
            // and nothing is cached in that case.
            get
            {
                if (this.RCW.Downsampling == null)
                {
                    return null;
                }
                if (this.objDownsampling == null)
                {
                    // Created once; later reads return this same wrapper without comparing it with
                    // the current COM object, and Dispose disposes it only if it was created.
                    this.objDownsampling = new PlotterDownsampling(this.RCW.Downsampling, this);
                }
                return this.objDownsampling;
            }
        }

        /// <summary>
        /// Indicates the plot mode of the corresponding signal. This parameter is read-only at runtime.
        /// </summary>
        /// <seealso cref="PlotterXYMode"/>
        [Browsable(false)]
        public virtual PlotterXYMode XYMode
        {
            // Same lazy pattern as Downsampling: null from the COM object yields null, otherwise
            // the wrapper built on first read is reused, and Dispose disposes it only when it
            // exists.
            get
            {
                if (this.RCW.XYMode == null)
                {
                    return null;
                }
                if (this.objXYMode == null)
                {
                    this.objXYMode = new PlotterXYMode(this.RCW.XYMode, this);
                }
                return this.objXYMode;
            }
        }

        /// <summary>
        /// Defines how the points of the signal's xy curve are visualized: 
        /// <list type="bullet">
        /// <item>
        ///   <term>xyoRectWindow</term> 
        ///   <description>(0) A rectangular window with largest width and height is used to display the 
        /// area covered by the input data. To display the data, these width and height values are used 
        /// as x and y axis range.</description>
        /// </item>
        /// <item>
        ///   <term>xyoFixedRatio</term> 
        ///   <description>(1) The ratio between x and y axes is kept, while the x and y area covered by the 
        /// input data are used as x and y axes range. To display the data, an area is used whose width 
        /// and height is as large as possible without changing the scaling factors of the x and y axes. 
        /// Hence, some additional area has to be displayed to fill the visualization area.</description>
        /// </item>
        /// <item>
        ///   <term>xyoSameRange</term> 
        ///   <description>(2) The same range (minimum - maximum) is used in both x and y direction. That is, a 
        /// square window is used that covers maximum of width and height.</description>
        /// </item>
        /// </list>
        /// </summary>
        /// <seealso cref="XYMode"/>
        [LocalizableDisplayName("DISPLAY_NAME_PlotterXYMode_DisplayMode",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_PlotterXYMode_DisplayMode",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [HelpID(0x1E000005)]
        public XYDisplayModeConstants DisplayMode
        {
            // Goes to the COM XYMode directly, not through the cached wrapper, and without a null
            // check, so a missing XY mode object throws NullReferenceException. Both directions
            // convert with casts, so values keep their numbers, for example 2 for xyoSameRange as
            // listed in the summary.
            get
            {
                return (XYDisplayModeConstants)this.RCW.XYMode.DisplayMode;
            }
            set
            {
                this.RCW.XYMode.DisplayMode = (torneTec.Common.Automation.Enums.XYDisplayModeConstants)value;
            }
        }

        /// <summary>
        /// Defines whether points are displayed or not.
        /// </summary>
        [LocalizableDisplayName("DISPLAY_NAME_Signal_AutomaticHidePoints",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_Signal_AutomaticHidePoints",
            "torneTec.Visualization.Instruments.Adapter.Properties.Resources",
            "PlotterAdapter")]
        [HelpID(0x1E00001B)]
        [TableCellDefaultWidth(30)]
        public bool AutomaticHidePoints
        {
            // Pass-through with no caching; the value lives only in the COM object.
            get
            {
                return this.RCW.AutomaticHidePoints;
            }
            set
            {
                this.RCW.AutomaticHidePoints = value;
            }
        }

        [Browsable(false)]
        public object VariableAccessor
        {
            // Write-only; the accessor object is handed to the COM signal as is.
            set { this.RCW.VariableAccessor = value; }
        }

        [Browsable(false)]
        public bool XYModeEnabled
        {
            // Read through the owner chain on every call; PointConnectionType passes the same flag
            // to PCT as its allowCubic setting.
            get { return m_Owner.Owner.Owner.Owner.XYModeEnabled; }
        }

        #region Methods

        /// <summary>
        /// Removes this instance from the signals.
        /// </summary>
        [Browsable(false)]
        public bool Remove()
        {
            // Delegates to the owning collection and returns its answer; this method itself
            // neither disposes the signal nor releases the COM object.
            return m_Owner.Remove(this);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Returns the variable manager.
        /// </summary>
        [Browsable(false)]
        public VariableManagerBase VariableManager
        {
            // The "as" cast yields null, not an exception, when the COM variable manager is
            // missing or of another type; VariableManagerPropertyAccess depends on that null.
            get
            {
                return RCW.VariableManager as VariableManagerBase;
            }
        }

        [Browsable(false)]
        public IVaVariableInfo MainVariable
        {
            get
            {
                // Null when there is no VariableManagerBase or it has no main variable; otherwise
                // the info comes from the main variable's GetVariableInfo.
                IVaVariableInfo returnValue = null;
                VariableManagerBase variableManager = RCW.VariableManager as VariableManagerBase;
                if (variableManager != null && variableManager.MainVariable != null)
                {
                    returnValue = variableManager.MainVariable.GetVariableInfo();
                }
                return returnValue;
            }

            // Does not set the variable on the manager itself: it hands the value and the manager
            // to the connection object of the object above the collection, which does the
            // connecting. Nothing happens when the manager is not a VariableManagerBase, when the
            // owner is null, or when the connection object is not a PlotterConnectionObject.
            set
            {
                VariableManagerBase variableManager = RCW.VariableManager as VariableManagerBase;

                if (variableManager != null && m_Owner != null)
                {
                    PlotterConnectionObject plotterCO;
                    // The cast to ConnectableInstrument is a hard cast, so an owner object of
                    // another type throws InvalidCastException. The connection object is instead
                    // tested with "as" and the following null check.
                    plotterCO = ((ConnectableInstrument)m_Owner.Owner.Owner.Owner).ConnectionObjectInternal as PlotterConnectionObject;
                    if (plotterCO != null)
                        plotterCO.ConnectSignal(value, variableManager);
                }
            }
        }

        [Browsable(false)]
        public ValueConversionMode ConversionMode
        {
            get
            {
                // Physical is the answer whenever there is no variable manager or no main
                // variable, so a signal without a variable still reports a mode.
                ValueConversionMode returnValue = ValueConversionMode.Physical;
                IVariableManager vm = RCW.VariableManager;
                if (vm != null)
                {
                    IVariableAdapter mv = vm.MainVariable;
                    if (mv != null)
                    {
                        returnValue = mv.ValueConversionMode;
                    }
                }
                return returnValue;
            }

            // Reads go through the IVariableManager interface, but writes need the concrete
            // VariableManager type; with any other manager, or none, the new mode is dropped
            // without an error.
            set
            {
                VariableManager vm = RCW.VariableManager as VariableManager;
                if (vm != null)
                {
                    vm.ValueConversionMode = value;
                }
            }
        }

        [Browsable(false)]
        public Signals Signals
        {
            get
            {
                // Returns the owning collection given at construction.
                return m_Owner;
            }
        }

        #endregion
        #region IDispose Memebers

        /// <summary>
        /// Disposes the navigator info first, then the Downsampling and XYMode wrappers only if a
        /// read ever created them, and releases the COM object last.
        /// </summary>
        public virtual void Dispose()
        {
            if (naviImpl != null) naviImpl.Dispose();
            if (objDownsampling != null) objDownsampling.Dispose();
            if (objXYMode != null) objXYMode.Dispose();

            // ReleaseComObject returns the remaining reference count, and the loop repeats until
            // it reaches zero; for example, a count of 3 is released to 2, 1 and 0 in three calls.
            // For a non-COM object the start value is 0 and the loop body never runs. Dropping the
            // count to zero detaches the wrapper for all managed code in the application domain
            // that shares it, not only for this class.
            for (int i = System.Runtime.InteropServices.Marshal.IsComObject(RCW) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(RCW) : 0; i > 0;
                i = System.Runtime.InteropServices.Marshal.ReleaseComObject(RCW))
            {
            }
        }

        #endregion
        #region Helpers

        [Browsable(false)]
        public bool IsValid
        {
            // False when the collection itself is invalid. Otherwise the check must run on the STA
            // thread: when a hop is needed the getter calls itself there, and on that thread it
            // asks the collection whether this signal is still a member. The collection's validity
            // is therefore checked once on the calling thread and again after the hop.
            get
            {
                bool returnValue = false;
                if (m_Owner.IsValid)
                {
                    if (m_STAInvoker.InvokeRequired)
                    {
                        // The delegate is bound by name to this property's getter method; renaming
                        // the property without changing the string makes CreateDelegate throw
                        // ArgumentException at runtime.
                        STAInvoker.STACallWrapper<bool> d = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                            typeof(STAInvoker.STACallWrapper<bool>), this, "get_IsValid");
                        // The answer computed on the STA thread is returned directly, so the
                        // membership test below runs only on that thread.
                        return m_STAInvoker.Call<bool>(d);
                    }
                    else
                    {
                        // Membership decides validity, so a signal removed from its collection
                        // turns invalid even though its COM object is still held.
                        returnValue = m_Owner.IsInCollection(this);
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Only the empty string is replaced by the resource text; a null Name is returned as null.
        /// </summary>
        public override string ToString()
        {
            string returnValue = Name;
            if (returnValue == "")
            {
                returnValue = Resources.NOT_CONNECTED_STRING;
            }
            return returnValue;
        }

        /// <summary>
        /// Clears the selection of every signal through the object above the collection and then
        /// selects this one. Doing it in this order leaves this signal selected whatever the first
        /// call did to it.
        /// </summary>
        internal void SingleSelectSignal()
        {
            m_Owner.Owner.Owner.Owner.DeselectAllSignals();
            this.Selected = true;
        }

        #endregion
        #region Helper classes

        /// <summary>
        /// Represents a an instance of the point connection type
        /// </summary>
        public class PCT
        {
            /// <summary>
            /// Holds the value after the cubic filter. Because m_allowCubic is set before any
            /// assignment and never changes, this field is never vaCubic when cubic is disallowed.
            /// </summary>
            private torneTec.PlotterLib4.PointConnectionTypeConstants m_pointConnectionType;
            /// <summary>
            /// Fixed in the constructor and only read afterwards, through the setter below and
            /// XYModeEnabled.
            /// </summary>
            private bool m_allowCubic;

            /// <summary>
            /// Takes the raw COM value and the flag; for example, (vaCubic, false) stores vaLinear,
            /// while (vaCubic, true) and (vaStepLeft, false) store what was given.
            /// </summary>
            public PCT(torneTec.PlotterLib4.PointConnectionTypeConstants initialValue, bool allowCubic)
            {
                // Must be assigned first, because the property setter used below reads it.
                // Assigned later, the setter would see the default false and turn cubic into
                // linear even when cubic is allowed.
                m_allowCubic = allowCubic;

                // Repeats the setter's rule; the setter alone would give the same result.
                if (!allowCubic && initialValue == torneTec.PlotterLib4.PointConnectionTypeConstants.vaCubic)
                {
                    PointConnectionType = torneTec.PlotterLib4.PointConnectionTypeConstants.vaLinear;
                }
                else
                {
                    PointConnectionType = initialValue;
                }
            }

            /// <summary>
            /// Looks up a localized label for each of the five members; any other value yields an
            /// empty string.
            /// </summary>
            public override string ToString()
            {
                string labelString = "";
                switch (PointConnectionType)
                {
                    case torneTec.PlotterLib4.PointConnectionTypeConstants.vaLinear:
                        labelString = Resources.POINT_CONNECTION_TYPE_LINEAR;
                        break;
                    case torneTec.PlotterLib4.PointConnectionTypeConstants.vaCubic:
                        labelString = Resources.POINT_CONNECTION_TYPE_CUBIC;
                        break;
                    case torneTec.PlotterLib4.PointConnectionTypeConstants.vaNoConnection:
                        labelString = Resources.POINT_CONNECTION_TYPE_NO_CONNECTION;
                        break;
                    case torneTec.PlotterLib4.PointConnectionTypeConstants.vaStepLeft:
                        labelString = Resources.POINT_CONNECTION_TYPE_STEP_LEFT;
                        break;
                    case torneTec.PlotterLib4.PointConnectionTypeConstants.vaStepRight:
                        labelString = Resources.POINT_CONNECTION_TYPE_STEP_RIGHT;
                        break;
                }
                return labelString;
            }

            /// <summary>
            /// Reports the flag the instance was built with, not a live reading of the owner's XY
            /// mode state.
            /// </summary>
            public bool XYModeEnabled
            {
                get { return m_allowCubic; }
            }

            public torneTec.PlotterLib4.PointConnectionTypeConstants PointConnectionType
            {
                get { return m_pointConnectionType; }
                // Replaces vaCubic by vaLinear when cubic is disallowed and stores any other value
                // unchanged, including values outside the five named members.
                set
                {
                    if (value == torneTec.PlotterLib4.PointConnectionTypeConstants.vaCubic && m_allowCubic == false)
                    {
                        m_pointConnectionType = torneTec.PlotterLib4.PointConnectionTypeConstants.vaLinear;
                    }
                    else
                    {
                        m_pointConnectionType = value;
                    }
                }
            }
        }

        #endregion

        #region ISignalInternal Members

        /// <summary>
        /// The ISignalInternal members from here on forward to the public members above without
        /// checks or thread hops; the IViSignal implementations call them after their own checks.
        /// </summary>
        bool ISignalInternal.Active
        {
            get { return Active; }
            set { Active = value; }
        }

        bool ISignalInternal.AutomaticHidePoints
        {
            get { return AutomaticHidePoints; }
            set { AutomaticHidePoints = value; }
        }

        /// <summary>
        /// Converts between the OLE integer and Color with ColorTranslator, and the public Color
        /// property then converts to the COM uint. ToOle keeps red, green and blue and drops alpha:
        /// Color.FromArgb(0, 128, 255) gives 0 + 128 * 256 + 255 * 65536 = 16744448, and FromOle
        /// turns that back into an opaque colour.
        /// </summary>
        int ISignalInternal.Color
        {
            get { return System.Drawing.ColorTranslator.ToOle(Color); ; }
            set { Color = System.Drawing.ColorTranslator.FromOle(value); }
        }

        string ISignalInternal.Description
        {
            get { return Description; }
        }

        /// <summary>
        /// Returns the same cached wrapper as the public property, or null when the COM object has
        /// no downsampling.
        /// </summary>
        IViPlotterDownsampling ISignalInternal.Downsampling
        {
            get { return Downsampling; }
        }

        bool ISignalInternal.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        int ISignalInternal.LineWidth
        {
            get { return LineWidth; }
            set { LineWidth = value; }
        }

        string ISignalInternal.Name
        {
            get { return Name; }
        }

        /// <summary>
        /// The getter goes through PCT, so a stored vaCubic reads as vaLinear while XY mode is off,
        /// and then casts the COM enum to the automation enum by number. The setter maps by name
        /// through PointConnectionTypeView, which leaves the COM value alone for unknown inputs.
        /// </summary>
        torneTec.Common.Automation.Enums.PointConnectionTypeConstants ISignalInternal.PointConnectionType
        {
            get { return (torneTec.Common.Automation.Enums.PointConnectionTypeConstants)PointConnectionType.PointConnectionType; }
            set { PointConnectionTypeView = value; }
        }

        int ISignalInternal.PointSize
        {
            get { return PointSize; }
            set { PointSize = value; }
        }

        PointStyleConstants ISignalInternal.PointStyle
        {
            get { return PointStyle; }
            set { PointStyle = value; }
        }

        /// <summary>
        /// Same as the public Remove: the owning collection decides, and its result is returned.
        /// </summary>
        bool ISignalInternal.Remove()
        {
            return Remove();
        }

        /// <summary>
        /// The cached XYMode wrapper, or null when the COM object has none.
        /// </summary>
        IViPlotterXYMode ISignalInternal.XYMode
        {
            get { return XYMode; }
        }

        #endregion

        #region ISupportsMainVariableInternal Members

        /// <summary>
        /// Goes straight to the COM variable manager when it also implements
        /// ISupportsMainVariableInternal; otherwise the getter returns null. Unlike the public
        /// MainVariable setter, no connection object is involved.
        /// </summary>
        object ISupportsMainVariableInternal.MainVariable
        {
            get
            {
                object returnValue = null;
                IVariableManager vm = RCW.VariableManager;
                if (vm != null)
                {
                    ISupportsMainVariableInternal mainVariableSupport = vm as ISupportsMainVariableInternal;
                    if (mainVariableSupport != null)
                    {
                        returnValue = mainVariableSupport.MainVariable;
                    }
                }
                return returnValue;
            }

            // Ignored without error when there is no manager or it lacks the interface.
            set
            {
                IVariableManager vm = RCW.VariableManager;
                if (vm != null)
                {
                    ISupportsMainVariableInternal mainVariableSupport = vm as ISupportsMainVariableInternal;
                    if (mainVariableSupport != null)
                    {
                        mainVariableSupport.MainVariable = value;
                    }
                }
            }
        }

        /// <summary>
        /// Both directions are plain casts between ValueConversionMode and
        /// SourceConvertedModeConstants, so they rely on matching numbers; reads inherit the public
        /// getter's Physical fallback.
        /// </summary>
        SourceConvertedModeConstants ISignalInternal.ConversionMode
        {
            get { return (SourceConvertedModeConstants)ConversionMode; }
            set { ConversionMode = (ValueConversionMode)value; }
        }

        /// <summary>
        /// Null when the manager is missing or does not implement ISupportsMainVariableInternal.
        /// </summary>
        ICustomValueConversionInternal ISupportsMainVariableInternal.CustomValueConversion
        {
            get
            {
                IVariableManager vm = RCW.VariableManager;
                if (vm != null)
                {
                    ISupportsMainVariableInternal mainVariableSupport = vm as ISupportsMainVariableInternal;
                    if (mainVariableSupport != null)
                    {
                        return mainVariableSupport.CustomValueConversion;
                    }

                }
                return null;
            }
        }

        #endregion

        #region INavigatorInfoAccess Members

        /// <summary>
        /// Returns the instance made in the constructor; Dispose disposes it but does not clear the
        /// field.
        /// </summary>
        [Browsable(false)]
        public INavigatorInfo NavigatorInfo
        {
            get { return naviImpl; }
        }

        /// <summary>
        /// Only the exact, case-sensitive strings "Color" and "Selected" trigger anything; every
        /// other identification is ignored.
        /// </summary>
        internal void PropertyChanged(string propertyIdentification)
        {
            if (propertyIdentification == "Color")
            {
                // A colour change goes to the navigator info's own handler.
                naviImpl.ColorChanged();
            }
            else if (propertyIdentification == "Selected")
            {
                // A selection change is passed on only when a sink is attached; with none attached
                // nothing happens.
                if (naviImpl.NotificationSink != null)
                {
                    naviImpl.NotificationSink.OnContentChanged();
                }
            }
        }

        /// <summary>
        /// Represents the navigator info of the current signal instance.
        /// </summary>
        private PlotterSignalNavigatorInfo naviImpl = null;

        #endregion

        /// <summary>
        /// Returns the custom exposed variable manager properties.
        /// This property is read-only.
        /// </summary>
        /// <seealso cref="torneTec.Visualization.Navigator.IVariableManagerPropertyAccess"/>
        /// <seealso cref="torneTec.Visualization.Navigator.INavigatorInfo"/>
        [LocalizableCategory("INSTRUMENTFUNDAMENTELS_CATEGORY_VariableManagerPropertyAccess",
        "torneTec.Visualization.Instruments.Properties.Resources",
        "InstrumentFundamentals")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public object VariableManagerPropertyAccess
        {
            get
            {
                // The VariableManager property above returns null when the manager is not a
                // VariableManagerBase; this getter then returns null too.
                return this.VariableManager?.VariableManagerPropertyAccess;
            }
        }

        /// <summary>
        /// Gets or sets a value that defines the enabled state of the 
        /// <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </summary>
        /// <returns>Returns <see langword="true"/> if the choosen 
        /// <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see> is enabled otherwise 
        /// <see langword="false"/>.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid.</exception>
        bool IViSignal.Enabled
        {
            // Each IViSignal member follows this shape. On a thread that needs a hop, the member
            // binds a delegate to itself and runs through STAInvoker, which re-enters the member
            // on the STA thread. There, inside an AutomationFlag scope, it checks IsValid and
            // either forwards to the ISignalInternal member or throws COMException.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The name string is the full name of this explicit interface getter,
                    // namespace and interface included; renaming either, or the property, without
                    // changing the string makes CreateDelegate throw ArgumentException at runtime.
                    STAInvoker.STACallWrapper<bool> d = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViSignal.get_Enabled");
                    return m_STAInvoker.Call<bool>(d);
                }
                else
                {
                    // The flag lives for the length of the call and is disposed by the using block
                    // on both the normal path and the exception path.
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // IsValid runs on this thread, where the invoker has already reported that
                        // no hop is needed, and requires the signal to still belong to a valid
                        // collection.
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).Enabled;
                        }
                        else
                        {
                            // An invalid signal reaches COM clients as a COMException rather than
                            // as another managed exception type.
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // Setter of the same shape; the value travels with the delegate through the STAInvoker
            // overload that takes an argument, and on an invalid signal nothing is written before
            // the exception.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> d = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.Visualization.Automation.IViSignal.set_Enabled");
                    m_STAInvoker.Call<bool>(d, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((ISignalInternal)this).Enabled = value;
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
        /// Gets or sets a value that defines the Active state of the 
        /// <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </summary>
        /// <returns>Returns <see langword="true"/> if the choosen 
        /// <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see> is Active otherwise 
        /// <see langword="false"/>.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid.</exception>
        bool IViSignal.Active
        {
            // Same shape as Enabled; on the STA thread the read ends at the COM Active flag.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> d = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViSignal.get_Active");
                    return m_STAInvoker.Call<bool>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).Active;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // Writes reach the COM Active flag only after the validity check passes.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> d = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.Visualization.Automation.IViSignal.set_Active");
                    m_STAInvoker.Call<bool>(d, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((ISignalInternal)this).Active = value;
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
        /// Gets name of the <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </summary>
        /// <returns>Returns name of the <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid.</exception>
        string IViSignal.Name
        {
            // Read-only; after the hop and the validity check, the COM Name is returned, an empty
            // name included, without the replacement that ToString makes.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.Visualization.Automation.IViSignal.get_Name");
                    return m_STAInvoker.Call<string>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).Name;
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
        /// Gets description of the <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </summary>
        /// <returns>Returns description of the <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid.</exception>
        string IViSignal.Description
        {
            // Read-only like Name; the description text comes from the COM object unchanged.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.Visualization.Automation.IViSignal.get_Description");
                    return m_STAInvoker.Call<string>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).Description;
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
        /// Gets or sets a value that defines the LineWidth of the 
        /// <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>'s curve.
        /// </summary>
        /// <returns>Returns line width the choosen <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>'s.
        /// </returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid.</exception>
        int IViSignal.LineWidth
        {
            // LineWidth is read through the usual hop and check, with no conversion.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> d = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.Visualization.Automation.IViSignal.get_LineWidth");
                    return m_STAInvoker.Call<int>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).LineWidth;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // No range check on this path either; any integer passes on to the COM object once the
            // signal is valid.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> d = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.Visualization.Automation.IViSignal.set_LineWidth");
                    m_STAInvoker.Call<int>(d, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((ISignalInternal)this).LineWidth = value;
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
        /// Gets or sets a value that defines the PointStyle to show points in the 
        /// <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </summary>
        /// <returns>Returns point style the choosen <see cref="torneTec.Visualization.Automation.IViSignal">Signal
        /// </see>.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid.</exception>
        PointStyleConstants IViSignal.PointStyle
        {
            // The enum type is shared with the COM library, so no mapping happens on this path.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<PointStyleConstants> d = (STAInvoker.STACallWrapper<PointStyleConstants>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<PointStyleConstants>), this, "torneTec.Visualization.Automation.IViSignal.get_PointStyle");
                    return m_STAInvoker.Call<PointStyleConstants>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).PointStyle;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // Forwarded after the check without mapping.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<PointStyleConstants> d = (STAInvoker.STACallWrapperVoid<PointStyleConstants>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<PointStyleConstants>), this, "torneTec.Visualization.Automation.IViSignal.set_PointStyle");
                    m_STAInvoker.Call<PointStyleConstants>(d, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((ISignalInternal)this).PointStyle = value;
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
        /// Gets or sets a value that defines the PointSize to show points in the
        /// <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </summary>
        /// <returns>Returns PointSize the choosen <see cref="torneTec.Visualization.Automation.IViSignal">
        /// Signal</see>'s.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid.</exception>
        int IViSignal.PointSize
        {
            // Same shape as LineWidth, reading the COM point size.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> d = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.Visualization.Automation.IViSignal.get_PointSize");
                    return m_STAInvoker.Call<int>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).PointSize;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // No range check here either; the integer goes on as given.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> d = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.Visualization.Automation.IViSignal.set_PointSize");
                    m_STAInvoker.Call<int>(d, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((ISignalInternal)this).PointSize = value;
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
        /// Gets or sets a value that defines the color of the 
        /// <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>'s curve 
        /// in the <see cref="Graph"/> .
        /// </summary>
        /// <returns>Returns color the choosen <see cref="torneTec.Visualization.Automation.IViSignal">
        /// Signal</see>'s.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid.</exception>
        int IViSignal.Color
        {
            // Returns an OLE colour integer through ISignalInternal.Color: the COM uint becomes a
            // Color and then an integer in which red, green and blue weigh 1, 256 and 65536.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> d = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.Visualization.Automation.IViSignal.get_Color");
                    return m_STAInvoker.Call<int>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).Color;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // The integer is read as an OLE colour, so alpha cannot be set through this path; for
            // example, 65280 (255 * 256) sets pure green.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> d = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.Visualization.Automation.IViSignal.set_Color");
                    m_STAInvoker.Call<int>(d, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((ISignalInternal)this).Color = value;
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
        /// Gets or sets a value that defines the PointConnectionType of the 
        /// <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </summary>
        /// <returns>Returns point connection type the choosen <see 
        /// cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid.</exception>
        torneTec.Common.Automation.Enums.PointConnectionTypeConstants IViSignal.PointConnectionType
        {
            // A stored cubic type is reported as linear while the owner's XY mode flag is off,
            // because the read passes through PCT.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<torneTec.Common.Automation.Enums.PointConnectionTypeConstants> d = (STAInvoker.STACallWrapper<torneTec.Common.Automation.Enums.PointConnectionTypeConstants>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<torneTec.Common.Automation.Enums.PointConnectionTypeConstants>), this, "torneTec.Visualization.Automation.IViSignal.get_PointConnectionType");
                    return m_STAInvoker.Call<torneTec.Common.Automation.Enums.PointConnectionTypeConstants>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).PointConnectionType;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // Unknown enum values leave the COM setting unchanged, since the write goes through
            // PointConnectionTypeView.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<torneTec.Common.Automation.Enums.PointConnectionTypeConstants> d = (STAInvoker.STACallWrapperVoid<torneTec.Common.Automation.Enums.PointConnectionTypeConstants>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<torneTec.Common.Automation.Enums.PointConnectionTypeConstants>), this, "torneTec.Visualization.Automation.IViSignal.set_PointConnectionType");
                    m_STAInvoker.Call<torneTec.Common.Automation.Enums.PointConnectionTypeConstants>(d, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((ISignalInternal)this).PointConnectionType = value;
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
        /// Gets a value of a <see cref="torneTec.Visualization.Automation.IViPlotterDownsampling">
        /// PlotterDownsamplingMode</see> of the <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </summary>
        /// <returns>Returns a IViPlotterDownsampling the choosen <see 
        /// cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid and 
        /// "get" operation is called.</exception>
        IViPlotterDownsampling IViSignal.Downsampling
        {
            // May return null after a successful check when the COM signal has no downsampling
            // object; no setter exists.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IViPlotterDownsampling> d =
                        (STAInvoker.STACallWrapper<IViPlotterDownsampling>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IViPlotterDownsampling>), this, "torneTec.Visualization.Automation.IViSignal.get_Downsampling");
                    return m_STAInvoker.Call<IViPlotterDownsampling>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).Downsampling;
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
        /// Gets or sets a value that defines the AutomaticHidePoints state of the 
        /// <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </summary>
        /// <returns>Returns <see langword="true"/> if the choosen 
        /// <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see> is AutomaticHidePoints otherwise 
        /// <see langword="false"/>.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid.</exception>
        bool IViSignal.AutomaticHidePoints
        {
            // Same shape; reads the COM AutomaticHidePoints flag.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> d = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViSignal.get_AutomaticHidePoints");
                    return m_STAInvoker.Call<bool>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).AutomaticHidePoints;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // Writes the flag only after the validity check passes.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> d = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.Visualization.Automation.IViSignal.set_AutomaticHidePoints");
                    m_STAInvoker.Call<bool>(d, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((ISignalInternal)this).AutomaticHidePoints = value;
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
        /// Gets a value of a <see cref="torneTec.Visualization.Automation.IViPlotterXYMode">XYMode</see> of 
        /// the <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </summary>
        /// <returns>Returns a IViPlotterXYMode the choosen <see 
        /// cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid and "get" operation
        /// is called.</exception>
        IViPlotterXYMode IViSignal.XYMode
        {
            // Returns the cached wrapper or null, like Downsampling; no setter exists.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IViPlotterXYMode> d =
                        (STAInvoker.STACallWrapper<IViPlotterXYMode>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IViPlotterXYMode>), this, "torneTec.Visualization.Automation.IViSignal.get_XYMode");
                    return m_STAInvoker.Call<IViPlotterXYMode>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).XYMode;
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
        /// Gets or sets a value that defines the 
        /// <see cref="torneTec.Visualization.Automation.Enums.SourceConvertedModeConstants">
        /// SourceConvertedModeConstants</see> of the <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </summary>
        /// <returns>Returns <see cref="torneTec.Visualization.Automation.Enums.SourceConvertedModeConstants">
        /// SourceConvertedModeConstants</see> of the choosen <see cref="torneTec.Visualization.Automation.IViSignal">Signal
        /// </see>.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid.</exception>
        SourceConvertedModeConstants IViSignal.ConversionMode
        {
            // Returns the public ConversionMode cast to SourceConvertedModeConstants, so Physical
            // comes back when the signal has no variable.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<SourceConvertedModeConstants> d =
                        (STAInvoker.STACallWrapper<SourceConvertedModeConstants>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<SourceConvertedModeConstants>), this, "torneTec.Visualization.Automation.IViSignal.get_ConversionMode");
                    return m_STAInvoker.Call<SourceConvertedModeConstants>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISignalInternal)this).ConversionMode;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // The value is dropped without an error when the manager is not a concrete
            // VariableManager, even though the validity check passed.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<SourceConvertedModeConstants> d =
                         (STAInvoker.STACallWrapperVoid<SourceConvertedModeConstants>)Delegate.CreateDelegate(
                         typeof(STAInvoker.STACallWrapperVoid<SourceConvertedModeConstants>), this, "torneTec.Visualization.Automation.IViSignal.set_ConversionMode");
                    m_STAInvoker.Call<SourceConvertedModeConstants>(d, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((ISignalInternal)this).ConversionMode = value;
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
        /// Gets or sets a value that defines the MainVariable in 
        /// <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see> .
        /// </summary>
        /// <returns>Returns the current Main Variable in the Signal
        /// </returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid.</exception>
        object IViSignal.MainVariable
        {
            // Uses ISupportsMainVariableInternal.MainVariable, which returns the manager's own
            // object, not the IVaVariableInfo of the public property.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> d =
                        (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.Visualization.Automation.IViSignal.get_MainVariable");
                    return m_STAInvoker.Call<object>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ISupportsMainVariableInternal)this).MainVariable;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            // Sets the main variable on the manager directly; this path does not use the public
            // MainVariable setter, which goes through the connection object.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<object> d =
                        (STAInvoker.STACallWrapperVoid<object>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<object>), this, "torneTec.Visualization.Automation.IViSignal.set_MainVariable");
                    m_STAInvoker.Call<object>(d, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((ISupportsMainVariableInternal)this).MainVariable = value;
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
        /// Gets a value of a <see cref="torneTec.Visualization.Automation.IViCustomValueConversion">
        /// CustomValueConversion</see> of the <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </summary>
        /// <returns>Returns a <see cref="torneTec.Visualization.Automation.IViCustomValueConversion">
        /// CustomValueConversion</see> of the choosen <see cref="torneTec.Visualization.Automation.IViSignal">Signal</see>.
        /// </returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object is invalid and 
        /// "get" operation is called.</exception>
        IViCustomValueConversion IViSignal.CustomValueConversion
        {
            // The internal property's result is cast hard to IViCustomValueConversion; null passes
            // through, while an object without that interface throws InvalidCastException.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IViCustomValueConversion> d =
                        (STAInvoker.STACallWrapper<IViCustomValueConversion>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IViCustomValueConversion>), this, "torneTec.Visualization.Automation.IViSignal.get_CustomValueConversion");
                    return m_STAInvoker.Call<IViCustomValueConversion>(d);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IViCustomValueConversion)((ISupportsMainVariableInternal)this).CustomValueConversion;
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
        /// Removes this instance from the signals collection.
        /// </summary>
        /// <returns>Returns the true value if the choosen <see 
        /// cref="torneTec.Visualization.Automation.IViSignal">Signal 
        /// </see></returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">If object hasn't been found in the
        /// collection.</exception>
        bool IViSignal.Remove()
        {
            // The validity check includes membership in the collection, so a signal already
            // removed throws COMException instead of returning false.
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> d = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViSignal.Remove");
                return m_STAInvoker.Call<bool>(d);
            }
            else
            {
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // On the STA thread the owning collection performs the removal, and its
                        // answer is returned to the COM client.
                        return ((ISignalInternal)this).Remove();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
    }
}
