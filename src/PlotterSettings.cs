namespace torneTec.Visualization.Instruments.Adapter {
	using System;
	using System.Runtime.InteropServices;
	using torneTec.Visualization.Layouter;
	using torneTec.PlotterLib4;
	using torneTec.Visualization.Automation;
	using torneTec.Visualization.Automation.Internal;
	using torneTec.Common.Automation;
	using System.ComponentModel;
   using torneTec.Visualization.PropertyGrid;
	using System.Resources;


	/// <summary>
	/// You never have to create an object of this class. An instance of the class is
	/// automatically created if you create a Plotter instrument.<br>
	/// You can use the object in a Plotter instrument with the TimeNavigation property of the class
	/// Plotter. TimeNavigation permits to easily navigate over the plotted signals.
	/// </summary>
	/// <remarks>
	/// The PlotterSettings object can be used in scripts.
	/// </remarks>
   [ComVisible(true)]
   [ComDefaultInterface(typeof(IViPlotterSettings))]
   [TypeConverter(typeof(ExpandableObjectConverter))]
   [ClassInterface(ClassInterfaceType.None)]
	public class PlotterSettings : IViPlotterSettings, IDisposable, IPlotterSettingsInternal {
		/// <summary>
		/// Every public property reads or writes straight through this COM object on the calling
		/// thread. Only the IViPlotterSettings members route the call to the STA thread first.
		/// </summary>
		torneTec.PlotterLib4.PlotterSettings RCW = null;
		private Plotter2InstrumentAdapter m_Owner;
		/// <summary>
		/// Each wrapper has its own invoker. InvokeRequired decides whether a script call must be
		/// marshalled before it can touch RCW.
		/// </summary>
		private STAInvoker m_STAInvoker = new STAInvoker();


		/// <summary>
		/// Creates an instance of the PlotterSettings class.
		/// </summary>
		/// <param name="RCW">Reference to the runtime callable wrapper (RCW).</param>
		/// <param name="owner">Reference to the Plotter2InstrumentAdapter object of the Plotter instrument.</param>
		public PlotterSettings(torneTec.PlotterLib4.PlotterSettings RCW, Plotter2InstrumentAdapter owner) {
			m_Owner = owner;
			this.RCW = RCW;
		}


		#region IViPlotterSettings Members

		/// <summary>
		/// See VisibleTimeRange property of PlotterSettings class.
		/// </summary>
		double IViPlotterSettings.VisibleTimeRange {
			get {
				double res = 0;
				// On a foreign thread the same explicit member is queued again on the STA thread.
				// There it takes the else branch, so the validity check and the automation flag
				// always run on the STA thread.
				if (m_STAInvoker.InvokeRequired) {
					// The lambda calls back through IViPlotterSettings rather than the public
					// property. Calling the public property would skip the IsValid check on the
					// STA side.
					STAInvoker.STACallWrapper<double> callWrapper = new STAInvoker.STACallWrapper<double>(() => ((IViPlotterSettings)this).VisibleTimeRange);
					res = m_STAInvoker.Call<double>(callWrapper);
				} else {
					// The flag is scoped by using, so it is reset even when the COMException below
					// is thrown.
					using (AutomationFlag flag = new AutomationFlag(true)) {
						// Validity comes from the owning adapter, not from this object. Once the
						// owner reports invalid, every automation call fails with a COMException
						// instead of reaching RCW.
						if (IsValid) {
							// This goes through IPlotterSettingsInternal, which forwards to the
							// public property and so to RCW.
							res = ((IPlotterSettingsInternal)this).VisibleTimeRange;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
				return res;
			}
			set {
				if (m_STAInvoker.InvokeRequired) {
					// Setters pass the value as the argument of the wrapper instead of capturing
					// it. Call returns nothing useful here.
					STAInvoker.STACallWrapperVoid<double> callWrapper = new STAInvoker.STACallWrapperVoid<double>(v => ((IViPlotterSettings)this).VisibleTimeRange = v);
					m_STAInvoker.Call<double>(callWrapper, value);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							((IPlotterSettingsInternal)this).VisibleTimeRange = value;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}


		/// <summary>
		/// See LastVisibleTimeValue property of PlotterSettings class.
		/// </summary>
		double IViPlotterSettings.LastVisibleTimeValue {
			get {
				double res = 0;
				if (m_STAInvoker.InvokeRequired) {
					STAInvoker.STACallWrapper<double> callWrapper = new STAInvoker.STACallWrapper<double>(() => ((IViPlotterSettings)this).LastVisibleTimeValue);
					res = m_STAInvoker.Call<double>(callWrapper);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							res = ((IPlotterSettingsInternal)this).LastVisibleTimeValue;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
				return res;
			}
			set {
				if (m_STAInvoker.InvokeRequired) {
					STAInvoker.STACallWrapperVoid<double> callWrapper = new STAInvoker.STACallWrapperVoid<double>(v => ((IViPlotterSettings)this).LastVisibleTimeValue = v);
					m_STAInvoker.Call<double>(callWrapper, value);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							((IPlotterSettingsInternal)this).LastVisibleTimeValue = value;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}


		/// <summary>
		/// See CompleteTimeNavigationRangeVisible property of PlotterSettings class.
		/// </summary>
		bool IViPlotterSettings.CompleteTimeNavigationRangeVisible {
			get {
				bool res = false;
				if (m_STAInvoker.InvokeRequired) {
					STAInvoker.STACallWrapper<bool> callWrapper = new STAInvoker.STACallWrapper<bool>(() => ((IViPlotterSettings)this).CompleteTimeNavigationRangeVisible);
					res = m_STAInvoker.Call<bool>(callWrapper);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							res = ((IPlotterSettingsInternal)this).CompleteTimeNavigationRangeVisible;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
				return res;
			}
			set {
				if (m_STAInvoker.InvokeRequired) {
					STAInvoker.STACallWrapperVoid<bool> callWrapper = new STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterSettings)this).CompleteTimeNavigationRangeVisible = v);
					m_STAInvoker.Call<bool>(callWrapper, value);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							((IPlotterSettingsInternal)this).CompleteTimeNavigationRangeVisible = value;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}


		/// <summary>
		/// See FirstVisibleTimeValue property of PlotterSettings class.
		/// </summary>
		double IViPlotterSettings.FirstVisibleTimeValue {
			// FirstVisibleTimeValue is read-only in every layer: automation, internal interface
			// and public property.
			get {
				double res = 0;
				if (m_STAInvoker.InvokeRequired) {
					STAInvoker.STACallWrapper<double> callWrapper = new STAInvoker.STACallWrapper<double>(() => ((IViPlotterSettings)this).FirstVisibleTimeValue);
					res = m_STAInvoker.Call<double>(callWrapper);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							res = ((IPlotterSettingsInternal)this).FirstVisibleTimeValue;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
				return res;
			}
		}

		/// <summary>
		/// See SynchronizedEnabled property of PlotterSettings class.
		/// </summary>
		bool IViPlotterSettings.SynchronizedEnabled {
			get {
				bool res = false;
				if (m_STAInvoker.InvokeRequired) {
					STAInvoker.STACallWrapper<bool> callWrapper = new STAInvoker.STACallWrapper<bool>(() => ((IViPlotterSettings)this).SynchronizedEnabled);
					res = m_STAInvoker.Call<bool>(callWrapper);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							res = ((IPlotterSettingsInternal)this).SynchronizedEnabled;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
				return res;
			}
			set {
				if (m_STAInvoker.InvokeRequired) {
					STAInvoker.STACallWrapperVoid<bool> callWrapper = new STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterSettings)this).SynchronizedEnabled = v);
					m_STAInvoker.Call<bool>(callWrapper, value);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							((IPlotterSettingsInternal)this).SynchronizedEnabled = value;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}

		#endregion


		#region public properties
		/// <summary>
		/// This property transfers or returns the time range of the visible curve section.
		/// </summary>
		[Browsable(false)]
		public double VisibleTimeRange {
			get {
				return RCW.VisibleTimeRange;
			}

			set {
				RCW.VisibleTimeRange = value;
			}
		}


		/// <summary>
		/// Gets or sets whether the Plotter redraws its display.
		/// </summary>
		[Browsable(false)]
		public bool RedrawEnabled {
			get {
				return RCW.RedrawEnabled;
			}
			set {
				RCW.RedrawEnabled = value;
			}
		}


		/// <summary>
		/// You can transfer or return the time stamp of the last visible value of a signal.
		/// </summary>
		[Browsable(false)]
		public double LastVisibleTimeValue {
			get {
				return RCW.LastVisibleTimeValue;
			}
			set {
				RCW.LastVisibleTimeValue = value;
			}
		}


		/// <summary>
		/// You can transfer or return whether the set time navigation range is permanently visible when setting the
		/// visible time range.
		/// </summary>
		[Browsable(false)]
		public bool CompleteTimeNavigationRangeVisible {
			get {
				return RCW.CompleteTimeNavigationRangeVisible;
			}
			set {
				RCW.CompleteTimeNavigationRangeVisible = value;
			}
		}

		/// <summary>
		/// This property returns the time stamp of the first visible value of a signal.
		/// </summary>
		[Browsable(false)]
		public double FirstVisibleTimeValue {
			get {
				return RCW.FirstVisibleTimeValue;
			}
		}

		/// <summary>
		/// Sets the min. time navigation range. This range is valid for all plotted signals.
		/// </summary>
		[Browsable(false)]
		public double TimeNavigationRangeMin {
			get {
				return RCW.TimeNavigationRangeMin;
			}
			set {
				RCW.TimeNavigationRangeMin = value;
			}
		}

		/// <summary>
		/// Sets the max. time navigation range. This range is valid for all plotted signals.
		/// </summary>
		[Browsable(false)]
		public double TimeNavigationRangeMax {
			get {
				return RCW.TimeNavigationRangeMax;
			}
			set {
				RCW.TimeNavigationRangeMax = value;
			}
		}


		/// <summary>
		/// You can read and change whether the Plotter is the linked master Plotter and
		/// transfers its synchronization setting to the linked slave Plotter.
		/// </summary>
		[Browsable(false)]
		public bool SynchronizedEnabled {
			get {
				return RCW.SynchronizedEnabled;
			}
			set {
				RCW.SynchronizedEnabled = value;
			}
		}

		/// <summary>
		/// You can read and change whether data of the measurement are updated in Plotter.
		/// </summary>
		[Browsable(false)]
		public bool UpdateEnabled {
			get {
				return RCW.UpdateEnabled;
			}
			set {
				RCW.UpdateEnabled = value;
			}
		}
		#endregion

		/// <summary>
		/// Indicates whether the object referenced is already destroyed or not
		/// </summary>
		public bool IsValid {
			// This reflects only the owner's state. It does not change after Dispose has released
			// RCW.
			get {
				return m_Owner.IsValid;
			}
		}


		#region internal methods

		/// <summary>
		/// Gets the RCW object of the type PlotterSettings class.
		/// </summary>
		/// <returns>Returns the RCW object.</returns>
		internal torneTec.PlotterLib4.PlotterSettings GetRCW() {
			// The same COM object is returned, not a copy, so releasing it elsewhere also affects
			// this wrapper.
			return RCW;
		}
		#endregion


		#region IDisposable Members

		/// <summary>
		/// Releases the COM object.
		/// </summary>
		public virtual void Dispose() {
			while (Marshal.IsComObject(RCW) && Marshal.ReleaseComObject(RCW) > 0);
		}
		#endregion


		#region IPlotterSettingsInternal Members

		/// <summary>
		/// These members are the unchecked path used by the automation members after the thread and
		/// validity checks. They simply forward to the public properties.
		/// </summary>
		bool IPlotterSettingsInternal.CompleteTimeNavigationRangeVisible {
			get {
				return CompleteTimeNavigationRangeVisible;
			}
			set {
				CompleteTimeNavigationRangeVisible = value;
			}
		}

		double IPlotterSettingsInternal.FirstVisibleTimeValue {
			get {
				return FirstVisibleTimeValue;
			}
		}

		double IPlotterSettingsInternal.LastVisibleTimeValue {
			get {
				return LastVisibleTimeValue;
			}
			set {
				LastVisibleTimeValue = value;
			}
		}

		bool IPlotterSettingsInternal.SynchronizedEnabled {
			get {
				return SynchronizedEnabled;
			}
			set {
				SynchronizedEnabled = value;
			}
		}

		double IPlotterSettingsInternal.VisibleTimeRange {
			get {
				return VisibleTimeRange;
			}
			set {
				VisibleTimeRange = value;
			}
		}

		#endregion
	}
}
