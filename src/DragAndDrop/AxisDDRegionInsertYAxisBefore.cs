/*
 * Drop region in front of an existing Y axis, created by the axes manager when the target drop
 * region is AxisInsertBeforeRegion. A plain drop and both context-menu commands call AddNewAxis
 * with the hovered axis ID and AxisInsertBeforeRegion. Within the same instrument the default
 * effect is a move, and from another instrument it is a copy.
 */
using torneTec.Visualization.Instruments.Adapter.Properties;
using System.Windows.Forms;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    class AxisDDRegionInsertYAxisBefore : AxisDDRegion
    {
        public AxisDDRegionInsertYAxisBefore(DragDropManagerAxes owner) : base(owner)
        {
        }

        protected override bool CanHandleRelevantData()
        {
            // Accepts any data here, because the manager creates this region only after it has
            // found the axis clipboard format among the dragged formats.
            return true;
        }

        /// <summary>
        /// Drop target region.
        /// </summary>
        public override PlotterDropRegions DropRegion
        {
            get
            {
                return PlotterDropRegions.AxisInsertBeforeRegion;
            }
        }

        protected override void InsertClipboardElement()
        {
            // A plain drop uses the target axis ID from the owner's current TargetInfo, so the new
            // axis is placed before the axis under the cursor.
            AddNewAxis(TargetInfo.AxisID, PlotterDropRegions.AxisInsertBeforeRegion);
        }

        protected override void SetDropEffect(DragEventArgs e)
        {
            // Inside one instrument the default is Move; the axes manager's NotifyDropEffect then
            // deletes the source axis. From another instrument the default is Copy, so the source
            // is left as it is.
            if (this.IsSameInstrument)
            {
                SetModifiedEffect(e, DragDropEffects.Move, true, true);
            }
            else
            {
                SetModifiedEffect(e, DragDropEffects.Copy, true, true);
            }
        }

        /// <summary>
        /// Fills the context menu accoring to the supported menu items.
        /// </summary>
        /// <param name="toFill">Context menu to be filled.</param>
        /// <param name="point">The point where the context menu is shown.</param>
        /// <param name="e">Event arguments.</param>
        public override void FillContextMenu(ref ContextMenuStrip toFill, System.Drawing.Point point, DragEventArgs e)
        {
            ToolStripMenuItem contextMenuStripItem = new ToolStripMenuItem();
            contextMenuStripItem.Text = Resources.CONTEXTMENU_MOVE_AXIS;
            contextMenuStripItem.Click += new System.EventHandler(contextMenuItem_Click);
            // The move entry stores its command in Tag with copy set to false and the same
            // AddNewAxis callback that a plain drop uses.
            contextMenuStripItem.Tag = new AddAxisCmd(this.TargetInfo.AxisID, PlotterDropRegions.AxisInsertBeforeRegion, new AddNewAxisEventHandler(AddNewAxis), false, e);
            toFill.Items.Add(contextMenuStripItem);

            ToolStripMenuItem copyContextMenuStripItem = new ToolStripMenuItem();
            copyContextMenuStripItem.Text = Resources.CONTEXTMENU_COPY_AXIS;
            copyContextMenuStripItem.Click += new System.EventHandler(contextMenuItem_Click);
            // The copy entry differs from the move entry only in passing true for copy.
            copyContextMenuStripItem.Tag = new AddAxisCmd(this.TargetInfo.AxisID, PlotterDropRegions.AxisInsertBeforeRegion, new AddNewAxisEventHandler(AddNewAxis), true, e);
            toFill.Items.Add(copyContextMenuStripItem);
        }
    }
}
