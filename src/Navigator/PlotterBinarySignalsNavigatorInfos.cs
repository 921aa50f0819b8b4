/*
 * Navigator child list for a binary signal collection that holds no items itself: Count and the
 * indexer read the collection on every call, so they match its current contents. The list starts
 * expanded, and enumeration walks it through NavigatorInfoEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.Layouter;

namespace torneTec.Visualization.Instruments.Adapter.Navigator
{
    public class PlotterBinarySignalsNavigatorInfos : INavigatorInfos
    {
        // fields
        private BinarySignals owner;
        private Boolean expanded;
        private INavigatorInfosCallback callback;

        // Constructors
        public PlotterBinarySignalsNavigatorInfos(BinarySignals ownerInit)
        {
            owner = ownerInit;
            expanded = true;
        }

        // properties
        public Int32 Count
        {
            get 
            {
                return owner.Count;
            }
        }

        public Boolean Expanded
        {
            get
            {
                return expanded;
            }
            set
            {
                expanded = value;
            }
        }

        public void SetNotificationSink(INavigatorInfosCallback sink)
        {
            // Only stored; the sink is handed out again through NotificationSink.
            callback = sink;
        }

        public INavigatorInfo this[Int32 index]
        {
            get
            {
                // Valid indexes and the behaviour outside them follow the collection's Item
                // method.
                return owner.Item(index).NavigatorInfo;
            }
        }

        public INavigatorInfosCallback NotificationSink
        {
            get
            {
                return callback;
            }
        }

        public IEnumerator<INavigatorInfo> GetEnumerator()
        {
            return new NavigatorInfoEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new NavigatorInfoEnumerator(this);
        }
    }
}
