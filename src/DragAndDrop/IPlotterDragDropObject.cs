using System.Drawing;
using System.Windows.Forms;
using torneTec.Visualization.DragAndDrop;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Interface for plotter objects, which shall support Drag and Drop.
    /// </summary>
    public interface IPlotterDragDropObject
    {
        /// <summary>
        /// Data offered by a drag that starts from the plotter.
        /// </summary>
        IClipboardDataBase GetDataObject();

        /// <summary>
        /// This method delivers the most appropriate drop target for the current drag
        /// and drop operation.
        /// </summary>
        /// <param name="e">The drag event arguments.</param>
        /// <returns>The most appropriate drop target.</returns>
        IDropTarget GetRelevantDropTarget(DragEventArgs e);

        /// <summary>
        /// Fills the given context menu strip with aggregated tools based on the cur-
        /// rently applicable drop targets.
        /// </summary>
        /// <param name="toFill">The context menu to fill in.</param>
        /// <param name="point">The mouse position.</param>
        /// <param name="dragEventArgs">The current drag and drop properties.</param>
        void FillContextMenuDragDrop(ref ContextMenuStrip toFill, Point point, DragEventArgs dragEventArgs);

        /// <summary>
        /// Resets the current drop target.
        /// </summary>
        void ResetDropTarget();

        string GetAvailableDragFormat();
    }
}
