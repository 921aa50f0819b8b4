namespace torneTec.Visualization.Instruments.Adapter.Navigator
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using torneTec.Visualization.Navigator;

    /// <summary>
    /// Collection class representing the 'instrument' structure of the navigator in plotter mode.
    /// </summary>
    public class PlotterChildNaviInfoCollection : INavigatorInfos, IEnumerable<INavigatorInfo>, IEnumerable
    {
        #region Private fields
        /// <summary>
        /// Instrument whose axes and binary signals make up the child nodes.
        /// </summary>
        private Plotter2InstrumentAdapter owner;

        private bool expanded;

        private INavigatorInfosCallback callback;

        //to be created in constructor
        private PlotterBinarySignalsNavigatorInfo nodeBinarySignals;

        #endregion

        #region constructor / destructor
        /// <summary>
        /// Constructor of <see cref="PlotterChildNaviInfoCollection">Navigator Info Collection</see> for plotter instruments.
        /// </summary>
        /// <param name="ownerInit">The instrument that supports this navigator collection object.</param>
        public PlotterChildNaviInfoCollection(Plotter2InstrumentAdapter ownerInit)
        {
            this.owner = ownerInit;
            this.expanded = true;

            //creating further children, they must know who is their owner
            nodeBinarySignals = new PlotterBinarySignalsNavigatorInfo(owner.BinarySignals);
        }
        #endregion

        #region INavigatorInfos Members

        #region Properties
        /// <summary>
        /// <see cref="INavigatorInfos.Count" />
        /// </summary>
        public int Count
        {
            get
            {
                // one node for the x axis, one node for binary signals and one node per y axis
                return 2 + owner.YAxes.Count;
            }
        }

        /// <summary>
        /// <see cref="INavigatorInfos.Expanded" />
        /// </summary>
        public bool Expanded
        {
            get
            {
                return this.expanded;
            }
            set
            {
                this.expanded = value;
            }
        }
        #endregion

        /// <summary>
        /// <see cref="INavigatorInfos.SetNotificationSink" />
        /// </summary>
        public void SetNotificationSink(INavigatorInfosCallback sink)
        {
            this.callback = sink;
        }

        /// <summary>
        /// <see cref="INavigatorInfos.NotificationSink" />
        /// </summary>
        public INavigatorInfosCallback NotificationSink
        {
            get
            {
                return this.callback;
            }
        }

        /// <summary>
        /// <see cref="INavigatorInfos.Item" />
        /// </summary>
        public INavigatorInfo this[int index]
        {
            get
            {
                // Indexes past the binary-signals node, or negative ones, return null rather than
                // throwing.
                INavigatorInfo retVal = null;

                if (index == 0)
                {
                    retVal = this.owner.XAxis.NavigatorInfo;
                }
                else
                {
                    // Shifted by one so that index 0 of the y axes follows the x axis node.
                    index -= 1;

                    if (index < owner.YAxes.Count)
                    {
                        retVal = owner.YAxes.Item(index).NavigatorInfo;
                    }
                    else if (index == owner.YAxes.Count)
                    {
                        retVal = nodeBinarySignals;
                    }
                }
                return retVal;
            }
        }
        #endregion

        #region IEnumerable Members

        /// <summary>
        /// <see cref="IEnumerable{T}.GetEnumerator" />
        /// </summary>
        /// <returns>Enumerator</returns>
        public IEnumerator<INavigatorInfo> GetEnumerator()
        {
            return new NavigatorInfoEnumerator(this);
        }

        /// <summary>
        /// <see cref="IEnumerable.GetEnumerator" />
        /// </summary>
        /// <returns>Enumerator</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new NavigatorInfoEnumerator(this);
        }
        #endregion

        #region internal methods
        internal void PropertyChanged(string propertyIdentification)
        {
            if (propertyIdentification == "Count")
            {
                // "Count" rebuilds the y-axis collection, while "Update" creates a new one; other
                // identifiers do nothing.
                this.owner.YAxes.ReInitCollection();
            }
            else if (propertyIdentification == "Update")
            {
                // only update signals in module internal way
                this.owner.YAxes.InitNewCollection();
            }
        }
        #endregion
    }
}
