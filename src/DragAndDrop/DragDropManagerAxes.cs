using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using torneTec.Common.Interop.Win32Native;
using torneTec.Common.MeasurementConfiguration;
using torneTec.Visualization.DragAndDrop;
using torneTec.Visualization.Instruments.Adapter.DragAndDrop;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Instrument drag & drop manager for axes drop handling.
    /// </summary>
    public class DragDropManagerAxes : DragDropManagerBase
    {
        /// <summary>
        /// Initializes a new instance of the DragDropManagerAxes class.
        /// </summary>
        /// <param name="owner">Managing component of drag & drop, the object that created this manager.</param>
        public DragDropManagerAxes(DragDropAccessManager owner) :
            base(owner)
        {
        }

        /// <summary>
        /// Stores copy of current axis with unmanaged stream and connection objects in drag object, which is sent to the drop target.
        /// </summary>
        /// <returns>The data object.</returns>
        public override IClipboardDataBase GetDataObject()
        {
            PlotterAxesDataObject dataObject = new PlotterAxesDataObject();

            // Is there a valid data object?
            if (dataObject != null)
            {
                // A new drag starts here, so a drop target cached from an earlier drag is dropped.
                DropTarget = null;

                IStream unmanagedStream;
                // The second argument is true, so the HGLOBAL is freed when the stream is
                // released.
                Ole32.CreateStreamOnHGlobal(System.IntPtr.Zero, true, out unmanagedStream);

                dataObject.SourceInfo = Owner.SourceInfo;

                dataObject.VariableManagerList = this.PlotterConnectionObject.GetVariableManagerListForAxis(Owner.SourceInfo.AxisID);

                // The axis data is written to the stream first and its connections after it, so
                // whoever reads the stream has to read them in the same order.
                Owner.DragDropComAccess.GetAxis(Owner.SourceInfo.AxisID, unmanagedStream);

                Owner.SaveConnectionsToStream(dataObject.VariableManagerList, unmanagedStream);

                dataObject.UnmanagedStream = unmanagedStream;
            }

            return dataObject;
        }

        /// <summary>
        /// Returns the relevant droptarget region for the mouse position. This method is needed by GetRelevantDropTarget.
        /// </summary>
        /// <param name="e">Drag event arguments with relevant data.</param>
        /// <returns>The dropregion.</returns>
        protected override BaseDDRegion CreateRelevantDropTarget(DragEventArgs e)
        {
            BaseDDRegion newDropTarget = null;
            // Only the insert-before and insert-after regions accept an axis; any other region
            // leaves the target null.
            switch (Owner.TargetInfo.DropRegion)
            {
                case PlotterDropRegions.AxisInsertAfterRegion:
                    newDropTarget = new AxisDDRegionInsertYAxisAfter(this);
                    break;
                case PlotterDropRegions.AxisInsertBeforeRegion:
                    newDropTarget = new AxisDDRegionInsertYAxisBefore(this);
                    break;
            }

            // Test that data is relevant for drop region
            if (newDropTarget != null && !newDropTarget.CanHandleRelevantData(e))
            {
                newDropTarget = null;
            }

            return newDropTarget;
        }

        /// <summary>
        /// Gets the clipboard format for axes.
        /// </summary>
        /// <returns>String</returns>
        protected override string GetClipboardFormat()
        {
            return "Plotter_Axis_Format";
        }

        /// <summary>
        /// Allows strings to clarify what is allowed to perform drag & drop.
        /// </summary>
        /// <returns>String.</returns>
        public override string GetAvailableDragFormat()
        {
            string format = "";
            // This format is offered only when the source is a whole axis (AxisID 0 or higher,
            // SignalID -1, main axis region) or an axis insert region.
            if (ExistRelevantData)
            {
                format = "Plotter_Axis_Format";
            }
            return format;
        }

        /// <summary>
        /// Called by DataObject to notify after drop effect was reported. After an axis is moved away, it must be deleted here.
        /// </summary>
        /// <param name="effect">Effect from drop target.</param>
        public override void NotifyDropEffect(DragDropEffects effect)
        {
            // The source axis is deleted only after a move; a copy or a cancelled drop leaves it
            // in place.
            if (effect == DragDropEffects.Move)
            {
                this.DragDropComAccess.DeleteAxis(Owner.SourceInfo.AxisID);
            }
        }

        /// <summary>
        /// Is there any relevant data for this drag drop manager?
        /// </summary>
        private bool ExistRelevantData
        {
            get
            {
                // Does selected object support drag & drop?
                if (Owner.SourceInfo != null)
                {
                    // Is an existing axis to be dragged?
                    if ((Owner.SourceInfo.AxisID >= 0 && Owner.SourceInfo.SignalID == -1 && Owner.SourceInfo.DropRegion == PlotterDropRegions.AxisMainRegion) ||
                         Owner.SourceInfo.DropRegion == PlotterDropRegions.AxisInsertAfterRegion ||
                         Owner.SourceInfo.DropRegion == PlotterDropRegions.AxisInsertBeforeRegion)
                        return true;
                }

                // no valid axis or fired on windowmanager
                return false;
            }
        }
    }
}
