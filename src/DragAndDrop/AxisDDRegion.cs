using System;
using torneTec.Visualization.DragAndDrop;
using System.Windows.Forms;
using torneTec.Visualization.Instruments.DragAndDrop;
using torneTec.Visualization.Instruments.Adapter.Properties;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Defines the AxisDDRegion.
    /// </summary>
    public abstract class AxisDDRegion : BaseDDRegion
    {
        /// <summary>
        /// Holds the AxesDataObject for later use.
        /// </summary>
        private PlotterAxesDataObject m_AxesDataObject;

        /// <summary>
        /// Checks whether the region can handle the dragged data.
        /// </summary>
        /// <returns>True if the data can be handled.</returns>
        protected abstract bool CanHandleRelevantData();

        /// <summary>
        /// Constructor of the AxisDDRegion
        /// </summary>
        /// <param name="owner">The global drag and drop handler for the signals.</param>
        public AxisDDRegion(DragDropManagerBase owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets/Sets the axesDataObject.
        /// </summary>
        public PlotterAxesDataObject AxesDataObject
        {
            get { return m_AxesDataObject; }
            set { m_AxesDataObject = value; }
        }

        /// <inheritdoc/>
        public override bool CanHandleRelevantData(DragEventArgs e)
        {
            if (AxesDataObject == null)
            {
                // The axes data object is read once per region and cached; later calls reuse it
                // even if e.Data holds other data. The cast throws if e.Data does not implement
                // IClipboardDataContainer.
                AxesDataObject = (PlotterAxesDataObject)((IClipboardDataContainer)e.Data).GetData("Plotter_Axis_Format");
            }
            // The cached object is not checked here; subclasses decide with it via the
            // parameterless overload.
            return CanHandleRelevantData();
        }

        /// <inheritdoc/>
        protected override void SetUsedFormat(DragEventArgs e)
        {
            // Any exception from marking the used format is swallowed, so a container that rejects
            // the format does not stop the drop.
            try
            {
                ((IClipboardDataContainer)e.Data).SetUsedFormat("Plotter_Axis_Format");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds a new axis with signals to an instrument.
        /// </summary>
        /// <param name="newPosition">The position to add a new axis there</param>
        /// <param name="region">The destination region</param>
        protected void AddNewAxis(int newPosition, PlotterDropRegions region)
        {
            // Without cached axes data nothing is added, silently.
            if (m_AxesDataObject != null)
            {
                // Rewind the shared stream to its start before reading; the same stream is read
                // twice below, first by AddAxis and then by LoadConnectionsFromStream.
                m_AxesDataObject.UnmanagedStream.Seek(0, 0, IntPtr.Zero);

                // The new axis key is taken before building the variable manager list, because
                // that list is created for this key.
                int newAxisID = DragDropComAccess.GetNextAxisKey();
                PlotterConnectionObject.CreateVariableManagerListForDragAndDrop(m_AxesDataObject.VariableManagerList, newAxisID,
                    0);
                // The axis is created next to TargetInfo.AxisID; the region decides on which side.
                DragDropComAccess.AddAxis(newAxisID, TargetInfo.AxisID, region, m_AxesDataObject.UnmanagedStream);
                DragDropManager.LoadConnectionsFromStream(PlotterConnectionObject.GetVariableManagerList(), m_AxesDataObject.UnmanagedStream);
                // The temporary variable manager list is deleted only after the connections have
                // been loaded from it.
                PlotterConnectionObject.DeleteVariableManagerList();
            }
        }

        /// <summary>
        /// Checks whether DestInfo and SourceInfo are the same, regardless the AxisID.
        /// </summary>
        protected bool IsSameInstrument
        {
            get
            {
                // Only the plotter IDs are compared; dropping on a different axis of the same
                // plotter still counts as the same instrument. This dereferences m_AxesDataObject,
                // so it must be set beforehand.
                if (TargetInfo.PlotterID == m_AxesDataObject.SourceInfo.PlotterID)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
