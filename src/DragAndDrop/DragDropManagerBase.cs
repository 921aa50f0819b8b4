using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using torneTec.Common.Interop.Win32Native;
using torneTec.Common.MeasurementConfiguration;
using torneTec.Visualization.DragAndDrop;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{ 
    /// <summary>
    /// Abstract base class for all other drag & drop managers.
    /// </summary>
    public abstract class DragDropManagerBase : IPlotterDragDropObject, IContainerDragSource
    {
        /// <summary>
        /// Managing component of drag & drop, the object that created this manager
        /// </summary>
        private DragDropAccessManager m_Owner;
        /// <summary>
        /// Variable managers of the drag source.
        /// </summary>
        private Dictionary<PlotterConnectionObject.KeyPair, VariableManagerPlotter> m_VariableManagersDragSource;
        /// <summary>
        /// Reference to the currently hit drop target.
        /// </summary>
        private BaseDDRegion m_DropTarget;

        /// <summary>
        /// The format name that must be present in the drag data for this manager to take part in
        /// the drag.
        /// </summary>
        protected abstract string GetClipboardFormat();

        /// <summary>
        /// May return null when the region is not handled or the data does not fit it.
        /// </summary>
        protected abstract BaseDDRegion CreateRelevantDropTarget(DragEventArgs e);

        /// <summary>
        /// Creates a new instance of the DragDropManagerBase class.
        /// </summary>
        /// <param name="owner">Managing component of drag & drop, the object that created this manager.</param>
        public DragDropManagerBase(DragDropAccessManager owner)
        {
            m_Owner = owner;
        }

        /// <summary>
        /// Returns the owner, the object that created this manager
        /// </summary>
        protected DragDropAccessManager Owner
        {
            get
            {
                return m_Owner;
            }
        }

                /// <summary>
        /// Variable managers of the drag source.
        /// </summary>
        public Dictionary<PlotterConnectionObject.KeyPair, VariableManagerPlotter> VariableManagersDragSource
        {
            get
            {
                return m_VariableManagersDragSource;
            }
            set
            {
                m_VariableManagersDragSource = value;
            }
        }

        /// <summary>
        /// Gets or sets the current drop target.
        /// </summary>
        protected BaseDDRegion DropTarget
        {
            get
            {
                return m_DropTarget;
            }
            set
            {
                m_DropTarget = value;
            }
        }

        /// <summary>
        /// Stores copy of current data in data object, which is sent to the drop target.
        /// </summary>
        /// <returns>DataObject needed for this kind of drag & drop.</returns>
        public virtual IClipboardDataBase GetDataObject()
        {
            // The default gives no data object; managers that act as drag sources override this.
            return null;
        }

        /// <summary>
        /// Gets an IDropTarget for DragEventArgs. The current DragEventArgs contain the relevant data to be dragged. Calls CreateRelevantDropTarget to get derived type.
        /// </summary>
        /// <param name="e">Drag event arguments with relevant data.</param>
        /// <returns>In case the data is in a supported format the relevant IDropTarget object is returned, null otherwise.</returns>
        public IDropTarget GetRelevantDropTarget(DragEventArgs e)
        {
            if (IsFormatOnClipboard(e))
            {
                // The cached drop target is reused while the pointer stays in the same region, and
                // rebuilt when the region changes. A null result from CreateRelevantDropTarget is
                // cached too, so it is recreated on every call.
                if (DropTarget == null || DropTarget.DropRegion != CurrentDropRegion)
                {
                    DropTarget = CreateRelevantDropTarget(e);
                }

                return DropTarget;
            }
            // Data without this manager's format never gets a drop target, even if one is cached.
            return null;
        }

        /// <summary>
        /// Fills context menu via relevant drop target.
        /// </summary>
        /// <param name="toFill">Context menu that should be filled with additional elements via drop behavior.</param>
        /// <param name="point">The point where the context menu is shown.</param>
        /// <param name="dragEventArgs">Drag event arguments with relevant data.</param>
        public void FillContextMenuDragDrop(ref ContextMenuStrip toFill, System.Drawing.Point point, DragEventArgs dragEventArgs)
        {
            // Only fills the menu when a drop target is cached from GetRelevantDropTarget and the
            // data still carries this manager's format.
            if (DropTarget != null && IsFormatOnClipboard(dragEventArgs))
            {
                DropTarget.FillContextMenu(ref toFill, point, dragEventArgs);
            }
        }

        /// <summary>
        /// Strings allowing to clarify what is allowed to perform drag & drop.
        /// Method should be implemented by classes derived from DragDropManagerBase.
        /// </summary>
        /// <returns>String available drag format.</returns>
        public virtual string GetAvailableDragFormat()
        {
            // An empty string means this manager offers nothing to drag.
            return "";
        }

        /// <summary>
        /// Checks whether data of given informations is on clipboard and data is relevant.
        /// </summary>
        /// <param name="e">Drag event arguments</param>
        /// <returns>True if is clipboard format, false otherwise.</returns>
        private bool IsFormatOnClipboard(DragEventArgs e)
        {
            bool ret = false;
            // This is an exact, case-sensitive match against each offered format name.
            string[] formats = e.Data.GetFormats();
            foreach (string format in formats)
            {
                if (format == GetClipboardFormat())
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Gets the current drop region; might be overridden by derived managers.
        /// </summary>
        protected virtual PlotterDropRegions CurrentDropRegion
        {
            get
            {
                return this.Owner.TargetInfo.DropRegion;
            }
        }

        /// <summary>
        /// Returns the targetinfo.
        /// </summary>
        public DragDropInfo TargetInfo
        {
            get
            {
                return m_Owner.TargetInfo;
            }
        }

        /// <summary>
        /// Returns the sourceinfo.
        /// </summary>
        public DragDropInfo SourceInfo
        {
            get
            {
                return m_Owner.SourceInfo;
            }
        }

        /// <summary>
        /// Interface to drag & drop calls to the plotter application
        /// </summary>
        public IDragDropPlotter DragDropComAccess
        {
            get
            {
                return m_Owner.DragDropComAccess;
            }
        }

        /// <summary>
        /// Interface for measurement drag & drop to the plotter application
        /// </summary>
        public IMeasurementDragDropServices MeasurementAccess
        {
            get
            {
                return m_Owner.MeasurementAccess;
            }
        }

        /// <summary>
        /// Returns the associated plotterconnectionobject.
        /// </summary>
        public PlotterConnectionObject PlotterConnectionObject
        {
            get
            {
                return m_Owner.PlotterConnectionObject;
            }
        }

                /// <summary>
        /// Loads the connections of the given variable managers from the unmanaged stream.
        /// </summary>
        public void LoadConnectionsFromStream(Dictionary<PlotterConnectionObject.KeyPair, VariableManagerPlotter> varManagerList, IStream unmanagedStream)
        {
            m_Owner.LoadConnectionsFromStream(varManagerList, unmanagedStream);
        }

                /// <summary>
        /// Returns the WindowLayouter service interface for hittest.
        /// </summary>
        public torneTec.Visualization.Layouter.ISensitiveRegion SensitiveRegion
        {
            get
            {
                return m_Owner.SensitiveRegion;
            }
        }
        
                /// <summary>
        /// Returns the ILayeredWindow access for drag image.
        /// </summary>
        public ILayeredWindow LayeredWindow
        {
            get
            {
                return m_Owner.LayeredWindow;
            }
        }

                /// <summary>
        /// Returns the DragImageHelper instance.
        /// </summary>
        public DragImageHelper DragImageHelper
        {
            get
            {
                return m_Owner.DragImageHelper;
            }
        }

        /// <summary>
        /// Resets the current drop target.
        /// </summary>
        public void ResetDropTarget()
        {
            // The next GetRelevantDropTarget call then builds a new target even if the region has
            // not changed.
            m_DropTarget = null;
        }

        /// <summary>
        /// Empty drag & drop implementation by default
        /// </summary>
        public virtual void NotifyDropEffect(DragDropEffects effect)
        {

        }
    }
}
