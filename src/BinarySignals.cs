namespace torneTec.Visualization.Instruments.Adapter {
	using System;
	using System.Runtime.InteropServices;
	using torneTec.Visualization.Layouter;
	using torneTec.PlotterLib4;
	using torneTec.Visualization.Automation;
	using torneTec.Visualization.Automation.Internal;
	using torneTec.Common.Automation;
	using System.Collections.Generic;
	using System.ComponentModel;
	using torneTec.Visualization.PropertyGrid;
	using torneTec.Visualization.Instruments.Adapter.Properties;
	/// <summary>
	/// Displays the measured values of digital signals in a table.
	/// </summary>
	/// <remarks>
	/// The BinarySignals object is a collection of \ref torneTec.Visualization.Instruments.Adapter.BinarySignal "BinarySignal" objects. You
	/// can create and remove a new BinarySignal object using the Add or Remove method. Read access via index is also permitted with the Item method. All
	/// further properties are accessed via the created object of the BinarySignal class.<br><br>
	/// <b>Note on automation:</b> The BinarySignals object can be used in scripts.
	/// </remarks>
	[ComVisible(true)]
	[ComDefaultInterface(typeof(IViBinarySignals))]
	[LocalizableDisplayName("COLLECTION_DISPLAY_STRING_BinarySignals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
	[Browsable(false)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[ClassInterface(ClassInterfaceType.None)]
	public class BinarySignals : torneTec.Visualization.Automation.IViBinarySignals, System.Collections.IEnumerable, System.IDisposable, torneTec.Visualization.Automation.Internal.IBinarySignalsInternal, torneTec.Visualization.Navigator.INavigatorInfosAccess {
		#region IViBinarySignals interface implementation

		/// <summary>
		/// Count reports the wrapper list, not RCW.Count. It is only correct while signalColl is
		/// kept in step with the plotter.
		/// </summary>
		int IViBinarySignals.Count {
			get {
				int res = 0;
				if (m_STAInvoker.InvokeRequired) {
					STAInvoker.STACallWrapper<int> callWrapper = new STAInvoker.STACallWrapper<int>(() => ((IViBinarySignals)this).Count);
					res = m_STAInvoker.Call<int>(callWrapper);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							res = ((IBinarySignalsInternal)this).Count;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
				return res;
			}
		}

		bool IViBinarySignals.XAxisVisible {
			get {
				bool res = false;
				if (m_STAInvoker.InvokeRequired) {
					STAInvoker.STACallWrapper<bool> callWrapper = new STAInvoker.STACallWrapper<bool>(() => ((IViBinarySignals)this).XAxisVisible);
					res = m_STAInvoker.Call<bool>(callWrapper);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							res = ((IBinarySignalsInternal)this).XAxisVisible;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
				return res;
			}
			set {
				if (m_STAInvoker.InvokeRequired) {
					STAInvoker.STACallWrapperVoid<bool> callWrapper = new STAInvoker.STACallWrapperVoid<bool>(v => ((IViBinarySignals)this).XAxisVisible = v);
					m_STAInvoker.Call<bool>(callWrapper, value);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							((IBinarySignalsInternal)this).XAxisVisible = value;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}

		bool IViBinarySignals.AutoSizingEnabled {
			get {
				bool res = false;
				if (m_STAInvoker.InvokeRequired) {
					STAInvoker.STACallWrapper<bool> callWrapper = new STAInvoker.STACallWrapper<bool>(() => ((IViBinarySignals)this).AutoSizingEnabled);
					res = m_STAInvoker.Call<bool>(callWrapper);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							res = ((IBinarySignalsInternal)this).AutoSizingEnabled;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
				return res;
			}
			set {
				if (m_STAInvoker.InvokeRequired) {
					STAInvoker.STACallWrapperVoid<bool> callWrapper = new STAInvoker.STACallWrapperVoid<bool>(v => ((IViBinarySignals)this).AutoSizingEnabled = v);
					m_STAInvoker.Call<bool>(callWrapper, value);
				} else {
					using (AutomationFlag flag = new AutomationFlag(true)) {
						if (IsValid) {
							((IBinarySignalsInternal)this).AutoSizingEnabled = value;
						} else {
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}

		/// <summary>
		/// The index is passed through the invoker as the wrapper's argument. The range check that
		/// throws ArgumentOutOfRangeException happens in IBinarySignalsInternal.Item on the STA
		/// thread.
		/// </summary>
		IViBinarySignal IViBinarySignals.Item(int Index) {
			IViBinarySignal res = null;
			if (m_STAInvoker.InvokeRequired) {
				STAInvoker.STACallWrapper<IViBinarySignal, int> callWrapper = new STAInvoker.STACallWrapper<IViBinarySignal, int>(((IViBinarySignals)this).Item);
				res = m_STAInvoker.Call<IViBinarySignal, int>(callWrapper, Index);
			} else {
				using (AutomationFlag flag = new AutomationFlag(true)) {
					if (IsValid) {
						res = ((IBinarySignalsInternal)this).Item(Index);
					} else {
						throw new COMException("Object is invalid.");
					}
				}
			}
			return res;
		}

		IViBinarySignal IViBinarySignals.Add() {
			IViBinarySignal res = null;
			if (m_STAInvoker.InvokeRequired) {
				STAInvoker.STACallWrapper<IViBinarySignal> callWrapper = new STAInvoker.STACallWrapper<IViBinarySignal>(((IViBinarySignals)this).Add);
				res = m_STAInvoker.Call<IViBinarySignal>(callWrapper);
			} else {
				using (AutomationFlag flag = new AutomationFlag(true)) {
					if (IsValid) {
						res = ((IBinarySignalsInternal)this).Add();
					} else {
						throw new COMException("Object is invalid.");
					}
				}
			}
			return res;
		}

		/// <summary>
		/// The enumerator is created on the STA thread and handed back to the caller as is.
		/// </summary>
		System.Collections.IEnumerator IViBinarySignals.GetEnumerator() {
			System.Collections.IEnumerator res = null;
			if (m_STAInvoker.InvokeRequired) {
				STAInvoker.STACallWrapper<System.Collections.IEnumerator> callWrapper = new STAInvoker.STACallWrapper<System.Collections.IEnumerator>(((IViBinarySignals)this).GetEnumerator);
				res = m_STAInvoker.Call<System.Collections.IEnumerator>(callWrapper);
			} else {
				using (AutomationFlag flag = new AutomationFlag(true)) {
					if (IsValid) {
						res = ((IBinarySignalsInternal)this).GetEnumerator();
					} else {
						throw new COMException("Object is invalid.");
					}
				}
			}
			return res;
		}

		#endregion

		#region internal properties
		private STAInvoker m_STAInvoker = new STAInvoker();
		private torneTec.Visualization.Instruments.Adapter.Navigator.PlotterBinarySignalsNavigatorInfos naviImpl;

		#endregion


		#region propriate private fields
		private torneTec.PlotterLib4.BinarySignals RCW = null;
		private Plotter2InstrumentAdapter m_Owner;
		/// <summary>
		/// The rule for this list is that wrapper i wraps RCW.Item(i). Remove, Insert(i) in
		/// ReInitCollection and index-based Item all rely on that order.
		/// </summary>
		private List<BinarySignal> signalColl;
		#endregion


		#region constructor

		/// <summary>
		/// Creates an instance of the BinarySignals class.
		/// </summary>
		/// <param name="RCW">Reference to the runtime callable wrapper (RCW).</param>
		/// <param name="owner">Reference to the Plotter2InstrumentAdapter object of the Plotter instrument.</param>
		public BinarySignals(torneTec.PlotterLib4.BinarySignals RCW, Plotter2InstrumentAdapter owner) {
			m_Owner = owner;
			this.RCW = RCW;
			signalColl = new List<BinarySignal>();
			// The navigator infos receive this collection. Their NotificationSink stays null until
			// something subscribes, which is why every notification below checks for null first.
			naviImpl = new Navigator.PlotterBinarySignalsNavigatorInfos(this);
		}

		#endregion

		#region public properties and methods

		/// <summary>
		/// Gets the reference to the Plotter2InstrumentAdapter object of the Plotter instrument.
		/// </summary>
		[Browsable(false)]
		public Plotter2InstrumentAdapter Owner {
			get {
				return m_Owner;
			}
		}

		/// <summary>
		/// Returns the number of the BinarySignal objects in the BinarySignals collection.
		/// </summary>
		[Browsable(false)]
		public int Count {
			get {
				return signalColl.Count;
			}
		}

		/// <summary>
		/// Gets or sets whether the X axis of signals placed in areas is visible.
		/// </summary>
		/// <remarks>
		/// <b>Note on automation:</b> This property can be used in scripts.
		/// </remarks>
		[Browsable(false)]
		public bool XAxisVisible {
			get {
				return RCW.XAxisVisible;
			}
			set {
				RCW.XAxisVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the Plotter instrument is automatically sized depending on the total number of binary signals.
		/// </summary>
		/// <remarks>
		/// <b>Note on automation:</b> This property can be used in scripts.
		/// </remarks>
		[Browsable(false)]
		public bool AutoSizingEnabled {
			get {
				return RCW.AutoSizingEnabled;
			}
			set {
				RCW.AutoSizingEnabled = value;
			}
		}

		/// <summary>
		/// Fills the collection. Creates all wrappers even for the already displayed.
		/// </summary>
		internal void Init() {
			// Wrappers are appended in plotter order. Run this only on an empty list, otherwise
			// existing wrappers are duplicated.
			for (int i = 0; i < RCW.Count; i++) {
				PlotterLib4.BinarySignal signal = RCW.Item(i);
				BinarySignal newSignal = new BinarySignal(signal, this);
				signalColl.Add(newSignal);
			}
		}

		/// <summary>
		/// Disposes all existing wrappers and fills the collection with new ones.
		/// </summary>
		internal void InitNewCollection() {
			// The dispose loop runs over a snapshot array, so the list can be cleared afterwards
			// without touching a list that is being iterated.
			BinarySignal[] oldSignals = signalColl.ToArray();

			for (int i = 0; i < oldSignals.Length; i++) {
				oldSignals[i].Dispose();
			}
			signalColl.Clear();
			// Clear must come before Init, so the new wrappers start at index 0 and keep the index
			// order.
			Init();

			// inform LNS due to collection change
			if (naviImpl.NotificationSink != null) {
				naviImpl.NotificationSink.OnCollectionChanged();
			}
		}

		/// <summary>
		/// Updates the collection assuming that only one signal was removed or added.
		/// Removes the wrapper of a deleted signal, inserts a wrapper for a new signal and reuses all other wrappers.
		/// </summary>
		internal void ReInitCollection() {
			// First pass: at most one wrapper whose COM object is no longer in the plotter is
			// disposed and dropped. The break stops after the first match, which matches the
			// one-change assumption.
			for (int i = 0; i < signalColl.Count; i++) {
				BinarySignal theBinarySignal = signalColl[i];
				if (!RcwExists(theBinarySignal)) {
					// signal deleted
					theBinarySignal.Dispose();
					signalColl.Remove(theBinarySignal);
					break;
				}
			}

			// Second pass: the first plotter signal without a wrapper gets one at the same index
			// i, keeping list and plotter order aligned. Only one signal is added per call.
			for (int i = 0; i < RCW.Count; i++) {
				torneTec.PlotterLib4.BinarySignal signal = RCW.Item(i);
				if (!WrapperExists(signal)) {
					// signal added
					torneTec.PlotterLib4.BinarySignal addedSignal = RCW.Item(i);
					BinarySignal newSignal = new BinarySignal(addedSignal, this);
					signalColl.Insert(i, newSignal);
					break;
				}
			}

			// inform LNS due to collection change.
			if (naviImpl.NotificationSink != null) {
				naviImpl.NotificationSink.OnCollectionChanged();
			}
		}

		/// <summary>
		/// Checks, if a BinarySignal is still a part of Plotter's collection.
		/// </summary>
		/// <param name="toSearch">BinarySignal to look for.</param>
		/// <returns>True if toSearch is still a part of Plotter's collection.</returns>
		private bool RcwExists(BinarySignal toSearch) {
			bool foundSignalWithRCWInPlotter = false;
			for (int i = 0; i < RCW.Count; i++) {
				// Matching is by reference equality of the RCW objects, not by any signal
				// property.
				if (RCW.Item(i) == toSearch.RCW) {
					foundSignalWithRCWInPlotter = true;
					break;
				}
			}
			return foundSignalWithRCWInPlotter;
		}

		/// <summary>
		/// Checks if a wrapper exists that refers to the given RCW.
		/// </summary>
		/// <param name="toSearch">The RCW of a binary channel.</param>
		/// <returns>True if a wrapper exists.</returns>
		private bool WrapperExists(torneTec.PlotterLib4.BinarySignal toSearch) {
			bool found = false;
			foreach (BinarySignal signal in signalColl) {
				// Same reference comparison as above. Comparing COM wrappers this way only matches
				// when the same RCW instance is returned for a signal.
				if (signal.RCW == toSearch) {
					found = true;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// Adds a binary signal to the plotter.
		/// </summary>
		/// <returns>BinarySignal object which contains all it's properties.</returns>
		/// <remarks>
		/// <seealso cref="BinarySignal"/> object contains all binary signal properties.
		/// </remarks>
		/// <example>
        /// The following example shows how to add a binary signal to the <i>Measuring</i> tab of the experiment.
        /// <code>
        ///     // Get the Plotter instrument with ControlDesk Automation objects
        ///     Plotter2 plotter = (Plotter2) CDInstances.Layout.Instruments["Plotter"];    
        ///     // Add binary signal   
        ///     BinarySignal binarySignal = plotter.BinarySignals.Add();
        /// </code>
		/// --------------------------------------------------------------------------------------------------------------------
        /// The following example adds a binary signal <i>BinarySignal1</i> in Pyton.
        /// <code>
        /// import win32com.client
        /// from win32com.client import Dispatch
        /// # Create ControlDesk WorkerBase instance.
        /// cd = win32com.client.Dispatch("CDAppWorker.CDWorkerBase")
        /// # Create CDProject instance.
        /// cdInstances = cd.CreateCDInstances("DemoProject")
        /// # Get the Plotter
        /// Plotter = cdInstances.Layout.Instruments("Plotter")
        /// 
        /// # Add binary signal
        /// binarySignal = Plotter.BinarySignals.Add()
        /// </code>
		/// --------------------------------------------------------------------------------------------------------------------
        /// The following example shows how to add a binary signal <i>BinarySignal1</i> in VBScript.
        /// <code>
        ///     ' Create CDWorker instance   
        ///     Set cd = CreateObject("CDApp.CDWorkerBase")
        ///     
        ///     ' Create CDInstances object instance   
        ///     Set cdInstances = cd.CreateCDInstances("DemoProject")
        ///   
        ///     ' Get the Plotter   
        ///     Set Plotter = cdInstances.Layout.Instruments("Plotter")
        ///     
        ///     ' Add binary signal   
        ///     Set binarySignal = Plotter.BinarySignals.Add()
        /// </code>
		/// </example>        
		public BinarySignal Add() {
			// Property-change events from the owner are locked while the plotter adds the signal
			// and the wrapper is appended here. A "Count" change reaching PropertyChanged would
			// otherwise run ReInitCollection alongside this append.
			Owner.LockPropertyChangeEvents = true;
			BinarySignal signal;
			try {
				PlotterLib4.BinarySignal s = RCW.Add();
				signal = new BinarySignal(s, this);
				signalColl.Add(signal);
			}
			finally {
				// The events are unlocked only after the wrapper is in the list, so later
				// notifications see a consistent Count; a failed add unlocks them too.
				Owner.LockPropertyChangeEvents = false;
			}

			// inform LNS due to collection change.
			if (naviImpl.NotificationSink != null) {
				naviImpl.NotificationSink.OnCollectionChanged();
			}
			return signal;
		}

		/// <summary>
		/// Removes a binary signal at the specified position index.
		/// </summary>
		/// <param name="index">Index of the signal to be removed.</param>
		/// <returns>Returns the result of removing the signal from the Plotter.</returns>
		/// <remarks>
		/// The index of the signal can be evaluated by using the BinarySignal.Index property or by traversing through binary
		/// signal collection
		/// </remarks>
		/// <example>
		/// <b>C#:</b><br>
		/// <code>
		/// private void Remove_Click(object sender, System.EventArgs e)
		/// {
		///    int removeNumber = comboBox1.SelectedIndex; 
		///    // Remove signal of index=removeNumber from the collection
		///    m_PlotterBin.Remove(removeNumber); 
		/// }
		/// </code>
		/// </example>
		public bool Remove(int index) {
			// The wrapper is disposed and removed before the plotter signal. An out-of-range index
			// throws from the list before RCW is touched. The returned bool is the plotter's result
			// only.
			signalColl[index].Dispose();
			signalColl.RemoveAt(index);
			return RCW.Remove(index);
		}

		/// <summary>
		/// Gets the BinarySignal object at the specified position index.
		/// </summary>
		/// <param name="index">Index of the signal to get.</param>
		/// <returns>Returns the specific <see cref="BinarySignal"/> of the collection.</returns>
		public BinarySignal Item(int index) {
			return signalColl[index];
		}

		/// <summary>
		/// Used for .NET languages to iterate thought the collection.
		/// </summary>
		/// <returns>Enumerator.</returns>
		public System.Collections.IEnumerator GetEnumerator() {
			// The enumerator is built over this wrapper collection, not over RCW.
			return new BinarySignalsEnumerator(this);
		}

		/// <summary>
		/// Indicates whether the object referenced is already destroyed or not
		/// </summary>
		[Browsable(false)]
		public bool IsValid {
			get {
				return m_Owner.IsValid;
			}
		}

		/// <summary>
		/// Removes a BinarySignal from the BinarySignals collection.
		/// </summary>
		/// <param name="toRemove">The BinarySignal to remove.</param>
		/// <returns>True if the signal was successfully removed.</returns>
		public bool Remove(BinarySignal toRemove) {
			bool found = false;

			// The list position i is also used as the plotter index, which relies on both
			// collections having the same order.
			for (int i = 0; i < signalColl.Count; i++) {
				if (signalColl[i] == toRemove) {
					// The wrapper is disposed and removed before the plotter call, matching
					// Remove(int). The plotter's result is not used; found only reports that the
					// wrapper was in the list.
					signalColl[i].Dispose();
					signalColl.RemoveAt(i);
					RCW.Remove(i);
					found = true;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// Checks, if a signal is already part of Plotter's collection.
		/// </summary>
		/// <param name="toFind">BinarySignal to look for.</param>
		/// <returns>True if the signal is part of Plotter's collection.</returns>
		[Browsable(false)]
		public bool IsInCollection(BinarySignal toFind) {
			bool found = false;
			// Comparison is by wrapper reference. A second wrapper around the same RCW would not
			// count as found.
			foreach (BinarySignal signal in signalColl) {
				if (signal == toFind) {
					found = true;
					break;
				}
			}
			return found;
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

		#region IBinarySignalsInternal Members

		IViBinarySignal IBinarySignalsInternal.Add() {
			return Add();
		}

		bool IBinarySignalsInternal.AutoSizingEnabled {
			get {
				return AutoSizingEnabled;
			}
			set {
				AutoSizingEnabled = value;
			}
		}

		int IBinarySignalsInternal.Count {
			get {
				return Count;
			}
		}

		System.Collections.IEnumerator IBinarySignalsInternal.GetEnumerator() {
			return GetEnumerator();
		}

		IViBinarySignal IBinarySignalsInternal.Item(int index) {
			IViBinarySignal binarySignal = null;

			// Example: with Count 3, indexes 0 to 2 are returned and 3 or -1 throws
			// ArgumentOutOfRangeException. The public Item leaves such indexes to the list's own
			// exception.
			if (index >= 0 && index < Count) {

				binarySignal = Item(index);
			} else {
				throw new ArgumentOutOfRangeException();
			}

			return binarySignal;
		}

		bool IBinarySignalsInternal.XAxisVisible {
			get {
				return XAxisVisible;
			}
			set {
				XAxisVisible = value;
			}
		}
		#endregion

		#region INavigatorInfosAccess Members

		/// <summary>
		/// You can use this property to access the instrument's navigator info collection.
		/// </summary>
		[Browsable(false)]
		public torneTec.Visualization.Navigator.INavigatorInfos NavigatorInfos {
			get {
				return naviImpl;
			}
		}
		#endregion

		/// <summary>
		/// "Count" means one signal was added or removed, so wrappers are updated incrementally and
		/// the rest are reused. "Update" disposes and rebuilds them all. Any other identifier is
		/// ignored.
		/// </summary>
		internal void PropertyChanged(string propertyIdentification) {

			switch (propertyIdentification) {
				case "Count":
					ReInitCollection();
					break;
				case "Update":
					InitNewCollection();
					break;
			}
		}
	}
}
