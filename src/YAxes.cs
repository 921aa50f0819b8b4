/*
 * Wraps a native plotter Y-axis collection (the RCW field) in a managed list of YAxis wrappers and
 * exposes it to automation through IViYAxes. Each IViYAxes member first asks the STAInvoker
 * whether it must be marshalled; if so it re-runs itself through a delegate on the invoker,
 * otherwise it holds an AutomationFlag, checks that the owning instrument is valid and forwards to
 * the IYAxesInternal implementation, which calls the public members. ActiveAxisIndex, StackedView,
 * ActiveSignalIndex and Font go straight to the RCW, but Count, Item and ActiveAxis read the
 * wrapper list, so the list has to stay aligned with the RCW index by index. Init builds the
 * wrappers, InitNewCollection rebuilds them and ReInitCollection patches them, the last two being
 * driven by PropertyChanged and each ending with a navigator notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.Visualization.Automation;
using torneTec.Visualization.PropertyGrid;
using System.Xml.Serialization;
using System.Drawing;
using torneTec.PlotterLib4;
using torneTec.Visualization.Layouter;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.Instruments.Adapter.Navigator;
using torneTec.Visualization.Instruments.Adapter.DragAndDrop;
using torneTec.Visualization.Instruments.Adapter.Properties;
using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.Visualization.Automation.Internal;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// Axes collection object
    /// </summary>
    [ComDefaultInterface(typeof(IViYAxes))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [LocalizableDisplayName("COLLECTION_DISPLAY_STRING_YAxes", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
    public class YAxes : IViYAxes, IEnumerable, IDisposable, IYAxesInternal
    {
        /// <summary>
        /// Owner object reference
        /// </summary>
        private Plotter2InstrumentAdapter m_Owner;

        /// <summary>
        /// RCW object
        /// </summary>
        private torneTec.PlotterLib4.YAxes RCW;

        /// <summary>
        /// Internal storage for YAxis wrapper objects
        /// </summary>
        private List<YAxis> axisColl;

        /// <summary>
        /// Object providing access to the Windows functionality for core object to core object dialogs
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region interface IViYAxes
        /// <summary>
        /// Number of axis
        /// </summary>
        int IViYAxes.Count
        {
            // Marshalled calls bind a delegate to this very accessor by name and run it through
            // the invoker, so the actual work happens in the else branch of that second call.
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // The string has to equal the metadata name of the explicit implementation,
                    // namespace and interface included; renaming either makes the lookup fail, and
                    // a mismatch only shows up at run time when CreateDelegate cannot bind.
                    STACallWrapper<int> c = (STACallWrapper<int>)Delegate.CreateDelegate(typeof(STACallWrapper<int>), this, "torneTec.Visualization.Automation.IViYAxes.get_Count");
                    return m_STAInvoker.Call<int>(c);
                }
                else
                {
                    // The using block keeps the AutomationFlag alive for exactly the duration of
                    // the forwarded call and disposes it on both return and exception.
                    using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        // Once the owning instrument reports itself invalid, every automation
                        // member fails with a COMException instead of touching the wrapper list or
                        // the RCW.
                        if (this.IsValid == true)
                        {
                            // The cast selects the explicit IYAxesInternal member, which returns
                            // the wrapper list count rather than the native RCW count.
                            return ((IYAxesInternal)this).Count;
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
        /// Actual active axis
        /// </summary>
        IViYAxis IViYAxes.ActiveAxis
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // Same marshalling scheme as Count, with the return type IViYAxis carried
                    // through the generic wrapper.
                    STACallWrapper<IViYAxis> c = (STACallWrapper<IViYAxis>)Delegate.CreateDelegate(typeof(STACallWrapper<IViYAxis>), this, "torneTec.Visualization.Automation.IViYAxes.get_ActiveAxis");
                    return m_STAInvoker.Call<IViYAxis>(c);
                }
                else
                {
                    using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        if (this.IsValid == true)
                        {
                            // Resolves the native active index against the wrapper list, so an
                            // index the list does not hold ends in the list indexer's
                            // ArgumentOutOfRangeException.
                            return ((IYAxesInternal)this).ActiveAxis;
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
        /// Index of the actual active axis
        /// </summary>
        int IViYAxes.ActiveAxisIndex
        {
            set
            {
                    
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // Setters use the void wrapper type and bind to the set_ accessor name; the
                    // new value is passed on as the delegate's argument.
                    STACallWrapperVoid<int> c = (STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STACallWrapperVoid<int>), this, "torneTec.Visualization.Automation.IViYAxes.set_ActiveAxisIndex");
                    m_STAInvoker.Call<int>(c, value);
                }
                else
                {
                    using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        // The value reaches the RCW unchecked, through the internal and then the
                        // public property; no range check is made on this side.
                        if (this.IsValid == true)
                        {
                            ((IYAxesInternal)this).ActiveAxisIndex = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // The getter reads the index straight from the RCW, not from the wrapper list.
                    STACallWrapper<int> c = (STACallWrapper<int>)Delegate.CreateDelegate(typeof(STACallWrapper<int>), this, "torneTec.Visualization.Automation.IViYAxes.get_ActiveAxisIndex");
                    return m_STAInvoker.Call<int>(c);
                }
                else
                {
                    using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        if (this.IsValid == true)
                        {
                            return ((IYAxesInternal)this).ActiveAxisIndex;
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
        /// Sets or returns whether the currently active signal gets highlighted
        /// </summary>
        bool IViYAxes.ActiveSignalHighlighted
        {
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // Same marshalling scheme as the other setters, with a bool argument.
                    STACallWrapperVoid<bool> c = (STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STACallWrapperVoid<bool>), this, "torneTec.Visualization.Automation.IViYAxes.set_ActiveSignalHighlighted");
                    m_STAInvoker.Call<bool>(c, value);
                }
                else
                {
                    using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        if (this.IsValid == true)
                        {
                            ((IYAxesInternal)this).ActiveSignalHighlighted = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<bool> c = (STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViYAxes.get_ActiveSignalHighlighted");
                    return m_STAInvoker.Call<bool>(c);
                }
                else
                {
                    using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        if (this.IsValid == true)
                        {
                            return ((IYAxesInternal)this).ActiveSignalHighlighted;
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
        /// Determines whether the axes are shown in stacked mode or not
        /// </summary>
        bool IViYAxes.StackedView
        {
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // The stacked-view flag is also exposed to the property grid through the
                    // public StackedView property, and both paths write the same RCW value.
                    STACallWrapperVoid<bool> c = (STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STACallWrapperVoid<bool>), this, "torneTec.Visualization.Automation.IViYAxes.set_StackedView");
                    m_STAInvoker.Call<bool>(c, value);
                }
                else
                {
                    using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        if (this.IsValid == true)
                        {
                            ((IYAxesInternal)this).StackedView = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<bool> c = (STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STACallWrapper<bool>), this, "torneTec.Visualization.Automation.IViYAxes.get_StackedView");
                    return m_STAInvoker.Call<bool>(c);
                }
                else
                {
                    using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        if (this.IsValid == true)
                        {
                            // Returns whatever the RCW currently reports, so a change made on the
                            // native side is seen here at once.
                            return ((IYAxesInternal)this).StackedView;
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
        /// Return signal index depending on position and axis
        /// </summary>
        int IViYAxes.ActiveSignalIndex
        {
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapperVoid<int> c = (STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STACallWrapperVoid<int>), this, "torneTec.Visualization.Automation.IViYAxes.set_ActiveSignalIndex");
                    // The generic type argument is inferred as int from the delegate, matching the
                    // explicit form used by the other setters.
                    m_STAInvoker.Call(c, value);
                }
                else
                {
                    using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        if (this.IsValid == true)
                        {
                            ((IYAxesInternal)this).ActiveSignalIndex = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<int> c = (STACallWrapper<int>)Delegate.CreateDelegate(typeof(STACallWrapper<int>), this, "torneTec.Visualization.Automation.IViYAxes.get_ActiveSignalIndex");
                    return m_STAInvoker.Call<int>(c);
                }
                else
                {
                    using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        if (this.IsValid == true)
                        {
                            // The signal index is passed through without being checked against the
                            // active axis or its signals.
                            return ((IYAxesInternal)this).ActiveSignalIndex;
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
        /// Return YAxe with specified id
        /// </summary>
        /// <param name="Index">Index of the YAxis</param>
        /// <returns>YAxis</returns>
        IViYAxis IViYAxes.Item(int Index)
        {
            if (m_STAInvoker.InvokeRequired == true)
            {
                // Item is an ordinary method, so the delegate is created from the method group of
                // the explicit implementation instead of by a name string.
                STACallWrapper<IViYAxis, int> c = new STACallWrapper<IViYAxis, int>(((IViYAxes)this).Item);
                return m_STAInvoker.Call<IViYAxis, int>(c, Index);
            }
            else
            {
                using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid == true)
                    {
                        // The internal Item checks the range first, so an index below zero or at
                        // or above Count raises ArgumentOutOfRangeException before the list is
                        // touched.
                        return ((IYAxesInternal)this).Item(Index);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new YAxis to the collection.
        /// In single-axis view mode new axis will not have any visible effects.
        /// </summary>
        /// <returns>The new YAxis</returns>
        IViYAxis IViYAxes.Add()
        {
            if (m_STAInvoker.InvokeRequired == true)
            {
                // Like Item, Add binds the explicit implementation directly and re-runs it on the
                // invoker.
                STACallWrapper<IViYAxis> c = new STACallWrapper<IViYAxis>(((IViYAxes)this).Add);
                return m_STAInvoker.Call<IViYAxis>(c);
            }
            else
            {
                using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid == true)
                    {
                        // Creates the native axis and its wrapper in one step, so Count has grown
                        // by one when this returns.
                        return ((IYAxesInternal)this).Add();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// GetEnumerator method
        /// </summary>
        /// <returns>IEnumerator</returns>
        IEnumerator IViYAxes.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired == true)
            {
                // The enumerator returned is a YAxesEnumerator over this collection, created on
                // the invoker when marshalling is required.
                STACallWrapper<IEnumerator> c = new STACallWrapper<IEnumerator>(((IViYAxes)this).GetEnumerator);
                return m_STAInvoker.Call<IEnumerator>(c);
            }
            else
            {
                using (torneTec.Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid == true)
                    {
                        return ((IYAxesInternal)this).GetEnumerator();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        #endregion


        #region constructor/destructor
        /// <summary>
        /// Basisinitkonstruktor
        /// </summary>
        public YAxes(torneTec.PlotterLib4.YAxes RCW, Plotter2InstrumentAdapter owner)
        {
            // The wrapper list starts empty and Count reports zero until Init fills it from the
            // RCW.
            this.m_Owner = owner;
            this.RCW = RCW;
            this.axisColl = new List<YAxis>();
        }
        #endregion

        #region interface IYAxes
        /// <summary>
        /// Owner
        /// </summary>
        [Browsable(false)]
        public Plotter2InstrumentAdapter Owner
        {
            get
            {
                return m_Owner;
            }
        }

        /// <summary>
        /// Number of axis
        /// </summary>
        [Browsable(false)]
        public int Count
        {
            get
            {
                // Counts wrappers, not native axes; the two agree only while the list is kept in
                // sync with the RCW.
                return axisColl.Count;
            }
        }

        /// <summary>
        /// Standard font of all child objects
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Font Font
        {
            get
            {
                // The font is converted between the native and the managed form on every access;
                // nothing is cached in this class.
                return ConversionHelper.ConvertNativeFontToManagedFont(RCW.Font);
            }
            set
            {
                RCW.Font = ConversionHelper.ConvertManagedFontToNativeIFontDisp(value);
            }
        }

        /// <summary>
        /// The currently active axis
        /// </summary>
        [Browsable(false)]
        public YAxis ActiveAxis
        {
            get
            {
                // Relies on the list order matching the RCW, because the native active index is
                // used directly as a list position.
                return this.Item(this.ActiveAxisIndex);
            }
        }
        #endregion interface IYAxes

        #region interface IYAxesExt
        /// <summary>
        /// Index number of active axis 
        /// </summary>
        [Browsable(false)]
        public int ActiveAxisIndex
        {
            set
            {
                // Written straight to the RCW without a range check against Count.
                RCW.ActiveAxisIndex = value;
            }
            get
            {
                return RCW.ActiveAxisIndex;
            }
        }

        /// <summary>
        /// Sets or returns whether the currently active signal gets highlighted
        /// </summary>
        [Browsable(false)]
        public bool ActiveSignalHighlighted
        {
            set
            {
                RCW.ActiveSignalHighlighted = value;
            }
            get
            {
                return RCW.ActiveSignalHighlighted;
            }
        }

        /// <summary>
        /// Determines whether the axes are shown in stacked mode or not
        /// </summary>
        [LocalizableDescription("DESCRIPTION_YAxes_StackedView", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDisplayName("DISPLAY_NAME_YAxes_StackedView", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(503316487)]
        [SortOrder(1000)]
        public bool StackedView
        {
            set
            {
                RCW.StackedView = value;
            }
            get
            {
                return RCW.StackedView;
            }
        }

        /// <summary>
        /// Return signal index depending on position and axis
        /// </summary>
        [Browsable(false)]
        public int ActiveSignalIndex
        {
            set
            {
                RCW.ActiveSignalIndex = value;
            }
            get
            {
                return RCW.ActiveSignalIndex;
            }
        }

        /// <summary>
        /// returns is child object valid 
        /// </summary>
        [Browsable(false)]
        public bool IsValid
        {
            get
            {
                // Validity belongs to the owning instrument; the cast to InstrumentCore needs the
                // owner to derive from it.
                return ((InstrumentCore)m_Owner).IsValid;
            }
        }
        #endregion

        #region methods YAxes
        /// <summary>
        /// Initialize the YAxes object, internal called from Owner core object
        /// when Instrument is created, when a undo operation restores
        /// an axes was added or when an copy operation pastes an instrument
        /// </summary>
        internal void Init()
        {
            // Init appends to the list without clearing it, so it expects an empty list;
            // InitNewCollection clears the list before calling it.
            for (int idx = 0; idx < RCW.Count; idx++)
            {
                PlotterLib4.YAxis rcwAxis;
                YAxis axis;     
                
                rcwAxis = RCW.Item(idx);
                
                // Each wrapper is added to the list before its own Init runs, keeping list
                // positions equal to the RCW indexes.
                axis = new YAxis(rcwAxis, this);
                this.axisColl.Add(axis);
                //Init the YAxis object
                axis.Init();
            }
        }

        /// <summary>
        /// Initialize a new axes collection
        /// </summary>
        internal void InitNewCollection()
        {
            //dispose old axes collection
            YAxis[] collToDispose = this.axisColl.ToArray();
            // Disposing from a copied array means the loop is unaffected should disposing a
            // wrapper change axisColl.
            foreach (YAxis toDispose in collToDispose)
            {
                toDispose.Dispose();
            }
            this.axisColl.Clear();

            // After the clear, Init recreates one wrapper for every native axis in RCW order.
            Init();

            // The navigator is told only when the owner implements INavigatorInfoAccess and
            // supplies a PlotterNavigatorInfo whose children and notification sink are set;
            // otherwise the rebuild happens silently.
            if (Owner is torneTec.Visualization.Navigator.INavigatorInfoAccess)
            {
                object info = ((torneTec.Visualization.Navigator.INavigatorInfoAccess)Owner).NavigatorInfo;
                PlotterNavigatorInfo plotterInfo = info as PlotterNavigatorInfo;
                if ((plotterInfo != null) && (plotterInfo.ChildrenInternal != null) && (plotterInfo.ChildrenInternal.NotificationSink != null))
                {
                    plotterInfo.ChildrenInternal.NotificationSink.OnCollectionChanged();
                }
            }
        }

        /// <summary>
        /// Brings the wrapper list back in line with the RCW after a count change: it removes at
        /// most one wrapper whose native axis is gone, inserts at most one wrapper for a new native
        /// axis, then reorders. Example: RCW [A,C] with wrappers [A,B,C] drops B; RCW [A,X,B] with
        /// wrappers [A,B] inserts X at position 1.
        /// </summary>
        internal void ReInitCollection()
        {
            //First deleted less accountancy items
            foreach (YAxis axis in axisColl)
            {
                // The break right after the removal is needed, as changing axisColl inside its own
                // foreach would throw on the next iteration; it also caps this step at one removal
                // per call.
                if (RcwExists(axis) == false)
                {
                    // The stale wrapper is disposed before it leaves the list.
                    axis.Dispose();
                    axisColl.Remove(axis);
                    break;
                }
            }

            //Next: new element
            for (int idx = 0; idx < RCW.Count; idx++)
            {
                // Scans the RCW in order and wraps the first native axis that has no wrapper yet,
                // inserting it at the same index so the later steps find it in place.
                if (WrapperExists(RCW.Item(idx)) == false)
                {
                    PlotterLib4.YAxis rcwAxis;
                    YAxis  newAxis;
                    
                    rcwAxis = RCW.Item(idx);
                    newAxis = new YAxis(rcwAxis, this);

                    axisColl.Insert(idx, newAxis);
                    break;
                }
            }

            //get order of collection into sync
            for (int idx = 0; idx < RCW.Count; idx++)
            {
                // Assumes the list now holds at least RCW.Count wrappers, since axisColl is
                // indexed by every RCW position. Example: RCW [A,B,C], wrappers [B,A,C]: at 0 A is
                // found at 1 and moved to 0, giving [A,B,C].
                if (RCW.Item(idx) != axisColl[idx].RCW)
                {
                    // The search starts at idx because every position before it already matches
                    // the RCW.
                    for (int searchIdx = idx; searchIdx < axisColl.Count; searchIdx++ )
                    {
                        if (RCW.Item(idx) == axisColl[searchIdx].RCW)
                        {                           
                            YAxis toMove;

                            toMove = axisColl[searchIdx];
                            // Removing before inserting shifts only the entries between idx and
                            // searchIdx, so nothing beyond that range moves.
                            axisColl.RemoveAt(searchIdx); 
                            axisColl.Insert(idx, toMove);
                            break;
                        }
                    }
                }
            }
            
            // Same navigator notification as after a full rebuild, under the same conditions.
            if (Owner is torneTec.Visualization.Navigator.INavigatorInfoAccess)
            {
                object info = ((torneTec.Visualization.Navigator.INavigatorInfoAccess)Owner).NavigatorInfo;
                PlotterNavigatorInfo plotterInfo = info as PlotterNavigatorInfo;
                if ((plotterInfo != null) && (plotterInfo.ChildrenInternal != null) && (plotterInfo.ChildrenInternal.NotificationSink != null))
                {
                    plotterInfo.ChildrenInternal.NotificationSink.OnCollectionChanged();
                }
            }

        }

        /// <summary>
        /// Linear scan that asks the RCW for each item and compares it by reference with the
        /// wrapper's RCW.
        /// </summary>
        private bool RcwExists(YAxis toSearch)
        {
            bool ok = false;
            int myMax = this.RCW.Count;

            for (int idx = 0; idx < myMax; idx++)
            {
                if (this.RCW.Item(idx) == toSearch.RCW)
                {
                    ok = true;
                    break;
                }
            }

            return ok;
        }

        /// <summary>
        /// Linear scan of the wrappers, comparing each stored RCW by reference with the given
        /// native axis.
        /// </summary>
        private bool WrapperExists(PlotterLib4.YAxis  toSearch)
        {
            bool ok = false;

            foreach (YAxis axis in this.axisColl)
            {
                if (axis.RCW == toSearch)
                {
                    ok = true;
                    break;
                }
            }

            return ok;
        }

        /// <summary>
        /// Return YAxe with specified id
        /// </summary>
        /// <param name="index">Index of the YAxis</param>
        /// <returns>YAxis</returns>
        public YAxis Item(int index)
        {
            // No range check here; an index outside the list raises ArgumentOutOfRangeException
            // from the list.
            return axisColl[index];
        }

        /// <summary>
        /// Adds a new YAxis to the collection.
        /// In single-axis view mode new axis will not have any visible effects.
        /// </summary>
        /// <returns>The new YAxis</returns>
        public YAxis Add()
        {
            // The owner's property change events stay locked while the native axis is added and
            // wrapped, and the finally block unlocks them even when RCW.Add throws.
            this.m_Owner.LockPropertyChangeEvents = true;
            PlotterLib4.YAxis rcwAxis;
            YAxis newAxis;

            try
            {
                rcwAxis = RCW.Add();
                newAxis = new YAxis(rcwAxis, this);
                this.axisColl.Add(newAxis);
            }
            finally
            {
                this.m_Owner.LockPropertyChangeEvents = false;
            }
            // The navigator is notified only after the unlock; if RCW.Add threw, the exception
            // leaves after the finally block and no notification is sent.
            this.m_Owner.NavigatorChildCollectionChanged();
            return newAxis;
        }

        /// <summary>
        /// Remove the already created .NET YAxis object
        /// </summary>
        /// <param name="index">Index of the .NET object</param>
        public bool Remove(int index)
        {
            // The wrapper goes first, so a bad index throws from the list before the native axis
            // is touched; the method returns RCW.Remove's result.
            axisColl.RemoveAt(index);
            return RCW.Remove(index);
        }

        /// <summary>
        /// GetEnumerator method
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator GetEnumerator()
        {
            // Each call yields a new YAxesEnumerator bound to this collection.
            return new YAxesEnumerator(this);
        }

        /// <summary>
        /// Remove the already created .NET YAxis object
        /// </summary>
        /// <param name="toRemove">Axis for removing</param>
        public bool Remove(YAxis toRemove)
        {
            bool ok = false;

            // Matches by reference and removes the wrapper and the native axis at the same index,
            // which relies on both staying aligned.
            for (int idx = 0; idx < axisColl.Count; idx++)
            {
                if (axisColl[idx] == toRemove)
                {
                    this.axisColl.RemoveAt(idx);
                    RCW.Remove(idx);
                    ok = true;
                    
                    break;
                }
            }

            // True means the wrapper was found and both removals were issued; false means it was
            // not in the list and the RCW was left untouched.
            return ok;
        }

        /// <summary>
        /// Checks whether checkAxis is still in collection
        /// </summary>
        /// <param name="checkAxis">Axis to check</param>
        [Browsable(false)]
        public bool IsInCollection(YAxis checkAxis)
        {
            bool found = false;
            // Reference comparison; a different wrapper around the same native axis does not count
            // as found.
            foreach (YAxis item in axisColl)
            {
                if (item == checkAxis)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        public virtual void Dispose()
        {
            int i;
            // ReleaseComObject returns the remaining reference count, and a non-COM RCW gives 0 so
            // nothing is released.
            i = Marshal.IsComObject(RCW) ? Marshal.ReleaseComObject(RCW) : 0;

            // Releases until the count reaches zero; e.g. a first release returning 2 leads to two
            // more calls, returning 1 and then 0.
            while (i > 0)
            {
                i = Marshal.ReleaseComObject(RCW);
            }
        }

        /// <summary>
        /// Notifies this YAxes object that property has been changed
        /// from underlying RCW object.
        /// </summary>
        /// <param name="propertyIdentification">Name of the changed property</param>
        internal void PropertyChanged(string propertyIdentification)
        {
            // "Count" triggers the incremental ReInitCollection and "Update" the full
            // InitNewCollection rebuild; any other name is ignored.
            if (propertyIdentification == "Count")
            {
                this.ReInitCollection();
            }
            else if (propertyIdentification == "Update")
            {
                this.InitNewCollection();
            }
        }

        /// <summary>
        /// Actual active axis
        /// </summary>
        IViYAxis IYAxesInternal.ActiveAxis
        {
            get
            {
                // The public ActiveAxis returns a YAxis, handed out here through the IViYAxis
                // interface.
                return ActiveAxis;
            }
        }

        /// <summary>
        /// Index of the actual active axis
        /// </summary>
        int IYAxesInternal.ActiveAxisIndex
        {
            set
            {
                ActiveAxisIndex = value;
            }
            get
            {
                return ActiveAxisIndex;
            }
        }

        /// <summary>
        /// Sets or returns whether the currently active signal gets highlighted
        /// </summary>
        bool IYAxesInternal.ActiveSignalHighlighted
        {
            set
            {
                ActiveSignalHighlighted = value;
            }
            get
            {
                return ActiveSignalHighlighted;
            }
        }

        /// <summary>
        /// Return signal index depending on position and axis
        /// </summary>
        int IYAxesInternal.ActiveSignalIndex
        {
            set
            {
                ActiveSignalIndex = value;
            }
            get
            {
                return ActiveSignalIndex;
            }
        }

        /// <summary>
        /// Adds a new YAxis to the collection.
        /// In single-axis view mode new axis will not have any visible effects.
        /// </summary>
        /// <returns>The new YAxis</returns>
        IViYAxis IYAxesInternal.Add()
        {
            // Returns the new wrapper, including its navigator notification, through the IViYAxis
            // interface.
            return Add();
        }

        /// <summary>
        /// Number of axis
        /// </summary>
        int IYAxesInternal.Count
        {
            get
            {
                return Count;
            }
        }

        /// <summary>
        /// GetEnumerator method
        /// </summary>
        /// <returns>IEnumerator</returns>
        IEnumerator IYAxesInternal.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Return YAxe with specified id
        /// </summary>
        /// <param name="Index">Index of the YAxis</param>
        /// <returns>YAxis</returns>
        IViYAxis IYAxesInternal.Item(int Index)
        {
            IViYAxis axis = null;

            // Valid indexes run from 0 to Count-1; with three axes an Index of 3 or -1 raises
            // ArgumentOutOfRangeException.
            if ((Index >= 0) && (Index < Count))
            {
                axis = Item(Index);
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }

            return axis;
        }

        /// <summary>
        /// Determines whether the axes are shown in stacked mode or not
        /// </summary>
        bool IYAxesInternal.StackedView
        {
            set
            {
                StackedView = value;
            }
            get
            {
                return StackedView;
            }
        }

        /// <summary>
        ///  Determines whether the binary signals x Axis is shown or not
        /// </summary>
        [LocalizableDescription("DESCRIPTION_BinarySignals_XAxisVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDisplayName("DISPLAY_NAME_BinarySignals_XAxisVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(503316488)]
        [SortOrder(200)]
        public bool XAxisVisible
        {
            set
            {
                // Stored on the owner's BinarySignals rather than on the Y-axis RCW; this
                // collection only passes the value through.
                m_Owner.BinarySignals.XAxisVisible = value;
            }
            get
            {
                return m_Owner.BinarySignals.XAxisVisible;
            }
        }

        /// <summary>
        /// This property is used as fake for LMG for open style settings dialog by button
        /// </summary>
        [LocalizableDisplayName("DISPLAY_NAME_Button_Axes", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_Button_Axes", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(503316570)]  
        [OwnerDrawCell(typeof(OpenDialogButtonCell))]
        public bool AxesDialog
        {
            get
            {
                // Always reports true, and the setter discards any value, so writing this property
                // has no effect.
                return true;
            }
            set
            { }
        }
        #endregion      
    }
}
