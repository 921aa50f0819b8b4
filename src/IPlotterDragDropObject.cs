using torneTec.Visualization.DragAndDrop;
using System.Windows.Forms;

namespace torneTec.Visualization.Instruments.Adapter
{
	///<summary>
	/// Interface for drop target extension, needed for drag & drop.
	///</summary>
    public interface IPlotterDragDropObject
    {
        /// <summary>
        /// Data offered by a drag that starts from the plotter.
        /// </summary>
        IClipboardDataBase GetDataObject();
        /// <summary>
        /// Returns the drop target under the cursor for this event. It may be null when nothing
        /// accepts the drop.
        /// </summary>
        IDropTarget GetRelevantDropTarget(DragEventArgs e);		     		    
        /// <summary>
        /// The menu is passed by ref, so an implementation may replace it with a new one.
        /// </summary>
        void FillContextMenuDragDrop(ref ContextMenuStrip toFill, System.Drawing.Point point,
            DragEventArgs dragEventArgs);
        /// <summary>
        /// Clears the current drop target, for example after a drop or when the drag leaves.
        /// </summary>
        void ResetDropTarget();		 
        string GetAvailableDragFormat();
    }
}
