using System.Drawing;
using System.Windows.Forms;
using torneTec.Visualization.Layouter;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Interface for plotter objects, which shall support Drag and Drop.
    /// </summary>
    public interface IPlotterDragDropObject
    {
        /// <summary>
        /// This method fills the data object with the deepest possible hit dSPACEx vari-
        /// able for the plotter. Drag delivers the mouse position pointer, because the
        /// specific variables know the hit test.
        /// </summary>
        /// <param name="cdo"> The data container object to insert variable into.</param>
        /// <param name="point"> The mouse position shape is used for hit test. </param>
        /// <returns>In case a variable could get inserted into the data object true will
        /// returned, false otherwise.</returns>
        bool FillDataObject(ref IClipboardDataContainer cdo, Point point);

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
    }
}
