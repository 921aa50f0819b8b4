/*
 * Wraps a Y axis's COM signal collection in a managed list of Signal wrappers and exposes it to
 * the navigator and to automation clients. The list is filled by Init after construction. Add,
 * Remove and ReInitCollection keep it in step with the COM collection, and ReInitCollection runs
 * when PropertyChanged receives "Count". Calls through IViSignals are re-dispatched through the
 * invoker when needed, checked against IsValid, and then passed to the ISignalsInternal members,
 * which call the public ones. Dispose releases the wrappers and then the COM object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlotterLib4;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Automation.Internal;
using torneTec.Visualization.Instruments.Adapter.Navigator;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.PropertyGrid;
using torneTec.Common.Automation;

namespace torneTec.Visualization.Instruments.Adapter
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IViSignals))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [LocalizableDisplayName("COLLECTION_DISPLAY_STRING_Signals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Signals : IEnumerable, IDisposable, ISignalsInternal, INavigatorInfosAccess, IViSignals
    {
        /// <summary>
        /// The IViSignals members use this to re-run a call through the invoker when InvokeRequired
        /// is true.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        private torneTec.PlotterLib4.Signals RCW;
        private YAxis m_Owner;
        private PlotterSignalsNavigatorInfos naviImpl;
        /// <summary>
        /// Wrappers are kept in the same order as the COM items, because Item, both Remove
        /// overloads and ReInitCollection use one position for both lists.
        /// </summary>
        private System.Collections.Generic.List<Signal> signalColl;

        public Signals(torneTec.PlotterLib4.Signals RCW, YAxis owner)
        {
            m_Owner = owner;
            this.RCW = RCW;
            signalColl = new List<Signal>();
            naviImpl = new PlotterSignalsNavigatorInfos(this);
        }

        [Browsable(false)]
        public int Count
        {
            // This counts wrappers, not COM items, and the two can differ until ReInitCollection
            // has reconciled them.
            get
            {
                return (signalColl.Count);
            }
        }

        /// <summary>
        /// Appends one wrapper per COM item in COM order. The constructor leaves the list empty, so
        /// Count is zero until this runs.
        /// </summary>
        internal void Init()
        {
            for (int i = 0; i < RCW.Count; i++)
            {
                torneTec.PlotterLib4.Signal rcwSignal = RCW.Item(i);
                Signal signal = new Signal(rcwSignal, this);
                signalColl.Add(signal);
            }
        }

        /// <summary>
        /// Each call handles at most one removal and one insertion, which matches a Count change of
        /// one. Example: with COM items A, C and wrappers A, B, C, it disposes and drops B. With
        /// COM items A, X, C and wrappers A, C, it inserts a wrapper for X at index 1.
        /// </summary>
        internal void ReInitCollection()
        {
            foreach (Signal signal in signalColl)
            {
                if (!RcwExists(signal))
                {
                    signal.Dispose();
                    signalColl.Remove(signal);
                    // The loop must end right after Remove, because changing a List inside foreach
                    // makes the next iteration throw InvalidOperationException.
                    break;
                }
            }

            for (int i = 0; i < RCW.Count; i++)
            {
                if (!WrapperExists(RCW.Item(i)))
                {
                    torneTec.PlotterLib4.Signal rcwSignal = RCW.Item(i);
                    Signal signal = new Signal(rcwSignal, this);
                    // Inserting at the COM index instead of appending keeps both lists in the same
                    // order.
                    signalColl.Insert(i, signal);
                    break;
                }
            }

            // The notification is skipped when no sink is attached. Otherwise it is sent even if
            // neither loop changed anything.
            if (naviImpl.NotificationSink != null)
            {
                naviImpl.NotificationSink.OnCollectionChanged();
            }
        }

        private bool RcwExists(Signal toSearch)
        {
            bool found = false;
            int count = RCW.Count;
            for (int i = 0; i < count; i++)
            {
                // Wrappers are matched to COM items by reference, not by content.
                if (RCW.Item(i) == toSearch.RCW)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        private bool WrapperExists(torneTec.PlotterLib4.Signal toSearch)
        {
            bool found = false;
            foreach (Signal signal in signalColl)
            {
                if (signal.RCW == toSearch)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        public Signal Item(int index)
        {
            return signalColl[index];
        }

        public Signal Add()
        {
            // lock re initializing while adding a new line
            Owner.Owner.Owner.LockPropertyChangeEvents = true;
            Signal signal;
            try
            {
                torneTec.PlotterLib4.Signal rcwSignal = RCW.Add();
                signal = new Signal(rcwSignal, this);
                this.signalColl.Add(signal);
            }
            finally
            {
                // The finally block releases the lock even when RCW.Add throws. The navigator is
                // notified only after the wrapper is in the list and the lock is released.
                Owner.Owner.Owner.LockPropertyChangeEvents = false;
            }

            // call OnCollectionChanged automatically
            if (naviImpl.NotificationSink != null)
            {
                naviImpl.NotificationSink.OnCollectionChanged();
            }
            return (signal);
        }

        /// <summary>
        /// The wrapper is removed before the COM item, so an out-of-range index throws from the
        /// List and leaves the COM collection untouched. The result is whatever the COM Remove
        /// reports.
        /// </summary>
        public bool Remove(int index)
        {
            signalColl.RemoveAt(index);
            return (RCW.Remove(index));
        }

        public IEnumerator GetEnumerator()
        {
            return new SignalsEnumerator(this);
        }		

        public virtual void Dispose()
        {
            foreach (Signal signal in this.signalColl)
            {
                signal.Dispose();
            }
            m_Owner = null;
            // ReleaseComObject returns the remaining count, so the loop keeps releasing until it
            // reaches zero. For an object that is not a COM object the count starts at 0 and
            // nothing is released.
            int instanceCount = Marshal.IsComObject(RCW) ? Marshal.ReleaseComObject(RCW) : 0;
            while (instanceCount > 0)
            {
                instanceCount = Marshal.ReleaseComObject(RCW);
            }
        }
        #region Properties

        [Browsable(false)]
        public YAxis Owner
        {
            get
            {
                return m_Owner;
            }
        }
	
        #endregion

        #region Public
        /// <summary>
        /// Finds the wrapper by reference and removes the COM item at the same position, relying on
        /// the shared order. Returns false when the signal is not in this collection, and ignores
        /// what the COM Remove returns.
        /// </summary>
        public bool Remove(Signal toRemove)
        {
            bool result = false;
            for (int x = 0; x < signalColl.Count; x++)
            {
                if (toRemove == signalColl[x])
                {
                    signalColl.RemoveAt(x);
                    RCW.Remove(x);
                    result = true;
                    break;
                }
            }
            return (result);
        }
        #endregion

        #region Internal

        [Browsable(false)]
        public bool IsInCollection(Signal toFind)
        {
            bool result = false;
            foreach (Signal signal in signalColl)
            {
                if (signal == toFind)
                {
                    result = true;
                    break;
                }
            }
            return (result);
        }

        /// <summary>
        /// Validity comes entirely from the owning Y axis.
        /// </summary>
        [Browsable(false)]
        public bool IsValid
        {
            get
            {
                return m_Owner.IsValid;
            }
        }
        #endregion

        #region ISignalsInternal Members

        IViSignal ISignalsInternal.Add()
        {
            return this.Add();
        }

        int ISignalsInternal.Count
        {
            get 
            {
                return Count;
            }
        }

        IEnumerator ISignalsInternal.GetEnumerator()
        {
            return GetEnumerator();
        }

        IViSignal ISignalsInternal.Item(int Index)
        {
            IViSignal result = null;
            // Valid indexes run from 0 to Count minus 1, so on an empty collection every index
            // throws.
            if (Index >= 0 && Index < Count)
            {
                result = this.Item(Index);
            }
            else
            {
                throw new System.ArgumentOutOfRangeException();
            }
            return result;
        }
		
        #endregion

        #region INavigatorInfosAccess Members

        [Browsable(false)]
        public INavigatorInfos NavigatorInfos
        {
            get
            {
                return naviImpl;
            }
        }

        internal void PropertyChanged(string propertyIdentification)
        {
            // Only "Count" triggers reconciliation, and every other identification is ignored.
            switch (propertyIdentification)
            {
                case "Count":
                    ReInitCollection();
                    break;

                default:
                    break;
            }
        }

        #endregion

        #region IViSignals Members

        int IViSignals.Count
        {
            get 
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // CreateDelegate finds the explicit implementation by its metadata name, so
                    // this string must be the interface's full name followed by the accessor name,
                    // or an ArgumentException is thrown. The invoker then runs the delegate, which
                    // re-enters this getter.
                    STAInvoker.STACallWrapper<int> cb = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.Visualization.Automation.IViSignals.get_Count");
                    return m_STAInvoker.Call<int>(cb);
                }

                // The flag covers only the using block and is disposed even when the COMException
                // is thrown.
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ISignalsInternal)this).Count;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        IViSignal IViSignals.Item(int Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Same pattern as the Count getter, with Index passed through the invoker to the
                // re-entered call.
                STAInvoker.STACallWrapper<IViSignal, int> cb = (STAInvoker.STACallWrapper<IViSignal, int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IViSignal, int>), this, "torneTec.Visualization.Automation.IViSignals.Item");
                return m_STAInvoker.Call<IViSignal, int>(cb, Index);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((ISignalsInternal)this).Item(Index);
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        IViSignal IViSignals.Add()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The delegate re-enters this method, whose Add call sets the property-change lock
                // on the plotter.
                STAInvoker.STACallWrapper<IViSignal> cb = (STAInvoker.STACallWrapper<IViSignal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IViSignal>), this, "torneTec.Visualization.Automation.IViSignals.Add");
                return m_STAInvoker.Call<IViSignal>(cb);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((ISignalsInternal)this).Add();
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        IEnumerator IViSignals.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> cb = (STAInvoker.STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this, "torneTec.Visualization.Automation.IViSignals.GetEnumerator");
                return m_STAInvoker.Call<IEnumerator>(cb);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((ISignalsInternal)this).GetEnumerator();
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }
	
        #endregion
    }
}
