/*
 * Wraps one plotter binary signal, held as a COM runtime-callable wrapper, and exposes its display
 * settings (color, enabled, active, line width, point style and size, automatic point hiding,
 * selection) and its variable connection to property grids, the navigator and automation clients.
 * The public properties read and write the wrapper directly. The explicit IBinarySignalInternal
 * members forward to those public properties and turn Color into an OLE integer. Each
 * IViBinarySignal member first checks whether the call must move to the STA thread through the
 * shared STAInvoker. If so, it re-enters itself there by name; otherwise it sets an AutomationFlag
 * scope, checks IsValid and forwards to IBinarySignalInternal. Dispose releases the wrapper, after
 * which no forwarding member can reach the plotter.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Permissions;
using System.Drawing;
using torneTec.Common.VariableAccessLib;
using torneTec.PlotterLib4;            // torneTec plotter library interfaces
using torneTec.Visualization.PropertyGrid;
using torneTec.Visualization;
using torneTec.Common.Automation;
using torneTec.Common.Automation.Enums;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.Instruments.Adapter.Navigator;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Automation.Internal;

namespace torneTec.Visualization.Instruments.Adapter
{
	/// <remarks>
	/// This class provides handling for a single VARIABLE-binary signal-PLOT-pair.
	/// </remarks>
	[ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IViBinarySignal))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComVisible(true)]
	public class BinarySignal	: IDisposable, IBinarySignalInternal, INavigatorInfoAccess, IViBinarySignal
	{ 
		/// <summary>
		/// The wrapped plotter signal; almost every property reads or writes it through RCW, and
		/// Dispose releases it.
		/// </summary>
		private torneTec.PlotterLib4.BinarySignal rcw;
		/// <summary>
		/// Owning collection, used for validity checks, for removal and to reach the instrument
		/// through m_Owner.Owner.
		/// </summary>
		private BinarySignals m_Owner;
		/// <summary>
		/// One invoker per signal; its InvokeRequired decides whether an automation call runs here
		/// or is re-sent through Call to the STA thread.
		/// </summary>
		private   STAInvoker              m_STAInvoker              = new STAInvoker();
		/// <summary>
		/// Navigator adapter for this signal, created once in the constructor and notified by
		/// PropertyChanged.
		/// </summary>
		private PlotterBinarySignalNavigatorInfo naviImpl;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <remarks>
		/// Creates the <see cref="BinarySignal"/> for the provided RCW object.
		/// </remarks>
		/// <param name="initRCW"> [in] RCW object</param>
		/// <param name="owner"> [in] owner collection of signals</param>
		public BinarySignal( torneTec.PlotterLib4.BinarySignal initRCW, BinarySignals owner )
		{
			rcw = initRCW;
			m_Owner = owner;
			// owner.Owner is dereferenced here, so a null owner throws at construction even though
			// IsValid and the MainVariable setter still test m_Owner for null.
			naviImpl = new PlotterBinarySignalNavigatorInfo(this, owner.Owner);
		}

		/// <summary>
		/// Internal access to the wrapper, used by every forwarding property so that all reads and
		/// writes go through one member.
		/// </summary>
		internal torneTec.PlotterLib4.BinarySignal RCW
		{
			get
			{
				return rcw;
			}
		}

		/// <summary>
		/// Owner object reference.
		/// </summary>
		/// <remarks>
		/// Read access only.
		/// </remarks>
		[Browsable(false)]
		public BinarySignals BinarySignals
		{
			get
			{
				return this.m_Owner;
			}
		}

		/// <summary>
		/// Color of the signal.
		/// </summary>
		[HelpID(503316490)]
		[SortOrder(650)]
		[LocalizableDisplayName("DISPLAY_NAME_BinarySignal_Color", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[LocalizableDescription("DESCRIPTION_BinarySignal_Color", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [TableCellDefaultWidth(35)]
		public System.Drawing.Color Color
		{
			get
			{
				// The plotter stores color as an unsigned integer; ConversionHelper turns it into
				// a Color on read and back on write.
				return ConversionHelper.ConvertUintToColor(this.RCW.Color);
			}
			set
			{
				this.RCW.Color = ConversionHelper.ConvertColorToUint(value);
			}
		}


		/// <summary>
		/// Plot signal enabled/disabled.
		/// </summary>
		[LocalizableDisplayName("DISPLAY_NAME_BinarySignal_Enabled", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[SortOrder(300)]
		[LocalizableDescription("DESCRIPTION_BinarySignal_Enabled", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[HelpID(503316491)]
        [TableCellDefaultWidth(40)]
		public bool Enabled
		{
			get
			{
				// Plain pass-through; no validation or change notification happens at this level.
				return this.RCW.Enabled;
			}
			set
			{
				this.RCW.Enabled = value;
			}
		}

		/// <summary>
		/// Is the binary signal active?
		/// </summary>
		[Browsable(false)]
		public bool Active
		{
			get
			{
				// Hidden from the property grid but still reachable through both interface
				// implementations below.
				return this.RCW.Active;
			}
			set
			{
				this.RCW.Active = value;
			}
		}


		/// <summary>
		/// Unique identification of the binary signal within a PLOT.
		/// </summary>
		/// <remarks>
		/// Read-only.
		/// </remarks>
		[Browsable(false)]
		public string Name
		{
			get
			{
				// Read-only pass-through; ToString and the automation Name accessor build on this
				// value.
				return this.RCW.Name;
			}
		}

		/// <summary>
		/// Description of binary signal.
		/// </summary>
		/// <remarks>
		/// Read-only.
		/// </remarks>
		[Browsable(false)]
		public string Description
		{
			get
			{
				return this.RCW.Description;
			}
		}

		/// <summary>
		/// Line width in points.
		/// </summary>
		[SortOrder(600)]
		[HelpID(503316493)]
		[LocalizableDisplayName("DISPLAY_NAME_BinarySignal_LineWidth", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[LocalizableDescription("DESCRIPTION_BinarySignal_LineWidth", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [TableCellDefaultWidth(50)]
		public int LineWidth
		{
			get
			{
				// Whatever integer is given goes to the plotter unchanged; this wrapper enforces
				// no range.
				return this.RCW.LineWidth;
			}
			set
			{
				this.RCW.LineWidth = value;
			}
		}

		/// <summary>
		/// Style of point markers.
		/// </summary>
		[LocalizableDisplayName("DISPLAY_NAME_BinarySignal_PointStyle", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[PointStyleImages]
		[SortOrder(400)]
		[HelpID(503316494)]
		[LocalizableDescription("DESCRIPTION_BinarySignal_PointStyle", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[TableCellDefaultWidth(45)]
		public PointStyleConstants PointStyle
		{
			get
			{
				// The enum value is passed to and from the plotter as is, with no mapping.
				return this.RCW.PointStyle;
			}
			set
			{
				this.RCW.PointStyle = value;
			}
		}

		/// <summary>
		/// Size of point markers.
		/// </summary>
		[LocalizableDisplayName("DISPLAY_NAME_BinarySignal_PointSize", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[HelpID(503316495)]
		[LocalizableDescription("DESCRIPTION_BinarySignal_PointSize", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[TableCellDefaultWidth(50)]
		[SortOrder(500)]
		public int PointSize
		{
			get
			{
				// Like LineWidth, the size is forwarded without range checks.
				return this.RCW.PointSize;
			}
			set
			{
				this.RCW.PointSize = value;
			}
		}

		/// <summary>
		/// TRUE = Automatic reduction of point markers when zoomed out.
		/// </summary>
		[HelpID(503316496)]
		[LocalizableDescription("DESCRIPTION_BinarySignal_AutomaticHidePoints", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[TableCellDefaultWidth(30)]
		[LocalizableDisplayName("DISPLAY_NAME_BinarySignal_AutomaticHidePoints", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[SortOrder(50)]
		public virtual bool AutomaticHidePoints
		{
			get
			{
				// Virtual, so a derived class can change how the flag is read or written; the
				// automation path reaches it through IBinarySignalInternal and therefore through
				// any override.
				return this.RCW.AutomaticHidePoints;
			}
			set
			{
				this.RCW.AutomaticHidePoints = value;
			}

		}

        [Browsable(false)]
        public bool Selected
        {
            get
            {
                // Selection lives in the plotter; SingleSelectSignal clears the others before
                // setting this one.
                return RCW.Selected;
            }
            set
            {
                RCW.Selected = value;
            }
        }


		/// <summary>
		/// Get main variable information.
		/// </summary>
		/// <remarks>
		/// If variable-manager has no main-variable returns null.
		/// Write access is provided for setting the variable connection, when a new variable should be assigned.
		/// </remarks>
		[Browsable( false )]
		public IVaVariableInfo MainVariable
		{
			get
			{
				// Stays null unless the variable manager is a VariableManagerBase that has a main
				// variable.
				IVaVariableInfo returnValue = null;

				// An 'as' cast, so a manager of any other type, or none, gives null instead of
				// throwing.
				VariableManagerBase myVariableManager = this.RCW.VariableManager as VariableManagerBase;
				if (myVariableManager != null)
				{
					if (myVariableManager.MainVariable != null)
					{
						returnValue = myVariableManager.MainVariable.GetVariableInfo();
					}

				}

				return returnValue;
			}
			set 
			{
				// Assignment does not touch the manager directly; the instrument's connection
				// object performs the connection into this signal's manager.
				VariableManagerBase myVariableManager = this.RCW.VariableManager as VariableManagerBase;
				if (myVariableManager != null
					&& m_Owner != null)
				{
					// The owner's Owner is cast directly to ConnectableInstrument and throws
					// InvalidCastException if it is another type. Only the connection-object
					// lookup is a soft cast, and when it fails the value is dropped silently.
					PlotterConnectionObject connectionObject = ((ConnectableInstrument) m_Owner.Owner).ConnectionObjectInternal as PlotterConnectionObject;
					if (connectionObject != null)
						connectionObject.ConnectSignal(value, myVariableManager);
				}
			}

		}

		/// <summary>
		/// Mode of value conversion.
		/// </summary>
		/// <remarks>
		/// Sets the conversion mode for main variable and guided variables.
		/// </remarks>
		[Browsable( false )]
		public ValueConversionMode ConversionMode
		{
			get
			{
				// This default is returned when there is no variable manager or no main variable.
				ValueConversionMode returnValue = ValueConversionMode.ConvertValuesToDecimal;

				IVariableManager variableManager = this.RCW.VariableManager;
				if (variableManager != null)
				{
					// The mode is read from the main variable's adapter, while the setter writes
					// it to the manager as a whole.
					IVariableAdapter mainVariable = variableManager.MainVariable;
					if (mainVariable != null)
						returnValue = mainVariable.ValueConversionMode;
				}

				return returnValue;
			}
			set
			{
				// Only a concrete VariableManager accepts the mode; with any other manager type
				// the assignment has no effect.
				VariableManager myVManager = this.RCW.VariableManager as VariableManager;
				if (myVManager != null)
				{
					myVManager.ValueConversionMode = value;
				}
			}
		}

		/// <summary>
		/// Remove signal.
		/// </summary>
		/// <returns>Success - TRUE, FALSE otherwise.</returns>
		/// <remarks>
		/// Deletes signal from owner collection and signal and variable manager will be disposed
		/// (i.e. removed from memory).
		/// </remarks>
		[Browsable( false )]
		private bool Remove()
		{
			// The owner collection performs the removal and reports whether it succeeded.
			return this.m_Owner.Remove(this);
		}


		/// <summary>
		/// Access to the variable manager.
		/// </summary>
		/// <remarks>
		/// If a plot component is created only, this method already provides a variable manager.
		/// </remarks>
		[Browsable( false )]
		public IVariableManager VariableManager
		{
            // Read from the wrapper on each access, so the result follows whatever manager the
            // plotter currently holds.
            get { return RCW.VariableManager; }
		}


        #region Dispose
        /// <summary>
        /// Releases the COM instance.
        /// </summary>
        public virtual void Dispose()
        {
            // ReleaseComObject returns the remaining count of wrapper references. Looping until it
            // reaches zero drops every reference this process holds, so later calls through RCW
            // can no longer reach the plotter object. The IsComObject test keeps the loop from
            // running on an object that is not a COM wrapper.
            while (Marshal.IsComObject(RCW) && Marshal.ReleaseComObject(RCW) > 0)
            { ;}
        }
        #endregion


		/// <summary>
		/// Returns True if the object instance is valid.
		/// </summary>
		[Browsable(false)]
		public bool IsValid
		{
			get
			{
                // The checks run from cheapest to costliest: a missing owner or an invalid owner
                // ends the check before the collection lookup.
                if (this.m_Owner == null)
                  return false;

                if (this.m_Owner.IsValid == false)
                  return false;

                // The membership test runs only on the invoker's thread. From any other thread the
                // getter re-runs itself there.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                   return this.m_Owner.IsInCollection(this);
                }
                else
                {
                   STAInvoker.STACallWrapper<bool> myDelegate;
                   // "get_IsValid" is the accessor name of this property, so the delegate
                   // re-enters this getter on the STA thread, where InvokeRequired is false and
                   // the membership branch runs. Renaming the property without updating the string
                   // fails only at runtime.
                   myDelegate = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "get_IsValid");
                   return this.m_STAInvoker.Call<bool>(myDelegate);
                }
			}

		}


        /// <summary>
        /// Returns the name of the binary signal.
        /// </summary>
        public override string ToString()
        {
            // A signal with no name gets the localized not-connected text, for example in lists.
            // Only an exact empty string is replaced; a null name is returned as null.
            string myResult = Name;
            if (myResult == String.Empty)
            {
                myResult = Properties.Resources.NOT_CONNECTED_STRING;
            }
            return myResult;
        }
        
        /// <summary>
        /// The IBinarySignalInternal members below forward to the public properties, so setters and
        /// any virtual overrides run the same way for internal callers.
        /// </summary>
        bool IBinarySignalInternal.Active
        {
            get { return this.Active; }
            set { this.Active = value; }
        }

        bool IBinarySignalInternal.AutomaticHidePoints
        {
            get { return this.AutomaticHidePoints; }
            set { this.AutomaticHidePoints = value; }
        }

        int IBinarySignalInternal.Color
        {
            // ToOle packs red into the low byte, then green, then blue, and drops alpha. For
            // example, Color.FromArgb(255, 0, 0) becomes 255 and FromOle(255) gives red back.
            get { return System.Drawing.ColorTranslator.ToOle(this.Color); }
            set { this.Color = System.Drawing.ColorTranslator.FromOle(value); }
        }

        string IBinarySignalInternal.Description
        {
            get { return this.Description; }
        }

        bool IBinarySignalInternal.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        int IBinarySignalInternal.LineWidth
        {
            get { return this.LineWidth; }
            set { this.LineWidth = value; }
        }

        string IBinarySignalInternal.Name
        {
            get { return this.Name; }
        }

        int IBinarySignalInternal.PointSize
        {
            get { return this.PointSize; }
            set { this.PointSize = value; }
        }

        torneTec.Common.Automation.Enums.PointStyleConstants IBinarySignalInternal.PointStyle
        {
            get { return this.PointStyle; }
            set { this.PointStyle = value; }
        }

        /// <summary>
        /// Same as the private Remove: the owner collection decides and reports success.
        /// </summary>
        bool IBinarySignalInternal.Remove()
        {
            return this.m_Owner.Remove(this);
        }

        #region INavigatorInfoAccess Members
        /// <summary>
        /// Access to the navigator information.
        /// </summary>
        [Browsable(false)]
        public INavigatorInfo NavigatorInfo
        {
            get
            {
                // Always the same instance made in the constructor.
                return this.naviImpl;
            }
        }
        #endregion


        internal void PropertyChanged(string propertyIdentification)
        {
            // Case-sensitive identifiers: "Color" refreshes the navigator's color, and "Selected"
            // tells its sink that content changed. Any other identifier is ignored.
            if( propertyIdentification == "Color")
            {
                this.naviImpl.ColorChanged();
            }
            else if( propertyIdentification == "Selected" 
                && this.naviImpl.NotificationSink != null)
            {
                // Skipped when no sink is attached, so selection changes before a navigator
                // subscribes are not reported.
                this.naviImpl.NotificationSink.OnContentChanged();
            }
        }

        /// <summary>
        /// Invokes tracker select operation for this binary signal. Deselects all other signals.
        /// </summary>
        internal void SingleSelectSignal()
        {
            // Deselection comes first so that setting this signal's flag afterwards leaves it as
            // the one selected signal; the reverse order would let the deselect clear it again.
            this.m_Owner.Owner.DeselectAllSignals();
            this.Selected = true;
        }

        object IBinarySignalInternal.MainVariable
        {
            get
            {
                // Uses the automation-side interface rather than VariableManagerBase, so the value
                // is whatever object that interface exposes. It is null when there is no manager
                // or the manager lacks the interface.
                object returnValue = null;

                IVariableManager myVariableManager = this.RCW.VariableManager;
                if (myVariableManager != null)
                {
                    var myAutomationVM = myVariableManager as torneTec.Visualization.Automation.Internal.ISupportsMainVariableInternal;
                    if (myAutomationVM != null)
                    {
                        returnValue = myAutomationVM.MainVariable;
                    }
                }

                return returnValue;
            }
            set
            {
                // As with the getter, a manager without ISupportsMainVariableInternal makes the
                // assignment a silent no-op.
                IVariableManager variableManager = this.RCW.VariableManager;
                if (variableManager != null)
                {
                    var automationVM = variableManager as torneTec.Visualization.Automation.Internal.ISupportsMainVariableInternal;
                    if (automationVM != null)
                    {
                        automationVM.MainVariable = value;
                    }
                }
            }
        }

        #region IViBinarySignal Members


        /// <summary>
        /// Every IViBinarySignal member follows one pattern: route to the STA thread if needed,
        /// then inside an AutomationFlag scope require IsValid, then forward to
        /// IBinarySignalInternal.
        /// </summary>
        bool torneTec.Visualization.Automation.IViBinarySignal.Enabled
        {
            get
            {
                // False means this call is already on the invoker's thread, so the work can run
                // directly.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    // The using block disposes the flag on every exit path, including the
                    // COMException thrown below.
                    using (new AutomationFlag(true))
                    {
                        // A removed signal, or one whose owner is invalid, raises a COMException
                        // here instead of touching the plotter.
                        if (this.IsValid)
                        {
                            // Going through IBinarySignalInternal keeps one path for conversions
                            // such as Color and for virtual overrides.
                            return ((IBinarySignalInternal)this).Enabled;
                        }
                        else
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapper<bool> myDelegate;
                    // The string must equal the full accessor name of this explicit interface
                    // member. The delegate then re-enters this getter on the STA thread, and a
                    // mismatch shows up only at runtime, when CreateDelegate runs.
                    myDelegate = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViBinarySignal.get_Enabled");
                    return this.m_STAInvoker.Call<bool>(myDelegate);
                }
            }
            set
            {
                // The setter mirrors the getter: it runs directly on the invoker's thread and
                // otherwise re-sends itself with the value.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IBinarySignalInternal)this).Enabled = value;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapperVoid<bool> myDelegate;
                    // Setters use the void wrapper type, and the new value travels as Call's
                    // argument to the re-entered set accessor.
                    myDelegate = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.Visualization.Automation.IViBinarySignal.set_Enabled");
                    this.m_STAInvoker.Call<bool>(myDelegate, value);
                }
            }
        }

        bool torneTec.Visualization.Automation.IViBinarySignal.Active
        {
            get
            {
                // Same routing, scope and validity pattern as Enabled, applied to the hidden
                // Active flag.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IBinarySignalInternal)this).Active;
                        }
                        else
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapper<bool> myDelegate;
                    // Re-enters this getter by its explicit accessor name.
                    myDelegate = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViBinarySignal.get_Active");
                    return this.m_STAInvoker.Call<bool>(myDelegate);
                }
            }
            set
            {
                // Direct path when no thread switch is needed; an invalid object throws a
                // COMException.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IBinarySignalInternal)this).Active = value;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapperVoid<bool> myDelegate;
                    // The value is passed along to the re-entered set accessor.
                    myDelegate = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.Visualization.Automation.IViBinarySignal.set_Active");
                    this.m_STAInvoker.Call<bool>(myDelegate, value);
                }
            }
        }

        string torneTec.Visualization.Automation.IViBinarySignal.Name
        {
            get
            {
                // Name is read-only for automation, so only a getter follows the pattern.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IBinarySignalInternal)this).Name;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapper<string> myDelegate;
                    // The string result comes back from Call on the STA thread.
                    myDelegate = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.Visualization.Automation.IViBinarySignal.get_Name");
                    return this.m_STAInvoker.Call<string>(myDelegate);
                }
            }
        }

        string torneTec.Visualization.Automation.IViBinarySignal.Description
        {
            get 
            {
                // Description is read-only for automation and follows the same pattern.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IBinarySignalInternal)this).Description;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapper<string> myDelegate;
                    // Re-enters this getter by name on the STA thread.
                    myDelegate = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.Visualization.Automation.IViBinarySignal.get_Description");
                    return this.m_STAInvoker.Call<string>(myDelegate);
                }
            }
        }

        int torneTec.Visualization.Automation.IViBinarySignal.LineWidth
        {
            get
            {
                // The width is returned unchanged from the plotter.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IBinarySignalInternal)this).LineWidth;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapper<int> myDelegate;
                    // Re-enters the getter by its explicit accessor name.
                    myDelegate = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.Visualization.Automation.IViBinarySignal.get_LineWidth");
                    return this.m_STAInvoker.Call<int>(myDelegate);
                }
            }
            set
            {
                // No range check here; the plotter receives the value as given.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IBinarySignalInternal)this).LineWidth = value;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapperVoid<int> myDelegate;
                    // The integer value is passed through Call to the re-entered setter.
                    myDelegate = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.Visualization.Automation.IViBinarySignal.set_LineWidth");
                    this.m_STAInvoker.Call<int>(myDelegate, value);
                }
            }
        }

        torneTec.Common.Automation.Enums.PointStyleConstants torneTec.Visualization.Automation.IViBinarySignal.PointStyle
        {
            get
            {
                // The enum value needs no conversion at this level.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IBinarySignalInternal)this).PointStyle;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapper<torneTec.Common.Automation.Enums.PointStyleConstants> myDelegate;
                    // The generic wrapper type must match the property type, or the cast of the
                    // created delegate fails.
                    myDelegate = (STAInvoker.STACallWrapper<torneTec.Common.Automation.Enums.PointStyleConstants>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<torneTec.Common.Automation.Enums.PointStyleConstants>), this, "torneTec.Visualization.Automation.IViBinarySignal.get_PointStyle");
                    return this.m_STAInvoker.Call<torneTec.Common.Automation.Enums.PointStyleConstants>(myDelegate);
                }
            }
            set
            {
                // Direct path: validity check, then forward.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IBinarySignalInternal)this).PointStyle = value;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapperVoid<torneTec.Common.Automation.Enums.PointStyleConstants> myDelegate;
                    // Re-enters the enum setter by name with the value.
                    myDelegate = (STAInvoker.STACallWrapperVoid<torneTec.Common.Automation.Enums.PointStyleConstants>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<torneTec.Common.Automation.Enums.PointStyleConstants>), this, "torneTec.Visualization.Automation.IViBinarySignal.set_PointStyle");
                    this.m_STAInvoker.Call<torneTec.Common.Automation.Enums.PointStyleConstants>(myDelegate, value);
                }
            }
        }

        int torneTec.Visualization.Automation.IViBinarySignal.PointSize
        {
            get
            {
                // Same pattern for the marker size.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IBinarySignalInternal)this).PointSize;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapper<int> myDelegate;
                    // Re-enters the getter by name on the STA thread.
                    myDelegate = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.Visualization.Automation.IViBinarySignal.get_PointSize");
                    return this.m_STAInvoker.Call<int>(myDelegate);
                }
            }
            set
            {
                // Unvalidated value forwarded after the IsValid check.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IBinarySignalInternal)this).PointSize = value;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapperVoid<int> myDelegate;
                    // Re-enters the setter by name.
                    myDelegate = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.Visualization.Automation.IViBinarySignal.set_PointSize");
                    this.m_STAInvoker.Call<int>(myDelegate, value);
                }
            }
        }

        bool torneTec.Visualization.Automation.IViBinarySignal.AutomaticHidePoints
        {
            get
            {
                // Through IBinarySignalInternal this reaches the virtual AutomaticHidePoints,
                // including any override.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IBinarySignalInternal)this).AutomaticHidePoints;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapper<bool> myDelegate;
                    // Re-enters the getter by name.
                    myDelegate = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViBinarySignal.get_AutomaticHidePoints");
                    return this.m_STAInvoker.Call<bool>(myDelegate);
                }
            }
            set
            {
                // Direct path with the same scope and validity check.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IBinarySignalInternal)this).AutomaticHidePoints = value;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapperVoid<bool> myDelegate;
                    // Re-enters the setter by name with the flag value.
                    myDelegate = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.Visualization.Automation.IViBinarySignal.set_AutomaticHidePoints");
                    this.m_STAInvoker.Call<bool>(myDelegate, value);
                }
            }
        }

        int torneTec.Visualization.Automation.IViBinarySignal.Color
        {
            get
            {
                // Automation sees color as an OLE integer, for example 255 for pure red, converted
                // by the internal member.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IBinarySignalInternal)this).Color;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapper<int> myDelegate;
                    // The OLE integer is computed on the STA thread and returned.
                    myDelegate = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.Visualization.Automation.IViBinarySignal.get_Color");
                    return this.m_STAInvoker.Call<int>(myDelegate);
                }
            }
            set
            {
                // The integer is turned back into a Color by FromOle inside the internal setter.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IBinarySignalInternal)this).Color = value;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapperVoid<int> myDelegate;
                    // Re-enters the setter by name with the integer value.
                    myDelegate = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.Visualization.Automation.IViBinarySignal.set_Color");
                    this.m_STAInvoker.Call<int>(myDelegate, value);
                }
            }
        }

        object torneTec.Visualization.Automation.IViBinarySignal.MainVariable
        {
            get
            {
                // Returns whatever the manager's ISupportsMainVariableInternal exposes, or null.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IBinarySignalInternal)this).MainVariable;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapper<object> myDelegate;
                    // Re-enters the getter by name; the object result is passed back as is.
                    myDelegate = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.Visualization.Automation.IViBinarySignal.get_MainVariable");
                    return this.m_STAInvoker.Call<object>(myDelegate);
                }
            }
            set
            {
                // A manager without ISupportsMainVariableInternal ignores the value without error.
                if (!this.m_STAInvoker.InvokeRequired)
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IBinarySignalInternal)this).MainVariable = value;
                        }
                        else
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
                else
                {
                    STAInvoker.STACallWrapperVoid<object> myDelegate;
                    // Re-enters the setter by name with the variable object.
                    myDelegate = (STAInvoker.STACallWrapperVoid<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<object>), this, "torneTec.Visualization.Automation.IViBinarySignal.set_MainVariable");
                    this.m_STAInvoker.Call<object>(myDelegate, value);
                }
            }
        }

        bool torneTec.Visualization.Automation.IViBinarySignal.Remove()
        {
            // Removal follows the same pattern and returns the owner collection's success flag.
            if (!this.m_STAInvoker.InvokeRequired)
            {
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IBinarySignalInternal)this).Remove();
                    }
					else
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
            else
            {
                STAInvoker.STACallWrapper<bool> myDelegate;
                // A method rather than an accessor, so the name ends in Remove without a get_
                // prefix.
                myDelegate = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViBinarySignal.Remove");
                return this.m_STAInvoker.Call<bool>(myDelegate);
            }
        }


        #endregion

    }
}
