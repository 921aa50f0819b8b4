/*
 * Wraps one plotter y-axis COM object (the RCW) so it can be edited in a property grid and driven
 * through the IViYAxis automation interface. Automation calls enter through the explicit IViYAxis
 * members. Those members move to the STA thread with STAInvoker when needed, check IsValid, and
 * then forward through the explicit IYAxisInternal members to the public properties, which read or
 * write the RCW. The owning YAxes collection supplies validity through IsInCollection, performs
 * removal, and through its own owner supplies the zoom state that blocks Min and Max writes. The
 * Signals wrapper is created lazily and cached, and Dispose releases it before fully releasing the
 * RCW.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.Automation.Enums;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Automation.Internal;
using torneTec.Visualization.Instruments.Adapter.Navigator;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Visualization.Instruments.Adapter
{
	/// <summary>
	/// With ClassInterfaceType.None, COM clients get no generated class interface. They reach this
	/// object only through IViYAxis, the default interface, whose members are the explicit
	/// implementations further down.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(
	 System.Runtime.InteropServices.ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IViYAxis))]
	[LocalizableDisplayName("DISPLAY_NAME_YAxis", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
	[ComVisible( true )]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class YAxis: IViYAxis, IDisposable, IYAxisInternal, IRestrictEnumeration, INavigatorInfoAccess
	{
		/// <summary>
		/// The collection holding this axis. It is consulted for validity and removal, and its
		/// Owner gives access to the zoom state.
		/// </summary>
		private YAxes m_Owner;
		/// <summary>
		/// The wrapped COM axis. Every property and method reads or writes it, and Dispose releases
		/// it.
		/// </summary>
		private torneTec.PlotterLib4.YAxis rcw;
		/// <summary>
		/// Created once in the constructor and returned unchanged by NavigatorInfo.
		/// </summary>
		private PlotterYAxisNavigatorInfo naviImpl;

		/// <summary>
		/// Stores the RCW and owner without checking them, so neither may be null for the members
		/// that use them. Init must run afterwards for the Signals children to be set up.
		/// </summary>
		public YAxis( PlotterLib4.YAxis initRCW, YAxes owner)
		{
			m_Owner = owner;
			rcw = initRCW;
			// Passes this instance before the constructor finishes. m_STAInvoker is already set at
			// that point, because field initializers run before the constructor body.
			naviImpl = new PlotterYAxisNavigatorInfo(this);
		}

		/// <summary>
		/// Gives other classes in the assembly the raw COM object behind this wrapper.
		/// </summary>
		internal PlotterLib4.YAxis RCW
		{
			get { return rcw; }
		}

		/// <summary>
		/// Lazily created wrapper around RCW.Signals. Both Signals getters share it, and Dispose
		/// disposes it.
		/// </summary>
		Signals objSignals;

        [System.ComponentModel.Browsable(false)]
        public YAxes Owner
		{
			get{return m_Owner;}
		}				  		

        //---------------Da_IYAxisInternal.Signals start--------------
		[System.ComponentModel.Browsable(false)]
		public virtual Signals Signals
		{
			get
			{
				// When the COM axis has no signals collection, null is returned and nothing is
				// cached. A later call can therefore still create the wrapper once RCW.Signals is
				// available.
				if (RCW.Signals == null)
					return null;

				// Created on first access only. After that, the same wrapper is returned even if
				// RCW.Signals would now give a different COM object, so callers may hold on to the
				// reference.
				if (objSignals == null)
					objSignals = new Signals(RCW.Signals, this);
                return objSignals;

			}
		}
        //---------------Da_IYAxisInternal.Signals stop--------------

        //---------------Da_IViYAxis.TicFormat start--------------
        [LocalizableDisplayName("DISPLAY_NAME_YAxis_TicFormat", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [TableCellDefaultWidth(60)]
        [SortOrder(200)]
        [LocalizableDescription("DESCRIPTION_YAxis_TicFormat", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(503316529)]
        [System.ComponentModel.Editor(typeof(torneTec.Visualization.PropertyGrid.RestrictedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public TicFormatConstants TicFormat
        {
            // The COM enum value is cast straight to the adapter enum, keeping its numeric value
            // with no check.
            get { return (TicFormatConstants) RCW.TicFormat; }
            set
            {
                // A value outside the declared TicFormatConstants members never reaches COM. For
                // example, an integer cast to the enum that matches no member leaves the current
                // format in place and raises no exception.
                if (Enum.IsDefined(typeof(TicFormatConstants), value))
                    RCW.TicFormat = (PlotterLib4.TicFormatConstants)value;
            }
        }
        //---------------Da_IViYAxis.TicFormat stop--------------

        //---------------Da_IViYAxis.ScalingMode start--------------
        [LocalizableDescription("DESCRIPTION_YAxis_ScalingMode", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [SortOrder(300)]
        [HelpID(503316530)]
        [TableCellDefaultWidth(70)]
        [LocalizableDisplayName("DISPLAY_NAME_YAxis_ScalingMode", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public ScalingModeConstants ScalingMode
        {
            get { return (ScalingModeConstants) RCW.ScalingMode; }
            set
            {
                // Same rule as TicFormat: an undefined ScalingModeConstants value is dropped, and
                // the COM axis keeps its current mode.
                if (Enum.IsDefined(typeof(ScalingModeConstants), value))
                    RCW.ScalingMode = (PlotterLib4.ScalingModeConstants)value;
            }
        }
        //---------------Da_IViYAxis.ScalingMode stop--------------

        //---------------Da_IViYAxis.Max start--------------
        [TableCellDefaultWidth(50)]
        [DependencyInvokeBinding("ZoomEnabled", false)]
        [PropertyIdentifier("952C68B8-B155-4af5-8A04-599B1F26D3C3")]
        [LocalizableDisplayName("DISPLAY_NAME_YAxis_Max", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [SpinButtonIncrement("F726BC49-4F86-4439-8F29-6A4E3CF651C1", "952C68B8-B155-4af5-8A04-599B1F26D3C3", -1e300, 1e300)]
        [HelpID(503316531)]
        [SortOrder(400)]
        [LocalizableDescription("DESCRIPTION_YAxis_Max", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public double Max
        {
            // Max and Min carry identical SpinButtonIncrement arguments, naming both property
            // identifiers and the range -1e300 to 1e300. If either attribute changes, the other
            // must change with it or the pair will disagree. Reading is never blocked by zoom.
            get { return RCW.Max; }
            set
            {
                // While zoom is enabled on the plotter that owns the axis collection, writes are
                // ignored without an exception, so the zoomed range stays in place. Min applies
                // the same check.
                if (!Owner.Owner.Zoom.Enabled)
                    RCW.Max = value;
            }
        }

        /// <summary>
        /// Reports the same zoom flag that the Min and Max setters test. The
        /// DependencyInvokeBinding attributes on those two properties name this property.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool ZoomEnabled
        {
            get { return m_Owner.Owner.Zoom.Enabled; }
        }
        //---------------Da_IViYAxis.Max stop--------------

        //---------------Da_IViYAxis.Min start--------------
        [LocalizableDescription("DESCRIPTION_YAxis_Min", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [TableCellDefaultWidth(50)]
        [LocalizableDisplayName("DISPLAY_NAME_YAxis_Min", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [PropertyIdentifier("F726BC49-4F86-4439-8F29-6A4E3CF651C1")]
        [SortOrder(500)]
        [HelpID(503316532)]
        [DependencyInvokeBinding("ZoomEnabled", false)]
        [SpinButtonIncrement("F726BC49-4F86-4439-8F29-6A4E3CF651C1", "952C68B8-B155-4af5-8A04-599B1F26D3C3", -1e300, 1e300)]
        public double Min
        {
            get { return RCW.Min; }
            set
            {
                if (!Owner.Owner.Zoom.Enabled)
                    RCW.Min = value;
            }
        }
        //---------------Da_IViYAxis.Min stop--------------

        //---------------Da_IViYAxis.Label start--------------
        [TableCellDefaultWidth(90)]
        [LocalizableDescription("DESCRIPTION_YAxis_Label", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(503316533)]
        [SortOrder(600)]
        [Macros(new string[] { "{%VARIABLE%}", "{%UNIT%}" })]
        [LocalizableDisplayName("DISPLAY_NAME_YAxis_Label", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public string Label
        {
            get { return RCW.Label; }
            set { RCW.Label = value; }
        }
        //---------------Da_IViYAxis.Label stop--------------

        //---------------Da_IViYAxis.Color start--------------
        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Color Color
        {
            get
            {
                // The COM axis stores colour as an unsigned integer, and ConversionHelper
                // translates in both directions.
                return ConversionHelper.ConvertUintToColor(RCW.Color);
            }
            set
            {
                RCW.Color = ConversionHelper.ConvertColorToUint(value);
            }
        }
        //---------------Da_IViYAxis.Color stop--------------

        //---------------Da_IViYAxis.Active start--------------
        [System.ComponentModel.Browsable( false )]
        public bool Active
        {
            get { return RCW.Active; }
            set { RCW.Active = value; }
        }
        //---------------Da_IViYAxis.Active stop--------------

        //---------------Da_IViYAxis.Width start--------------
        [SortOrder(100)]
        [LocalizableDescription("DESCRIPTION_YAxis_Width", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(503316535)]
        [TableCellDefaultWidth(50)]
        [LocalizableDisplayName("DISPLAY_NAME_YAxis_Width", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public int Width
        {
            get { return RCW.Width; }
            set { RCW.Width = value; }
        }
        //---------------Da_IViYAxis.Width stop--------------

        [System.ComponentModel.Browsable(false)]        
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
        /// Tells whether the axis still belongs to its owner. Every IViYAxis member checks it
        /// before forwarding and throws a COMException when it is false.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsValid
        {
            get
            {
                bool returnVal = false;

                // If the owner itself is invalid, the axis is invalid and the collection lookup is
                // skipped.
                if (m_Owner.IsValid) 
                {
                    // Off the invoker's thread, the lambda reads IsValid again on that thread,
                    // where InvokeRequired is false. The recursion therefore ends after one hop,
                    // and the collection lookup always runs there.
                    if (m_STAInvoker.InvokeRequired)
                    {
                        Common.Automation.STAInvoker.STACallWrapper<bool> visit = () => IsValid;
                        return m_STAInvoker.Call(visit);
                    }
                    // An axis the collection no longer contains reports false even though its RCW
                    // field is unchanged.
                    returnVal = m_Owner.IsInCollection(this); 
                }

                return returnVal; 
            }
        }

        /// <summary>
        /// is called after instance creation and recursively initializes its children
        /// </summary>
        internal void Init()
        {
            // Requires RCW.Signals to be non-null, because Signals returns null in that case and
            // the result is used directly here.
            Signals.Init();
            
        }

	

		#region IYAxis Members

		/// <summary>
		/// MoveLeft, MoveRight and Rescale pass straight to the COM axis with no thread hop and no
		/// validity check; the IViYAxis versions add both. Their int results come back from COM
		/// unchanged.
		/// </summary>
		public int MoveLeft()
		{
			return RCW.MoveLeft();
		}

		public int MoveRight()
		{
			return RCW.MoveRight();
		}

		public int Rescale()
		{
			return RCW.Rescale();
		}


		#endregion

		#region IDisposable Members

		/// <summary>
		/// Disposes the cached Signals wrapper first, then releases the RCW until its COM reference
		/// count reaches zero. ReleaseComObject returns the remaining count, so with a count of 3
		/// the loop calls it three times, seeing 2, 1 and 0. For a non-COM object, the IsComObject
		/// test starts the count at 0, because ReleaseComObject throws ArgumentException on such
		/// objects. After a full release, any managed reference to the same COM object, including
		/// one taken from the RCW property, can no longer be used.
		/// </summary>
		public virtual void Dispose()
		{
			if (objSignals != null)
				objSignals.Dispose();


		    // This invocation properly shuts down the RCW
            for (int count = System.Runtime.InteropServices.Marshal.IsComObject(RCW) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(RCW) : 0;
			    count > 0;
			 	count = System.Runtime.InteropServices.Marshal.ReleaseComObject(RCW)) ;
		}

		#endregion

        internal void PropertyChanged(string propertyIdentification)
        {
        }

		#region IYAxisInternal Members

		/// <summary>
		/// These explicit IYAxisInternal members forward to the public members. As a result, the
		/// enum checks and the zoom guard on Min and Max also apply to calls arriving through
		/// IViYAxis, which reaches the COM axis only through this layer.
		/// </summary>
		bool torneTec.Visualization.Automation.Internal.IYAxisInternal.Active
		{
			get
			{
				return Active;
			}
			set
			{
				Active = value;
			}
		}

		string torneTec.Visualization.Automation.Internal.IYAxisInternal.Label
		{
			get
			{
				return Label;
			}
			set
			{
				Label = value;
			}
		}

		double torneTec.Visualization.Automation.Internal.IYAxisInternal.Max
		{
			get
			{
				return Max;
			}
			set
			{
				Max = value;
			}
		}

		double torneTec.Visualization.Automation.Internal.IYAxisInternal.Min
		{
			get
			{
				return Min;
			}
			set
			{
				Min = value;
			}
		}

		int torneTec.Visualization.Automation.Internal.IYAxisInternal.MoveLeft()
		{
			return MoveLeft();
		}

		int torneTec.Visualization.Automation.Internal.IYAxisInternal.MoveRight()
		{
			return MoveRight();
		}

		/// <summary>
		/// Removal is delegated to the owner collection. From then on, its IsInCollection answer
		/// decides IsValid for this instance.
		/// </summary>
		bool torneTec.Visualization.Automation.Internal.IYAxisInternal.Remove()
		{
			return Owner.Remove( this );
		}

		void torneTec.Visualization.Automation.Internal.IYAxisInternal.Rescale()
		{
			Rescale();
		}

		/// <summary>
		/// The casts keep the numeric value. The public setter then still drops any number its enum
		/// does not define.
		/// </summary>
		torneTec.Common.Automation.Enums.ScalingModeConstants torneTec.Visualization.Automation.Internal.IYAxisInternal.ScalingMode
		{
			get
			{
				return (torneTec.Common.Automation.Enums.ScalingModeConstants)ScalingMode;
			}
			set
			{
				ScalingMode = (ScalingModeConstants)value;
			}
		}

		torneTec.Visualization.Automation.IViSignals torneTec.Visualization.Automation.Internal.IYAxisInternal.Signals
		{
			get { return Signals; }
		}

		torneTec.Common.Automation.Enums.TicFormatConstants torneTec.Visualization.Automation.Internal.IYAxisInternal.TicFormat
		{
			get
			{
				return (torneTec.Common.Automation.Enums.TicFormatConstants)TicFormat;
			}
			set
			{
				TicFormat = (TicFormatConstants)value;
			}
		}

		int torneTec.Visualization.Automation.Internal.IYAxisInternal.Width
		{
			get
			{
				return Width;
			}
			set
			{
				Width = value;
			}
		}

		#endregion

		#region IYAxis Members

        /// <summary>
        /// Shared by IsValid and every IViYAxis member. When InvokeRequired is true, they call
        /// themselves again through Call, so the real work runs on the invoker's thread.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();

        #region IViYAxis Members

        /// <summary>
        /// Every IViYAxis member below follows the same steps. It hops to the invoker's thread if
        /// needed and holds an AutomationFlag for the duration of the call. It then checks IsValid
        /// and forwards through IYAxisInternal, or throws COMException("Object is invalid.") when
        /// the axis is no longer valid.
        /// </summary>
        torneTec.Visualization.Automation.IViSignals torneTec.Visualization.Automation.IViYAxis.Signals
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<torneTec.Visualization.Automation.IViSignals> visit = () => ((IViYAxis)this).Signals;
                    return m_STAInvoker.Call(visit);
                }

                // The using block disposes the flag on both the return path and the throw path.
                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    // This IsValid call already runs on the invoker's thread, so it does not hop
                    // again.
                    if (IsValid)
                    {
                        // May return null when the COM axis has no signals collection. Only an
                        // invalid axis raises the exception.
                        return ((IYAxisInternal)(this)).Signals;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        torneTec.Common.Automation.Enums.TicFormatConstants torneTec.Visualization.Automation.IViYAxis.TicFormat
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The casts around the wrapper convert between the interface's enum type and
                    // the type the generic wrapper uses, keeping the numeric value both ways.
                    STAInvoker.STACallWrapper<TicFormatConstants> visit = () => (TicFormatConstants)((IViYAxis)this).TicFormat;
                    return (torneTec.Common.Automation.Enums.TicFormatConstants)m_STAInvoker.Call(visit);
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IYAxisInternal)(this)).TicFormat;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Call receives the value together with the lambda, which assigns it through
                    // this same setter on the invoker's thread. The return then skips the local
                    // path so the value is written only once.
                    STAInvoker.STACallWrapperVoid<TicFormatConstants> visit = newValue => ((IViYAxis)this).TicFormat = (torneTec.Common.Automation.Enums.TicFormatConstants)newValue;
                    m_STAInvoker.Call(visit, (TicFormatConstants)value);
                    return;
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IYAxisInternal)(this)).TicFormat = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        torneTec.Common.Automation.Enums.ScalingModeConstants torneTec.Visualization.Automation.IViYAxis.ScalingMode
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ScalingModeConstants> visit = () => (ScalingModeConstants)((IViYAxis)this).ScalingMode;
                    return (torneTec.Common.Automation.Enums.ScalingModeConstants)m_STAInvoker.Call(visit);
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IYAxisInternal)(this)).ScalingMode;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<ScalingModeConstants> visit = newValue => ((IViYAxis)this).ScalingMode = (torneTec.Common.Automation.Enums.ScalingModeConstants)newValue;
                    m_STAInvoker.Call(visit, (ScalingModeConstants)value);
                    return;
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IYAxisInternal)(this)).ScalingMode = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        double torneTec.Visualization.Automation.IViYAxis.Max
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> visit = () => ((IViYAxis)this).Max;
                    return m_STAInvoker.Call(visit);
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IYAxisInternal)(this)).Max;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // A Max written through this path is still discarded while zoom is enabled,
                    // with no exception, because the call ends at the public setter's zoom check.
                    STAInvoker.STACallWrapperVoid<double> visit = newValue => ((IViYAxis)this).Max = newValue;
                    m_STAInvoker.Call(visit, value);
                    return;
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IYAxisInternal)(this)).Max = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        double torneTec.Visualization.Automation.IViYAxis.Min
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> visit = () => ((IViYAxis)this).Min;
                    return m_STAInvoker.Call(visit);
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IYAxisInternal)(this)).Min;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The same holds for Min: the zoom guard in the public setter applies after
                    // the hop.
                    STAInvoker.STACallWrapperVoid<double> visit = newValue => ((IViYAxis)this).Min = newValue;
                    m_STAInvoker.Call(visit, value);
                    return;
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IYAxisInternal)(this)).Min = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Label, Width and Active are forwarded without any null or range check at any layer, so
        /// the COM axis receives exactly what the caller passed.
        /// </summary>
        string torneTec.Visualization.Automation.IViYAxis.Label
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> visit = () => ((IViYAxis)this).Label;
                    return m_STAInvoker.Call(visit);
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IYAxisInternal)(this)).Label;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> visit = newValue => ((IViYAxis)this).Label = newValue;
                    m_STAInvoker.Call(visit, value);
                    return;
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IYAxisInternal)(this)).Label = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        bool torneTec.Visualization.Automation.IViYAxis.Active
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> visit = () => ((IViYAxis)this).Active;
                    return m_STAInvoker.Call(visit);
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IYAxisInternal)(this)).Active;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> visit = newValue => ((IViYAxis)this).Active = newValue;
                    m_STAInvoker.Call(visit, value);
                    return;
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IYAxisInternal)(this)).Active = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        int torneTec.Visualization.Automation.IViYAxis.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> visit = () => ((IViYAxis)this).Width;
                    return m_STAInvoker.Call(visit);
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IYAxisInternal)(this)).Width;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> visit = newValue => ((IViYAxis)this).Width = newValue;
                    m_STAInvoker.Call(visit, value);
                    return;
                }

                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IYAxisInternal)(this)).Width = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        int torneTec.Visualization.Automation.IViYAxis.MoveLeft()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The method group itself is wrapped, so MoveLeft is repeated on the invoker's
                // thread and its int result is returned unchanged.
                STAInvoker.STACallWrapper<int> visit = ((IViYAxis)this).MoveLeft;
                return m_STAInvoker.Call(visit);
            }

            using (AutomationFlag flag = new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IYAxisInternal)(this)).MoveLeft();
                }
                throw new COMException("Object is invalid.");
            }
        }

        int torneTec.Visualization.Automation.IViYAxis.MoveRight()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<int> visit = ((IViYAxis)this).MoveRight;
                return m_STAInvoker.Call(visit);
            }

            using (AutomationFlag flag = new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IYAxisInternal)(this)).MoveRight();
                }
                throw new COMException("Object is invalid.");
            }
        }

        void torneTec.Visualization.Automation.IViYAxis.Rescale()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The int returned by the COM axis is discarded here, because
                // IYAxisInternal.Rescale is void. Only the public Rescale returns it.
                STAInvoker.STACallWrapperVoid visit = ((IViYAxis)this).Rescale;
                m_STAInvoker.Call(visit);
                return;
            }

            using (AutomationFlag flag = new AutomationFlag(true))
            {
                if (IsValid)
                {
                    ((IYAxisInternal)(this)).Rescale();
                }
                else
                {
                    throw new COMException("Object is invalid.");
                }
            }
        }

        bool torneTec.Visualization.Automation.IViYAxis.Remove()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> visit = ((IViYAxis)this).Remove;
                return m_STAInvoker.Call(visit);
            }

            using (AutomationFlag flag = new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // Returns the owner's result. Once the owner no longer lists this instance,
                    // later IViYAxis calls on this object throw the invalid-object COMException.
                    return ((IYAxisInternal)(this)).Remove();
                }
                throw new COMException("Object is invalid.");
            }
        }

        #endregion

        #endregion

        #region IRestrictEnumeration Members

        /// <summary>
        /// Implements the IRestrictEnumeration check. TicFormatConstants.tfcHours is the only value
        /// rejected; every other value returns true. propertyName and enumType are not consulted,
        /// and enumValue is always cast to TicFormatConstants.
        /// </summary>
        public bool IsValidEnumValue(string propertyName, Type enumType, object enumValue)
        {
            bool returnValue = true;

            if ((((TicFormatConstants)enumValue == TicFormatConstants.tfcHours))) 
                returnValue = false;
           
            return returnValue;
        }
        #endregion

        #region INavigatorInfoAccess Members

        [System.ComponentModel.Browsable(false)]
        public INavigatorInfo NavigatorInfo
        {
            // Always the same instance created in the constructor, which received this axis.
            get { return naviImpl; }
        }

        #endregion
    }
}
