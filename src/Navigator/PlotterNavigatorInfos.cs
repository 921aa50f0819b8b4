using System.Collections.Generic;
using torneTec.PlotterLib4;
using torneTec.Visualization.Instruments.Adapter.Properties;
using torneTec.Visualization.Instruments.DragAndDrop;
using torneTec.Visualization.Instruments.Navigator;
using torneTec.Visualization.Instruments.Navigator.Commands;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.Searching;

namespace torneTec.Visualization.Instruments.Adapter.Navigator
{
    /// <summary>
    /// Navigator tree item for one Y axis. Its children are the axis's signal items, and selecting
    /// it selects the whole plotter instrument.
    /// </summary>
    public class PlotterYAxisNavigatorInfo : NavigatorInfoBase, INavigatorDeleteSupport, INavigatorMultipleDeleteSupport
    {
        private YAxis owner;
        private NavigatorItemImageElement iconElem;
        private NavigatorItemTextElement textElem;		

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="ownerInit">The Y axis the created instance shall represent.</param>
        public PlotterYAxisNavigatorInfo(YAxis ownerInit)
        {
            owner = ownerInit;
            Children = owner.Signals.NavigatorInfos;

            // create elements
            iconElem = new NavigatorItemImageElement();
            textElem = new NavigatorItemTextElement();
            iconElem.Image = Resources.YAxis;
            iconElem.EnableAlertOverlay = true;
            textElem.Text = Resources.NAVI_DISPLAYNAME_YAxis;
            textElem.ToolTipText = Resources.NAVI_DISPLAYNAME_YAxis;
            iconElem.ToolTipText = Resources.NAVI_DISPLAYNAME_YAxis;
            ElementsInternal.Add(iconElem);
            ElementsInternal.Add(textElem);

            // create commands
            CommandsInternal.Add(new DeleteCommand(this));
            CommandsInternal.Add(new YAxisVariablePasteCommand(owner, owner.Owner.Owner));
        }

        private PlotterNavigatorInfo PlotterNavigatorInfo
        {
            get
            {
                return Parent as PlotterNavigatorInfo;
            }
        }

        /// <summary>
        /// Performs the deselection behaviour.
        /// </summary>
        public override void DeselectInternal()
        {
            // not available in plotter
        }

        /// <summary>
        /// Performs the add to selection behaviour.
        /// </summary>
        public override void AddToSelection()
        {
            owner.Owner.Owner.Select(true);
        }

        /// <summary>
        /// Performs the select behaviour.
        /// </summary>
        public override void Select()
        {
            owner.Owner.Owner.Select(false);
        }

        /// <summary>
        /// Handles the drag enter event.
        /// </summary>
        /// <param name="e">An System.Windows.Forms.DragEventArgs that contains the event data.</param>
        public override void OnDragEnter(System.Windows.Forms.DragEventArgs e)
        {
            base.OnDragEnter(e);
            ((PlotterConnectionObject)owner.Owner.Owner.ConnectionObjectInternal).OnYAxisDragEnter(owner, e);
        }

        /// <summary>
        /// Handles the drag over event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.DragEventArgs that contains the event data.</param>
        public override void OnDragOver(System.Windows.Forms.DragEventArgs e)
        {
            base.OnDragOver(e);
            ((PlotterConnectionObject)owner.Owner.Owner.ConnectionObjectInternal).OnYAxisDragOver(owner, e);
        }

        /// <summary>
        /// Handles the drag drop event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.DragEventArgs that contains the event data.</param>
        public override void OnDragDrop(System.Windows.Forms.DragEventArgs e)
        {
            base.OnDragDrop(e);
            ((PlotterConnectionObject)owner.Owner.Owner.ConnectionObjectInternal).OnYAxisDragDrop(owner, e);
        }

        /// <summary>
        /// Handles the drag leave event.
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        public override void OnDragLeave(System.EventArgs e)
        {
            base.OnDragLeave(e);
            ((PlotterConnectionObject)owner.Owner.Owner.ConnectionObjectInternal).OnYAxisDragLeave(owner, e);
        }

        #region INavigatorDeleteSupport Implementation

        /// <summary>
        /// Delete the Y axis.
        /// </summary>
        public void Delete()
        {
            YAxes.Remove(owner);
        }

        /// <summary>
        /// Is called at the end of a deleting process. Not implemented.
        /// </summary>
        public void Deleted()
        {
        }

        /// <summary>
        /// Is called at the start of a deleting process. Not implemented.
        /// </summary>
        public void Deleting()
        {
        }

        /// <summary>
        /// Returns true if the Y axes list contains more than one item.
        /// </summary>
        public bool IsDeletingPossible
        {
            get
            {
                // At least one Y axis must always remain, and deletion also needs a parent plotter
                // item.
                if (this.PlotterNavigatorInfo != null && this.YAxes.Count > 1)
                {
                    return (true);
                }
                return (false);
            }
        }

        private YAxes YAxes
        {
            get
            {
                return (owner.Owner);
            }
        }
        #endregion

        #region INavigatorMultipleDeleteSupport Members

        /// <summary>
        /// Multi-delete locks property change events while it runs, so that each single removal
        /// does not trigger a resync. When it ends, the lock is released and the axes are rebuilt
        /// once.
        /// </summary>
        void INavigatorMultipleDeleteSupport.Deleted()
        {
            owner.Owner.Owner.LockPropertyChangeEvents = false;
            owner.Owner.ReInitCollection();
        }

        void INavigatorMultipleDeleteSupport.Deleting()
        {
            owner.Owner.Owner.LockPropertyChangeEvents = true;
        }

        #endregion
    }

    /// <summary>
    /// A base class for all connectable instruments for Plotter Adapter.
    /// </summary>
    public abstract class PlotterConnectableNaviInfoBase : NavigatorInfoBase,
        ISearchByVariableName,
        ISearchByInvalidConnection,
        ISearchByUnconnected,
        ISearchFullText,
        torneTec.Visualization.DragAndDrop.IDragDataProvider
    {
        private VariableManagerBase varMgr;
        private Plotter2InstrumentAdapter instrument;
        private bool isAlertInternal;
        System.Windows.Forms.MouseButtons dragDropMouseButtonState = System.Windows.Forms.MouseButtons.Left;

        #region Constructor

        /// <summary>
        /// Creates a new instance of this class with given instrument as owner.
        /// </summary>
        /// <param name="initInstrum">The instrument owning this object.</param>
        public PlotterConnectableNaviInfoBase(Plotter2InstrumentAdapter initInstrum)
            : base()
        {
            instrument = initInstrum;
        }
        #endregion

        /// <summary>
        /// Must be called once the derived constructor has a variable manager. Dispose expects
        /// varMgr to be set, so a derived class that never calls this would fail when disposed.
        /// </summary>
        protected void InitializeVarMgr(VariableManagerBase initVarMgr)
        {
            varMgr = initVarMgr;

            // create element instances
            IVariableAdapter iVarMgr = varMgr as IVariableAdapter;
            ElementsInternal.Add(new ConnectionElement(iVarMgr));
            ElementsInternal.Add(new VariableTypeElement(iVarMgr));
            ElementsInternal.Add(new VariableNameElement(iVarMgr));
            varMgr.VariableChanged += VariableManager_VariableChanged;
        }

        /// <summary>
        /// A disabled variable turns on the alert state. UpdateContent is only reached when no
        /// manager has been set.
        /// </summary>
        private void VariableManager_VariableChanged(object sender, System.EventArgs e)
        {
            if (varMgr != null)
            {
                isAlertInternal = (!varMgr.Enabled);
                OnChildContentChanged();
                return;
            }
            UpdateContent();
        }

		public override bool IsAlert
		{
			get
			{
                return (base.IsAlert || isAlertInternal);
			}
		}

        #region Properties

        /// <summary>
        /// Returns the object that represents the instrument itself.
        /// </summary>
        protected Plotter2InstrumentAdapter PlotterInstrument
        {
            get
            {
                return instrument;
            }
        }
		
        #endregion

        #region ISearchMethods Members

        bool ISearchByVariableName.Search(string searchPhrase)
        {
            bool result = false;

            if (varMgr != null)
            {
                // Matching is a case-insensitive substring test on the variable's display name.
                string lowerSearchPhrase = searchPhrase.ToLower();
                string variableName = varMgr.DisplayName.ToLower();
                result = variableName.Contains(lowerSearchPhrase);
            }
            return result;
        }

        bool ISearchByInvalidConnection.Search()
        {
            bool result = false;

            if (varMgr != null)
            {
                result = (!varMgr.Enabled);
            }
            return result;
        }

        bool ISearchByUnconnected.Search()
        {
            bool result = false;

            if (varMgr != null)
            {
                result = (!varMgr.IsConnected);
            }
            return result;
        }

        bool ISearchFullText.Search(string searchPhrase)
        {
            return ((ISearchByVariableName)this).Search(searchPhrase);
        }
		
        #endregion

        #region IDragDataProvider Members

        /// <summary>
        /// Returns the information about the data provider.
        /// </summary>
        public override torneTec.Visualization.DragAndDrop.IDragDataProvider DragDataProvider
        {
            get
            {
                return (this);
            }
        }
	
        /// <summary>
        /// Creates a IDragDataMerger instance and returns it
        /// </summary>
        /// <param name="format">Describes the type of the drag data.</param>
        /// <returns>An IDragDataMerger instance.</returns>
        public torneTec.Visualization.DragAndDrop.IDragDataMerger CreateDragDataMerger(string format)
        {
            torneTec.Visualization.DragAndDrop.IDragDataMerger result = null;
            // Only variable drag data is supported. Null is returned when the variable access
            // manager service cannot be found.
            if (format == "torneTec Variable Information")
            {
                var sp = new torneTec.Common.ServiceProvider.ServiceProviderClass();
                if (sp != null)
                {
                    var varMng = (torneTec.Common.VariableAccessLib.IVaVariableAccessManager)sp.GetService(typeof(torneTec.Common.VariableAccessLib.IVaVariableAccessManager).GUID);
                    if (varMng != null)
                        result = new DragDataMergerVariables(varMng);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a string array with the supported drag formats.
        /// </summary>
        /// <returns>String array with the supported drag formats.</returns>
        public string[] GetSupportedDragFormats()
        {
            if (varMgr != null)
            {
                return new string[1] { "torneTec Variable Information" };
            }
            return new string[0];
        }

        /// <summary>
        /// Inserts the given drag data into the internal DDM.
        /// </summary>
        /// <param name="data">The drag data.</param>
        public void InsertDragData(torneTec.Visualization.DragAndDrop.IDragDataMerger data)
        {
            if (data.Format == "torneTec Variable Information" && varMgr != null)
            {
                data.Append(varMgr.GetVariableInfo());
            }
        }
        #endregion

        /// <summary>
        /// Releases the unmanaged resources used by the System.Object and optionally 
        /// releases the managed resources.
        /// </summary>
        /// <param name="disposing">A boolean that yields whether unmanaged resources
        /// shall be disposed together with managed ones.</param>
        protected override void Dispose(bool disposing)
        {
            // Guards against disposing twice, so the event handler is removed only once.
            lock (this)
            {
                if (Disposed)
                {
                    return;
                }
                if (disposing)
                {
                    varMgr.VariableChanged -= VariableManager_VariableChanged;
                }
                base.Dispose(disposing);
            } // lock(this)
        }
    }

    /// <summary>
    /// Navigator tree item for one binary signal, with delete and variable commands.
    /// </summary>
    public class PlotterBinarySignalNavigatorInfo : PlotterConnectableNaviInfoBase, INavigatorDeleteSupport, INavigatorMultipleDeleteSupport
    {
        private BinarySignal owner;
        private Elements.BinarySignalImageElement iconElem;
        private NavigatorItemTextElement textElem;

        /// <summary>
        /// Creates a new instance of this class for the given binary signal.
        /// </summary>
        /// <param name="ownerInit">The binary signal this object shall be created for.</param>
        /// <param name="instrInit">The instrument owning the binary signal.</param>
        public PlotterBinarySignalNavigatorInfo(BinarySignal ownerInit, Plotter2InstrumentAdapter instrInit)
            : base(instrInit)
        {
            owner = ownerInit;

            // create elements
            iconElem = new Elements.BinarySignalImageElement(owner.Color);
            textElem = new NavigatorItemTextElement();
            textElem.Text = Resources.NAVI_DISPLAYNAME_BinarySignal;
            textElem.ToolTipText = Resources.NAVI_DISPLAYNAME_BinarySignal;
            iconElem.ToolTipText = Resources.NAVI_DISPLAYNAME_BinarySignal;
            ElementsInternal.Add(iconElem);
            ElementsInternal.Add(textElem);

            // create commands
            CommandsInternal.Add(new DeleteCommand(this));
            InitializeVarMgr(owner.VariableManager as VariableManagerBase);
            CommandsInternal.Add(new VariableCutCommand(owner.VariableManager));
            CommandsInternal.Add(new VariableCopyCommand(owner.VariableManager));
            CommandsInternal.Add(new BinarySignalVariablePasteCommand(owner.VariableManager));
            CommandsInternal.Add(new VariableDeleteCommand(owner.VariableManager));
            CommandsInternal.Add(new SelectInVariableBrowserCommand(owner.VariableManager as IVariableAdapter));
            CommandsInternal.Add(new ShowVariableInfoCommand(owner.VariableManager as IVariableAdapter));
        }

        public override bool IsHighlighted
        {
            get
            {
                // Shown as highlighted only when the signal is selected and its plotter instrument
                // is selected too.
                return PlotterInstrument.IsSelected() && owner.Selected;
            }
        }

        public override void DeselectInternal()
        {
            owner.Selected = false;
        }

        public override void AddToSelection()
        {
            owner.Selected = true;
            PlotterInstrument.Select(true);
        }

        public override void Select()
        {
            owner.SingleSelectSignal();
            PlotterInstrument.Select(false);
        }

        /// <summary>
        /// Handles the color change event.
        /// </summary>
        internal void ColorChanged()
        {
            iconElem.FillColor = owner.Color;
            if (NotificationSink != null)
            {
                NotificationSink.OnContentChanged();
            }
        }

        /// <summary>
        /// Handles the drag enter event.
        /// </summary>
        /// <param name="e">An System.Windows.Forms.DragEventArgs that contains the event data.</param>
        public override void OnDragEnter(System.Windows.Forms.DragEventArgs e)
        {
            base.OnDragEnter(e);
            ((PlotterConnectionObject)PlotterInstrument.ConnectionObjectInternal).OnBinarySignalDragEnter(owner, e);
        }

        /// <summary>
        /// Handles the drag over event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.DragEventArgs that contains the event data.</param>
        public override void OnDragOver(System.Windows.Forms.DragEventArgs e)
        {
            base.OnDragOver(e);
            ((PlotterConnectionObject)PlotterInstrument.ConnectionObjectInternal).OnBinarySignalDragOver(owner, e);
        }

        /// <summary>
        /// Handles the drag drop event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.DragEventArgs that contains the event data.</param>
        public override void OnDragDrop(System.Windows.Forms.DragEventArgs e)
        {
            base.OnDragDrop(e);
            ((PlotterConnectionObject)PlotterInstrument.ConnectionObjectInternal).OnBinarySignalDragDrop(owner, e);
        }

        /// <summary>
        /// Handles the drag leave event.
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        public override void OnDragLeave(System.EventArgs e)
        {
            base.OnDragLeave(e);
            ((PlotterConnectionObject)PlotterInstrument.ConnectionObjectInternal).OnBinarySignalDragLeave(owner, e);
        }

        #region INavigatorDeleteSupport Members

        void INavigatorDeleteSupport.Delete()
        {
            if (owner != null && owner.BinarySignals != null)
            {
                owner.BinarySignals.Remove(owner);
            }
        }

        void INavigatorDeleteSupport.Deleted()
        {
        }

        void INavigatorDeleteSupport.Deleting()
        {
        }

        bool INavigatorDeleteSupport.IsDeletingPossible
        {
            get
            {
                return (true);
            }
        }
		
        #endregion

        /// <summary>
        /// Same lock and single resync as for Y axes, applied to the binary signal collection.
        /// </summary>
        void INavigatorMultipleDeleteSupport.Deleted()
        {
            PlotterInstrument.LockPropertyChangeEvents = false;
            owner.BinarySignals.ReInitCollection();
        }

        void INavigatorMultipleDeleteSupport.Deleting()
        {
            PlotterInstrument.LockPropertyChangeEvents = true;
        }
    }
}
