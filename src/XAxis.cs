/*
 * Wraps a COM plotter X-axis object and exposes its settings in three layers. Public properties
 * read and write straight through to the wrapped object and carry attributes for the property
 * grid. Explicit IXAxisInternal members forward to those public properties. Explicit IViXAxis
 * automation members first marshal the call onto the creating thread through STAInvoker, then
 * raise an AutomationFlag, check the owner's validity, and forward to the internal layer. State
 * shared by all layers is the wrapped object, the owning adapter, a lazily cached XYSignal wrapper
 * and a navigator info object; Dispose releases the cached wrapper first and then the COM
 * reference.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Automation.Internal;
using torneTec.Visualization.Instruments.Adapter.Navigator;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.PropertyGrid;
using torneTec.Visualization.Layouter;
using torneTec.Visualization.Instruments.Adapter.TypeConverter;
using torneTec.Common.Automation;
using torneTec.Common.Automation.Enums;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.Visualization.Instruments.Adapter.Properties;

namespace torneTec.Visualization.Instruments.Adapter
{
    #region Docu

    /// <summary>Specifies the display properties of the X-axis and plotter.</summary>
    /// <remarks> 
    /// <para> <img src="XAxis.jpg" alt="XAxis"/> </para>
    /// <para>To display and configure the X-axis click the corresponding plotter in the Layout Designer.
    /// To display the configuration properties right-click the X-axis and then the menu item: <b>Properties...</b> </para></remarks>
    /// <threadsafe>
    /// <para>All methods and properties marked as threadsafe may be called from any thread of an automation client.</para>
    /// <para>All other methods and properties are safe to call only from the client thread that created the object.</para>
    /// </threadsafe>

    #endregion

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IViXAxis))]
    [System.ComponentModel.TypeConverter(typeof(XAxisExpandableObjectConverter))]

    public class XAxis : IViXAxis, IDisposable, IXAxisInternal, IRestrictEnumeration, INavigatorInfoAccess
    {
        /// <summary>
        /// Wrapped COM axis that every public property reads and writes; Dispose sets it to null,
        /// so any property used after Dispose dereferences null.
        /// </summary>
        private torneTec.PlotterLib4.XAxis RCW;

        #region Private Fields
        /// <summary>
        /// Owning adapter: it decides IsValid for the automation layer, supplies the XY-mode flag
        /// used by IsValidEnumValue, and provides the settings object behind Sync.
        /// </summary>
        private Plotter2InstrumentAdapter m_Owner;
        #endregion

        #region Constructor

        #region Docu
        /// <summary>
        /// Adapter class for PlotterLib4.XAxis.
        /// </summary>
        /// <param name="RCW">Reference to Plotter.XAxis.</param>
        /// <param name="owner">Owning instance.</param>
        #endregion
        public XAxis(torneTec.PlotterLib4.XAxis RCW, Plotter2InstrumentAdapter owner)
        {
            // No null checks are made here; a null RCW only surfaces on the first property access.
            this.RCW = RCW;
            m_Owner = owner;
            // The navigator info receives this axis so it can read the axis back; NavigatorInfo
            // returns this same instance for the object's lifetime.
            this.naviImpl = new PlotterXAxisNavigatorInfo(this);
        }
        #endregion

        #region Property

        #region Docu
        /// <summary>Determines synchronization of X-axes limits.</summary>
        /// <value> <see cref="Sync"/> </value>
        #endregion
        [LocalizableDescriptionAttribute("DESCRIPTION_XAxis_Sync", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter"),
        LocalizableDisplayNameAttribute("DISPLAY_NAME_XAxis_Sync", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter"),
        HelpIDAttribute(503316538),
        SortOrder(90)]
        public Sync Sync
        {
            // Unlike XYSignal, this wrapper is not cached.
            get
            {
                // Each read builds a new Sync around the owner's settings object, so two reads
                // return two distinct wrappers over the same COM settings.
                return new Sync(m_Owner.Settings.GetRCW());
            }
        }


        /// <summary>
        /// The Macros attribute lists the placeholders offered for this label text; the setter
        /// stores whatever string it gets, placeholders included.
        /// </summary>
        [LocalizableDescriptionAttribute("DESCRIPTION_XAxis_Label", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDisplayNameAttribute("DISPLAY_NAME_XAxis_Label", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpIDAttribute(503316539)]
        [SortOrder(800)]
        [Macros(new string[] { "{%VARIABLE%}", "{%UNIT%}" })]
        public string Label
        {
            get
            {
                return this.RCW.Label;
            }
            set
            {
                // A null value is ignored and the COM label keeps its previous text; an empty
                // string is not null and is passed on.
                if (value != null)
                {
                    this.RCW.Label = value;
                }
            }
        }

        #region Docu
        /// <summary>Specifies the tic format for the x axis.</summary>
        /// <value> <see cref="TicFormat"/> </value>
        #endregion
        [LocalizableDescriptionAttribute("DESCRIPTION_XAxis_TicFormat", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDisplayNameAttribute("DISPLAY_NAME_XAxis_TicFormat", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpIDAttribute(503316540)]
        [SortOrder(600)]
        [System.ComponentModel.Editor(typeof(RestrictedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public TicFormatConstants TicFormat
        {
            // Casting between the adapter's TicFormatConstants and the Common.Automation.Enums
            // type maps by underlying numeric value, not by member name.
            get { return (TicFormatConstants)this.RCW.TicFormat; }
            set
            {
                // Values that are not defined members are dropped without an error; for example,
                // (TicFormatConstants)999 leaves the COM value unchanged. This setter does not
                // consult IsValidEnumValue, so tfcHours can still be set from code in XY mode.
                if (System.Enum.IsDefined(typeof(TicFormatConstants), value))
                {
                    this.RCW.TicFormat = (torneTec.Common.Automation.Enums.TicFormatConstants)value;
                }
            }
        }

        #region Docu
        /// <summary>Specifies the scaling mode for the X-axis.</summary>
        /// <value> <see cref="ScalingMode"/> </value>
        #endregion
        [LocalizableDescriptionAttribute("DESCRIPTION_XAxis_ScalingMode", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDisplayNameAttribute("DISPLAY_NAME_XAxis_ScalingMode", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpIDAttribute(503316541)]
        [SortOrder(500)]
        public ScalingModeConstants ScalingMode
        {
            // Unlike TicFormat, this property does no Enum.IsDefined check: any numeric value is
            // cast and handed to the COM object.
            get { return (ScalingModeConstants)this.RCW.ScalingMode; }
            set { this.RCW.ScalingMode = (torneTec.Common.Automation.Enums.ScalingModeConstants)value; }
        }

        #region Docu
        /// <summary>Upper limit of the X-axis.</summary>
        /// <value> Double </value>
        #endregion
        [LocalizableDescriptionAttribute("DESCRIPTION_XAxis_Max", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDisplayNameAttribute("DISPLAY_NAME_XAxis_Max", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpIDAttribute(503316542)]
        [PropertyIdentifier("AA461EC8-A0B5-49cf-9B38-EFD5C9E15F86")]
        [SpinButtonIncrement("8F2B1C53-A5D3-461a-8C73-748889319BCF", "AA461EC8-A0B5-49cf-9B38-EFD5C9E15F86", -1e+300, 1e+300)]
        [SortOrder(300)]
        public double Max
        {
            // Max and Min are passed through independently, and nothing here keeps Min below Max.
            // The SpinButtonIncrement attribute on each names both PropertyIdentifier GUIDs, which
            // links the two limits for the spin editor within ±1e300.
            get { return this.RCW.Max; }
            set { this.RCW.Max = value; }
        }

        #region Docu
        /// <summary>Lower limit of the X-axis.</summary>
        /// <value> Double </value>
        #endregion
        [LocalizableDescriptionAttribute("DESCRIPTION_XAxis_Min", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDisplayNameAttribute("DISPLAY_NAME_XAxis_Min", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpIDAttribute(503316543)]
        [PropertyIdentifier("8F2B1C53-A5D3-461a-8C73-748889319BCF")]
        [SpinButtonIncrement("8F2B1C53-A5D3-461a-8C73-748889319BCF", "AA461EC8-A0B5-49cf-9B38-EFD5C9E15F86", -1e+300, 1e+300)]
        [SortOrder(400)]
        public double Min
        {
            // Uses the same value-through passing as Max; setting Min above the current Max is
            // left to the COM object to handle.
            get { return this.RCW.Min; }
            set { this.RCW.Min = value; }
        }

        #region Docu
        /// <summary>Color of the X-axis.</summary>
        /// <value> Color </value>
        #endregion
        [Browsable(false)]
        public Color Color
        {
            // The COM side stores the color as a uint, and ConversionHelper converts in both
            // directions.
            get { return ConversionHelper.ConvertUintToColor(RCW.Color); }
            set { RCW.Color = ConversionHelper.ConvertColorToUint(value); }
        }

        #region Docu
        /// <summary>Font of the X-axis.</summary>
        /// <value> Font </value>
        #endregion
        [Browsable(false)]
        public Font Font
        {
            // The COM side holds a native font (set as IFontDisp); ConversionHelper converts it to
            // and from a managed Font on every access.
            get { return ConversionHelper.ConvertNativeFontToManagedFont(RCW.Font); }
            set { RCW.Font = ConversionHelper.ConvertManagedFontToNativeIFontDisp(value); }
        }

        #region Docu
        /// <summary>Specifies the minimum scrolling value for a plotter window.</summary>
        /// <value> Int. Between <c>0</c> and <c>100</c> </value>
        #endregion
        [HelpIDAttribute(503316545)]
        [PropertyGrid.RangeCheck(0, 100)]
        [LocalizableDescriptionAttribute("DESCRIPTION_XAxis_MinimumScrolling", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDisplayNameAttribute("DISPLAY_NAME_XAxis_MinimumScrolling", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [SortOrder(200)]
        public int MinimumScrolling
        {
            // The 0–100 RangeCheck is only an attribute: this setter passes any int through, so
            // 150 set from code or automation reaches the COM object unchanged.
            get { return this.RCW.MinimumScrolling; }
            set { this.RCW.MinimumScrolling = value; }
        }

        #region Docu
        /// <summary>Signal name of the X-axis.</summary>
        /// <value> String </value>
        #endregion
        [Browsable(false)]
        public string SignalName
        {
            get
            {
                // Read-only here; the signal name comes from the COM axis and cannot be set
                // through this adapter.
                return this.RCW.SignalName;
            }
        }

        #region Docu
        /// <summary>Specifies whether only monotonous data points are displayed.</summary>
        /// <value> Bool </value>
        #endregion
        [LocalizableDescriptionAttribute("DESCRIPTION_XAxis_ShowMonotonousDataPointsOnly", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDisplayNameAttribute("DISPLAY_NAME_XAxis_ShowMonotonousDataPointsOnly", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpIDAttribute(503316546)]
        [SortOrder(100)]
        public bool ShowMonotonousDataPointsOnly
        {
            get
            {
                return this.RCW.ShowMonotonousDataPointsOnly;
            }
            set
            {
                // The value goes straight to the COM object; this adapter does not filter data
                // points itself.
                this.RCW.ShowMonotonousDataPointsOnly = value;
            }
        }

        #region Docu
        /// <summary>Returns TRUE if the x-axis is selected, otherwise FALSE.</summary>
        /// <value> Bool </value>
        #endregion
        [Browsable(false)]
        public bool Selected
        {
            get
            {
                // Reflects the COM selection state; it is read-only and hidden from the property
                // grid.
                return this.RCW.Selected;
            }
        }

        #region Docu
        /// <summary>Applies to plotter configured in xy-mode. Returns <c>Nothing</c> in time-domain mode.</summary>
        /// <value> <see cref="XYSignal"/> </value>
        #endregion
        [Browsable(false)]
        public XYSignal XYSignal
        {
            get
            {
                // The COM signal is checked on every read, so in time-domain mode this returns
                // null even if a wrapper was cached earlier.
                if (this.RCW.XYSignal == null)
                {
                    return null;
                }
                // The wrapper is built once, on the first read where the COM object reports a
                // signal, and that cached wrapper is returned from then on; it is not rebuilt if
                // the COM object later hands out a different signal.
                if (this.objXYSignal == null)
                {
                    this.objXYSignal = new XYSignal(this.RCW.XYSignal, this);
                }
                return this.objXYSignal;
            }
        }


        #endregion

        #region I4Instrument

        [Browsable(false)]
        public bool IsValid
        {
            // Validity is owned by the owning instrument; every automation member checks it and
            // throws a COMException when it is false.
            get { return ((InstrumentCore)this.m_Owner).IsValid; }
        }

        [Browsable(false)]
        public Plotter2InstrumentAdapter Owner
        {
            get
            {
                // Exposes the adapter passed to the constructor; it is never reassigned.
                return this.m_Owner;
            }
        }

        /// <summary>
        /// Virtual so derived adapters can extend cleanup; overrides should still release the COM
        /// reference.
        /// </summary>
        public virtual void Dispose()
        {
            // The cached signal wrapper was built from RCW.XYSignal, so it is disposed before the
            // axis's own COM reference is released.
            if (this.objXYSignal != null)
            {
                this.objXYSignal.Dispose();
                this.objXYSignal = null;
            }
            // ReleaseComObject returns the remaining reference count; a non-COM object yields 0
            // and skips the loop.
            int count = System.Runtime.InteropServices.Marshal.IsComObject(this.RCW) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(this.RCW) : 0;
            // Repeats the release until the count reaches zero, so the wrapper lets go of the
            // object fully; for example, counts of 2, then 1, then 0 end the loop.
            while (count > 0)
            {
                count = System.Runtime.InteropServices.Marshal.ReleaseComObject(this.RCW);
            }
            this.RCW = null;
        }

        #endregion

        /// <summary>
        /// Automation entry point; every IViXAxis member below follows this pattern. Called off the
        /// owning thread, it re-enters this same member through STAInvoker, and that call takes the
        /// else branch on the right thread. Because it routes through IXAxisInternal to the public
        /// property, a null label set from automation is ignored.
        /// </summary>
        string Automation.IViXAxis.Label
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<string>(new STACallWrapper<string>(() => ((IViXAxis)this).Label));
                }
                else
                {
                    // The flag is held in a using block, so it is reset even when the validity
                    // check throws.
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IXAxisInternal)this).Label;
                        }
                        else
                        {
                            // An invalid owner is reported to COM clients as a COMException rather
                            // than a managed exception type.
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The void wrapper receives the value as its argument and assigns it back
                    // through this same member on the owning thread.
                    m_STAInvoker.Call<string>(new STACallWrapperVoid<string>(v => ((IViXAxis)this).Label = v), value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IXAxisInternal)this).Label = value;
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
        /// Routes through IXAxisInternal to the public setter, so values that are not defined enum
        /// members are dropped silently rather than rejected with an error.
        /// </summary>
        torneTec.Common.Automation.Enums.TicFormatConstants Automation.IViXAxis.TicFormat
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Marshals the read to the owning thread; the lambda re-enters this member
                    // there.
                    return m_STAInvoker.Call<torneTec.Common.Automation.Enums.TicFormatConstants>(new STACallWrapper<torneTec.Common.Automation.Enums.TicFormatConstants>(() => ((IViXAxis)this).TicFormat));
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IXAxisInternal)this).TicFormat;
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
                    // The value is passed as the wrapper argument so the assignment happens on the
                    // owning thread.
                    m_STAInvoker.Call<torneTec.Common.Automation.Enums.TicFormatConstants>(new STACallWrapperVoid<torneTec.Common.Automation.Enums.TicFormatConstants>(v => ((IViXAxis)this).TicFormat = v), value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IXAxisInternal)this).TicFormat = value;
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
        /// Uses the same marshal-flag-validate pattern; there is no enum validation on this path,
        /// because the public setter has none.
        /// </summary>
        torneTec.Common.Automation.Enums.ScalingModeConstants Automation.IViXAxis.ScalingMode
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<torneTec.Common.Automation.Enums.ScalingModeConstants>(new STACallWrapper<torneTec.Common.Automation.Enums.ScalingModeConstants>(() => ((IViXAxis)this).ScalingMode));
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IXAxisInternal)this).ScalingMode;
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
                    // Marshals the write to the owning thread with the value as the wrapper
                    // argument.
                    m_STAInvoker.Call<torneTec.Common.Automation.Enums.ScalingModeConstants>(new STACallWrapperVoid<torneTec.Common.Automation.Enums.ScalingModeConstants>(v => ((IViXAxis)this).ScalingMode = v), value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IXAxisInternal)this).ScalingMode = value;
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
        /// Uses the same pattern for the upper limit; a client that sets Max and then Min makes two
        /// separate marshaled calls with no check that the pair is ordered.
        /// </summary>
        double Automation.IViXAxis.Max
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<double>(new STACallWrapper<double>(() => ((IViXAxis)this).Max));
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IXAxisInternal)this).Max;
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
                    // The value is marshaled to the owning thread before it is assigned.
                    m_STAInvoker.Call<double>(new STACallWrapperVoid<double>(v => ((IViXAxis)this).Max = v), value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IXAxisInternal)this).Max = value;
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
        /// Lower limit, with the same pattern and no ordering check against Max.
        /// </summary>
        double Automation.IViXAxis.Min
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<double>(new STACallWrapper<double>(() => ((IViXAxis)this).Min));
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IXAxisInternal)this).Min;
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
                    // Marshals the write to the owning thread with the value as the wrapper
                    // argument.
                    m_STAInvoker.Call<double>(new STACallWrapperVoid<double>(v => ((IViXAxis)this).Min = v), value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IXAxisInternal)this).Min = value;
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
        /// The 0–100 range from the grid attribute is not enforced on this automation path either.
        /// </summary>
        int Automation.IViXAxis.MinimumScrolling
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<int>(new STACallWrapper<int>(() => ((IViXAxis)this).MinimumScrolling));
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IXAxisInternal)this).MinimumScrolling;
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
                    // Marshals the write to the owning thread before assigning.
                    m_STAInvoker.Call<int>(new STACallWrapperVoid<int>(v => ((IViXAxis)this).MinimumScrolling = v), value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IXAxisInternal)this).MinimumScrolling = value;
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
        /// Read-only on the automation interface as well; there is no setter to marshal.
        /// </summary>
        string Automation.IViXAxis.SignalName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<string>(new STACallWrapper<string>(() => ((IViXAxis)this).SignalName));
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IXAxisInternal)this).SignalName;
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
        /// Uses the same pattern; the value ends up on the COM axis unchanged.
        /// </summary>
        bool Automation.IViXAxis.ShowMonotonousDataPointsOnly
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<bool>(new STACallWrapper<bool>(() => ((IViXAxis)this).ShowMonotonousDataPointsOnly));
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IXAxisInternal)this).ShowMonotonousDataPointsOnly;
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
                    // Marshals the write to the owning thread before assigning.
                    m_STAInvoker.Call<bool>(new STACallWrapperVoid<bool>(v => ((IViXAxis)this).ShowMonotonousDataPointsOnly = v), value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IXAxisInternal)this).ShowMonotonousDataPointsOnly = value;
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
        /// Returns the cached wrapper typed as IViXYSignal, or null in time-domain mode because the
        /// public getter returns null when the COM object has no signal.
        /// </summary>
        IViXYSignal Automation.IViXAxis.XYSignal
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<torneTec.Visualization.Automation.IViXYSignal>(new STACallWrapper<torneTec.Visualization.Automation.IViXYSignal>(() => ((IViXAxis)this).XYSignal));
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IXAxisInternal)this).XYSignal;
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
        /// The internal interface is the single hop between the automation layer and the public
        /// properties, so checks in the public setters (null label, undefined TicFormat) apply to
        /// automation writes too.
        /// </summary>
        string IXAxisInternal.Label
        {
            get
            {
                return this.Label;
            }
            set
            {
                this.Label = value;
            }
        }

        double IXAxisInternal.Max
        {
            get
            {
                return this.Max;
            }
            set
            {
                this.Max = value;
            }
        }

        double IXAxisInternal.Min
        {
            get
            {
                return this.Min;
            }
            set
            {
                this.Min = value;
            }
        }

        int IXAxisInternal.MinimumScrolling
        {
            get
            {
                return this.MinimumScrolling;
            }
            set
            {
                this.MinimumScrolling = value;
            }
        }

        /// <summary>
        /// Converts between the Common.Automation.Enums type and the adapter's enum by numeric
        /// value in both directions.
        /// </summary>
        torneTec.Common.Automation.Enums.ScalingModeConstants IXAxisInternal.ScalingMode
        {
            get
            {
                return (torneTec.Common.Automation.Enums.ScalingModeConstants)this.ScalingMode;
            }
            set
            {
                this.ScalingMode = (ScalingModeConstants)value;
            }
        }

        bool IXAxisInternal.ShowMonotonousDataPointsOnly
        {
            get
            {
                return this.ShowMonotonousDataPointsOnly;
            }
            set
            {
                this.ShowMonotonousDataPointsOnly = value;
            }
        }

        string IXAxisInternal.SignalName
        {
            get
            {
                return this.SignalName;
            }
        }

        /// <summary>
        /// Casts by numeric value; the setter then reaches the public property, which drops values
        /// the adapter enum does not define.
        /// </summary>
        torneTec.Common.Automation.Enums.TicFormatConstants IXAxisInternal.TicFormat
        {
            get
            {
                return (torneTec.Common.Automation.Enums.TicFormatConstants)this.TicFormat;
            }
            set
            {
                this.TicFormat = (TicFormatConstants)value;
            }
        }

        /// <summary>
        /// Converts the cached XYSignal wrapper to the automation interface type; the result is
        /// null in time-domain mode.
        /// </summary>
        IViXYSignal IXAxisInternal.XYSignal
        {
            get
            {
                return this.XYSignal;
            }
        }

        /// <summary>
        /// Ignores propertyName and enumType and treats every value as a TicFormatConstants, so
        /// enumValue must unbox to that type or the cast throws InvalidCastException. Only tfcHours
        /// in XY mode is rejected: for example, XY mode with tfcHours gives false, while
        /// time-domain mode with tfcHours gives true.
        /// </summary>
        public bool IsValidEnumValue(string propertyName, Type enumType, object enumValue)
        {
            bool returnValue = true;
            if (this.m_Owner.XYModeEnabled)
            {
                if ((TicFormatConstants)enumValue == TicFormatConstants.tfcHours)
                {
                    returnValue = false;
                }
            }
            return returnValue;
        }

        /// <exclude/>
        [Browsable(false)]
        public INavigatorInfo NavigatorInfo
        {
            // Returns the instance created in the constructor; it is never replaced.
            get { return this.naviImpl; }
        }

        [LocalizableCategoryAttribute("INSTRUMENTFUNDAMENTELS_CATEGORY_VariableManagerPropertyAccess", "torneTec.Visualization.Instruments.Properties.Resources", "InstrumentFundamentals")]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public Object VariableManagerPropertyAccess
        {
            get
            {
                // Each XYSignal read checks the COM signal again, so this returns null in
                // time-domain mode and otherwise forwards the cached signal wrapper's value.
                if (this.XYSignal != null)
                {
                    return this.XYSignal.VariableManagerPropertyAccess;
                }
                return null;
            }
        }

        /// <summary>
        /// Each axis has its own invoker; its InvokeRequired decides whether an automation call
        /// must be re-entered on the owning thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Lazy cache filled by the XYSignal getter and cleared by Dispose.
        /// </summary>
        private XYSignal objXYSignal;
        /// <summary>
        /// Set once in the constructor and exposed through NavigatorInfo.
        /// </summary>
        private PlotterXAxisNavigatorInfo naviImpl;

    }
}
