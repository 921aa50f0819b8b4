using System;
using System.Collections;
using System.Collections.Generic;

namespace torneTec.Visualization.Instruments.Adapter.Navigator
{
    /// <summary>
    /// Decorator class to use the signals collection as INavigatorInfos.
    /// </summary>
    class PlotterSignalsNavigatorInfos : torneTec.Visualization.Navigator.INavigatorInfos
    {
        /// <summary>
        /// The owner.
        /// </summary>
        private Signals owner;

        /// <summary>
        /// Expanded member.
        /// </summary>
        private bool expanded;

        /// <summary>
        /// Sink for notifications.
        /// </summary>
        private torneTec.Visualization.Navigator.INavigatorInfosCallback callback;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ownerInit">The owner.</param>
        public PlotterSignalsNavigatorInfos(Signals ownerInit)
        {
            owner = ownerInit;
            // New signal lists start out expanded in the navigator.
            expanded = true;
        }

        /// <summary>
        /// Gets the count of elements.
        /// </summary>
        public int Count
        {
            get { return owner.Count; }
        }

        /// <summary>
        /// Gets or sets if this element is expanded.
        /// </summary>
        public bool Expanded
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

        /// <summary>
        /// Sets the notification sink.
        /// </summary>
        /// <param name="sink">The notification sink.</param>
        public void SetNotificationSink(torneTec.Visualization.Navigator.INavigatorInfosCallback sink)
        {
            callback = sink;
        }

        /// <summary>
        /// Gets the notification sink.
        /// </summary>
        public torneTec.Visualization.Navigator.INavigatorInfosCallback NotificationSink
        {
            get { return callback; }
        }

        /// <summary>
        /// Gets the INavigatorInfo element by the given index.
        /// </summary>
        /// <param name="index">Index for the entry.</param>
        public torneTec.Visualization.Navigator.INavigatorInfo this[int index]
        {
            // The index is passed to Signals.Item unchanged; the range it accepts is decided by
            // Signals.
            get { return owner.Item(index).NavigatorInfo; }
        }

        /// <summary>
        /// Gets the IEnumerator for the INavigatorInfo objects.
        /// </summary>
        public IEnumerator<torneTec.Visualization.Navigator.INavigatorInfo> GetEnumerator()
        {
            return new torneTec.Visualization.Navigator.NavigatorInfoEnumerator(this);
        }
        
        /// <summary>
        /// Gets the IEnumerator.
        /// </summary>
        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new torneTec.Visualization.Navigator.NavigatorInfoEnumerator(this);
        }
    }
}
