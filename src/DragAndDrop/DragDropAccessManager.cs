using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using torneTec.Visualization;
using torneTec.Visualization.Instruments.Adapter.Properties;
using torneTec.Visualization.Layouter;
using torneTec.Common.MeasurementConfiguration;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// This class provides access to the common and specific plotter methods needed by drag and drop
    /// implementation classes. Is is unique for each Instrument (plotter) Adapter.
    /// </summary>
    public class DragDropAccessManager
    {
        #region Public constant string members

        /// <summary>
        /// Drag&Drop Clipboard format identifier for signals
        /// </summary>
        public const string PLOTTER_SIGNALS_FORMAT = "Plotter_Signals_Format";
        /// <summary>
        /// Drag&Drop Clipboard format identifier for axes
        /// </summary>
        public const string PLOTTER_AXIS_FORMAT = "Plotter_Axis_Format";
        /// <summary>
        /// Drag&Drop Clipboard format identifier for XDesk triggers
        /// </summary>
        public const string XDESK_TRIGGER_FORMAT = "XDesk_Trigger_Format";
        /// <summary>
        /// Axis IDs sit at the top of the 16-bit signed range, apart from ordinary axis indices, so
        /// the logic analyzer and XY X-signal axes can be told from regular axes.
        /// </summary>
        public const int AXISID_LOGICANALYZER = 32767;
        public const int AXISID_XY_XSIGNAL = 32766;
        /// <summary>
        /// Modifier bit values as the plotter reports them in drag key state; they are tested as
        /// flags, so combinations such as Shift+Ctrl add up to 12.
        /// </summary>
        public const int SHIFT_KEY = 4;
        public const int CTRL_KEY = 8;
        public const int ALT_KEY = 32;
        /// <summary>
        /// Sub keys for the trigger regions sit at the bottom of the 16-bit signed range, so they
        /// can never clash with a non-negative region index.
        /// </summary>
        public const int REGION_SUB_KEY_START_TRIGGER = -32767;
        public const int REGION_SUB_KEY_STOP_TRIGGER = -32766;

        #endregion

        #region Private fields

        private List<IPlotterDragDropObject> m_DragAndDropObjects;
        private IDragDropPlotter m_DragDropComAccess;
        private DragDropInfo m_SourceInfo;
        private DragDropInfo m_TargetInfo;
        private PlotterConnectionObject m_PlotterConnectionObject;
        private ISensitiveRegion m_SensitiveRegion;
        private ILayeredWindow m_LayeredWindow;
        private DragImageHelper m_DragImageHelper;
        private IMeasurementDragDropServices m_MeasurementAccess;

        #endregion

        #region Construction / Initialization

        /// <summary>
        /// Constrcutor is calling all needed index Manager classes.
        /// </summary>
        /// <param name="plotterComAccess">VDG coclass (Impementation want to use VDG_LIB/Interop.PLOTTER_LIB)</param>
        /// <param name="plotterConnectionObject">VDG domain object to provide connection details</param>
        /// <param name="iSensitiveRegion">The sensitive region object of the VDG</param>        
        /// <param name="layeredWindow">The instance of the plotters background layer</param>    
        /// <param name="measurementAccess">Instance of the measurement services</param>    
        public DragDropAccessManager(IDragDropPlotter plotterComAccess, PlotterConnectionObject plotterConnectionObject, ISensitiveRegion iSensitiveRegion, ILayeredWindow layeredWindow, IMeasurementDragDropServices measurementAccess)
        {
            // The collaborators are stored before Initialize runs, because each drag and drop
            // manager built there receives this instance and may read these properties straight
            // away.
            m_PlotterConnectionObject = plotterConnectionObject;
            m_DragDropComAccess = plotterComAccess;
            m_SensitiveRegion = iSensitiveRegion;
            m_LayeredWindow = layeredWindow;
            m_MeasurementAccess = measurementAccess;

            // The list and both info objects must exist before Initialize adds managers and before
            // any GetDropRegion call fills an info object.
            m_DragAndDropObjects = new List<IPlotterDragDropObject>();

            m_SourceInfo = new DragDropInfo();
            m_TargetInfo = new DragDropInfo();

            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        /// All instances of drag and drop objects are child so property
        /// </summary>
        public List<IPlotterDragDropObject> DragDropObjects
        {
            get { return m_DragAndDropObjects; }
        }

        /// <summary>
        /// COM core component of the plotter (VDG).
        /// </summary>
        public IDragDropPlotter DragDropComAccess
        {
            get { return m_DragDropComAccess; }
        }

        /// <summary>
        /// Instance of a IMeasurementDragDropServices object.
        /// </summary>
        public IMeasurementDragDropServices MeasurementAccess
        {
            get { return m_MeasurementAccess; }
        }
    
        /// <summary>
        /// Singleton instance of the plotter connection object
        /// </summary>
        public PlotterConnectionObject PlotterConnectionObject
        {
            get { return m_PlotterConnectionObject; }
        }

        /// <summary>
        /// Singleton instance of the plotter sensitive region
        /// </summary>
        public ISensitiveRegion SensitiveRegion
        {
            get { return m_SensitiveRegion; }
        }

        /// <summary>
        /// Singleton instance of the plotter background layer
        /// </summary>
        public ILayeredWindow LayeredWindow
        {
            get { return m_LayeredWindow; }
        }

        /// <summary>
        /// Holds all drag and drop relevant information about an inch between plotter 
        /// and any other object, which is the source of drag drop.
        /// </summary>
        public DragDropInfo SourceInfo
        {
            get { return m_SourceInfo; }
        }

        /// <summary>
        /// Holds all drag and drop relevant information about an inch between plotter
        /// and any other object, which is the target of drag drop.
        /// </summary>
        public DragDropInfo TargetInfo
        {
            get { return m_TargetInfo; }
        }

        /// <summary>
        /// Access provider for ranger gauges or any other visual stuff, which shall 
        /// by marshalled to drag image
        /// </summary>
        public DragImageHelper DragImageHelper
        {
            get { return m_DragImageHelper; }
        }

        #endregion

        #region Initialization helper

        /// <summary>
        /// Generates a drag and drop access manager instances, which are bound
        /// on the plotter Adapter instance, they are generating an plotter Adapter interface,
        /// which provide the access to plot UI and trend variable management
        /// through the Adapter class. Its a window form control.
        /// </summary>
        protected void Initialize()
        {
            // Order matters: GetRelevantDropTarget keeps the first non-null target it finds, so
            // signals take priority over axes, and axes over triggers.
            DragDropManagerSignals dragDropManagerSignals = new DragDropManagerSignals(this);
            m_DragAndDropObjects.Add(dragDropManagerSignals);

            DragDropManagerAxes dragDropManagerAxes = new DragDropManagerAxes(this);
            m_DragAndDropObjects.Add(dragDropManagerAxes);

            DragDropManagerTrigger dragDropManagerTrigger = new DragDropManagerTrigger(this);
            m_DragAndDropObjects.Add(dragDropManagerTrigger);
        }
        #endregion

        #region drag and drop view

        /// <summary>
        /// Finds the higher priority drop target.
        /// </summary>
        /// <param name="e">The arguments at DragDrop</param>
        /// <returns>Found drop target</returns>
        public IDropTarget GetRelevantDropTarget(DragEventArgs e)
        {
            // The target info is refreshed before any manager is asked, so every manager judges
            // the drop against the region under the current cursor point.
            UpdateTargetInfo(new Point(e.X, e.Y));
            IDropTarget dropTarget = null, dropTargetToReturn = null;

            foreach (IPlotterDragDropObject dragDropUnit in m_DragAndDropObjects)
            {
                // Every manager is queried, even once a target is found, because each call may
                // also update that manager's own drop state.
                dropTarget = dragDropUnit.GetRelevantDropTarget(e);
                // The target found so far is passed first, so an earlier match is kept unless it
                // is null; later managers only fill a gap.
                dropTargetToReturn = GetPriorOneDropTarget(dropTargetToReturn, dropTarget);
            }

            return dropTargetToReturn;
        }

        /// <summary>
        /// Draws the context menu asked befire dropping
        /// </summary>
        /// <param name="toFill">The menu to fill</param>
        /// <param name="point">Point, where to draw at the cursor position</param>
        /// <param name="dragEventArgs">If you want add entries according to the source/complete source definition, this argument is requiered otherwise you leave it null</param>
        public void FillContextMenuDragDrop(ref ContextMenuStrip toFill, Point point, DragEventArgs dragEventArgs)
        {
            foreach (IPlotterDragDropObject dragDropObject in m_DragAndDropObjects)
            {
                // Entries are added in list order, so the menu shows signal entries first, then
                // axis entries, then trigger entries.
                if (dragDropObject != null)
                {
                    dragDropObject.FillContextMenuDragDrop(ref toFill, point, dragEventArgs);
                }
            }
        }
        #endregion

        #region Save Load Connections

        /// <summary>
        /// Saves all plotter connections to a Measurement
        /// </summary>
        /// <param name="varManagerList">Dictionary<PlotterConnectionObject.KeyPair, VariableManagerPlotter></param>
        /// <param name="unmanagedStream">Marshalled stream</param>
        public void SaveConnectionsToStream(Dictionary<PlotterConnectionObject.KeyPair, VariableManagerPlotter> varManagerList, IStream unmanagedStream)
        {
            // The same stream is passed to every variable manager in turn, so the managers write
            // one after another into one sequence; the load loop must read them back in the same
            // order.
            foreach (VariableManagerPlotter varManager in varManagerList.Values)
            {
                // The stream is attached only for this call and detached again afterwards, so a
                // manager never keeps a reference to a stream it does not own.
                varManager.SetDragDropStream(unmanagedStream);
                varManager.SaveConnections();
                varManager.SetDragDropStream(null);
            }
        }
        /// <summary>
        /// Loads all plotter connections from a Measurement
        /// </summary>
        /// <param name="varManagerList">Dictionary<PlotterConnectionObject.KeyPair, VariableManagerPlotter></param>
        /// <param name="unmanagedStream">Marshalled stream</param>
        public void LoadConnectionsFromStream(Dictionary<PlotterConnectionObject.KeyPair, VariableManagerPlotter> varManagerList, IStream unmanagedStream)
        {
            // Dictionary value order has to match the order used when saving, because each manager
            // reads its part from the shared stream position.
            foreach (VariableManagerPlotter varManager in varManagerList.Values)
            {
                varManager.SetDragDropStream(unmanagedStream);
                varManager.LoadConnections();
                varManager.SetDragDropStream(null);
            }
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Resets the targets to all plotter sub objects
        /// </summary>
        public void ResetDropTarget()
        {
            // Null entries are skipped, just as when the context menu is filled.
            foreach (IPlotterDragDropObject dragDropUnit in m_DragAndDropObjects)
            {
                if (dragDropUnit != null)
                {
                    dragDropUnit.ResetDropTarget();
                }
            }
        }

        /// <summary>
        /// Queries the plotter for DragDropInfo at the given point and stores it.
        /// </summary>
        /// <param name="point">Point in view area of plotter window.</param>
        internal void GetSourceInfo(Point point)
        {
            // The plotter writes region details into m_SourceInfo through its COM interface, so
            // the object must implement IPlotterDragDropInfo or this cast throws.
            m_DragDropComAccess.GetDropRegion(point.X, point.Y, (IPlotterDragDropInfo)m_SourceInfo);
        }
        #endregion

        #region private methods

        private void UpdateTargetInfo(Point point)
        {
            m_DragDropComAccess.GetDropRegion(point.X, point.Y, (IPlotterDragDropInfo)m_TargetInfo);
        }

        private IDropTarget GetPriorOneDropTarget(IDropTarget targetA, IDropTarget targetB)
        {
            // Returns targetA whenever it is non-null, otherwise targetB, which may be null; the
            // last else branch is never reached.
            if (targetA == null && targetB == null)
                return null;
            else if ((targetA != null) && (targetB == null))
                return targetA;
            else if ((targetA == null) && (targetB != null))
                return targetB;
            else if ((targetA != null))
                return targetA;
            else
                return null;

        }
      
        #endregion
    }

    /// <summary>
    /// Fallback signal region for drops that do not fall on a specific plotter region; the signals
    /// are added on new axes.
    /// </summary>
    internal class SignalDDRegionGeneral : SignalDDRegion
    {
        public SignalDDRegionGeneral(DragDropManagerSignals owner)
            : base(owner)
        {

        }

        protected override bool CanHandleRelevantData()
        {
            // Needs at least one signal, and at least one of them analog or binary; other signal
            // kinds are not handled here.
            if (this.SourceSignalCount >= 1 && (this.SourceIncludesAnalogSignal || this.SourceIncludesBinarySignal))
            {
                return true;
            }
            return false;
        }

        public override torneTec.PlotterLib4.PlotterDropRegions DropRegion
        {
            get { return torneTec.PlotterLib4.PlotterDropRegions.unknown_drop_region; }
        }

        protected override void InsertClipboardElement()
        {
            AddSignalsToNewAxes();
        }

        public override void FillContextMenu(ref ContextMenuStrip toFill, Point point, DragEventArgs e)
        {
            ToolStripMenuItem menuItem;

            // Move is offered only when the source is another instrument; copy is always offered.
            if (!this.IsSameInstrument)
            {
                menuItem = new ToolStripMenuItem();
                menuItem.Text = Resources.CONTEXTMENU_MOVE_SIGNALS;
                menuItem.Click += new EventHandler(contextMenuItem_Click);
                // The bool selects copy (true) or move (false), and the drag args are kept so that
                // the command can read the source data when clicked.
                menuItem.Tag = new AddSignalsToNewAxesCmd(new AddSignalsToNewAxesEventHandler(AddSignalsToNewAxes), false, e);
                toFill.Items.Add(menuItem);
            }

            menuItem = new ToolStripMenuItem();
            menuItem.Text = Resources.CONTEXTMENU_COPY_SIGNALS;
            menuItem.Click += new EventHandler(contextMenuItem_Click);
            menuItem.Tag = new AddSignalsToNewAxesCmd(new AddSignalsToNewAxesEventHandler(AddSignalsToNewAxes), true, e);
            toFill.Items.Add(menuItem);
        }

        protected override Region GetHighlightRegion(DragDropInfo targetInfo)
        {
            // The four values are reused for both calls; each call overwrites all of them before a
            // rectangle is built.
            int left = 0, top = 0, width = 0, height = 0;
            //first get the header highlight rectangle for targetInfo
            this.DragDropComAccess.GetHighlightRectange(ref left, ref top, ref width, ref height, torneTec.PlotterLib4.PlotterDropRegions.PLOTTER_AXES_HEADER, 0);
            // The highlight covers the axes header and the axis area together, so the user sees
            // that new axes will be made.
            Region highlightHeaderRegion = new Region(new Rectangle(left, top, width, height));
            this.DragDropComAccess.GetHighlightRectange(ref left, ref top, ref width, ref height, torneTec.PlotterLib4.PlotterDropRegions.PLOTTER_AXIS, 0);
            highlightHeaderRegion.Union(new Rectangle(left, top, width, height));
            return highlightHeaderRegion;
        }

        protected override Rectangle GetHighlightRectangle(DragDropInfo targetInfo)
        {
            int left = 0, top = 0, width = 0, height = 0;
            //first get the header highlight rectangle for targetInfo
            this.DragDropComAccess.GetHighlightRectange(ref left, ref top, ref width, ref height, torneTec.PlotterLib4.PlotterDropRegions.PLOTTER_AXES_HEADER, 0);
            Rectangle highlightHeaderRegion = new Rectangle(left, top, width, height);
            this.DragDropComAccess.GetHighlightRectange(ref left, ref top, ref width, ref height, torneTec.PlotterLib4.PlotterDropRegions.PLOTTER_AXIS, 0);
            return Rectangle.Union(highlightHeaderRegion, new Rectangle(left, top, width, height));
        }

        /// <summary>
        /// A drag within the same instrument defaults to Move and other sources default to Copy;
        /// the bool flags are passed to SetModifiedEffect, which decides how modifier keys change
        /// the effect.
        /// </summary>
        protected override void SetDropEffect(DragEventArgs e)
        {
            if (this.IsSameInstrument)
            {

                SetModifiedEffect(e, DragDropEffects.Move, true, false);
                return;
            }
            SetModifiedEffect(e, DragDropEffects.Copy, true, true);
        }
    }
}
