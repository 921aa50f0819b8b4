using System.Windows.Forms;
using torneTec.Visualization.Instruments.Adapter.Properties;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Drag and drop region for binary signal insertion.
    /// </summary>
    class SignalDDRegionBinarySignalInsertAfter : SignalDDRegion
    {
        /// <summary>
        /// Initializes a new instance of the SignalDDRegionBinarySignalInsertAfter class.
        /// </summary>
        /// <param name="owner">The owner drag and drop manager.</param>
        public SignalDDRegionBinarySignalInsertAfter(DragDropManagerSignals owner) :
            base(owner)
        {
        }

        /// <summary>
        /// Determines whether the drag and drop manager can handle the relevant data.
        /// </summary>
        /// <returns>True, if the drag and drop manager can handle the relevant data, false if not.</returns>
        protected override bool CanHandleRelevantData()
        {
            // Accepts exactly one dragged signal, and only if it is a binary signal.
            if (this.SourceSignalCount == 1  && this.SourceIncludesBinarySignal)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Sets the drop effect depending on the relevant data, modifier keys and mouse buttons.
        /// </summary>
        /// <param name="e">Drag drop arguments.</param>
        protected override void SetDropEffect(DragEventArgs e)
        {
            // Within the same instrument the default effect is Move; across instruments it is
            // Copy. The modifier keys can still change it inside SetModifiedEffect.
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
            contextMenuStripItem.Text = Resources.CONTEXTMENU_MOVE_BINARY_SIGNALS;
            contextMenuStripItem.Click += new System.EventHandler(contextMenuItem_Click);
            // The Move item passes false as the copy flag and the Copy item passes true. Each
            // command carries the drag arguments so it can act on the drop later.
            contextMenuStripItem.Tag = new AddSignalAtPositionCmd(TargetInfo.AxisID, TargetInfo.SignalID, false, new AddSignalAtPositionEventHandler(AddSignalAtPosition), false, e);
            toFill.Items.Add(contextMenuStripItem);

            ToolStripMenuItem copyContextMenuStripItem = new ToolStripMenuItem();
            copyContextMenuStripItem.Text = Resources.CONTEXTMENU_COPY_BINARY_SIGNALS;
            copyContextMenuStripItem.Click += new System.EventHandler(contextMenuItem_Click);
            copyContextMenuStripItem.Tag = new AddSignalAtPositionCmd(TargetInfo.AxisID, TargetInfo.SignalID, false, new AddSignalAtPositionEventHandler(AddSignalAtPosition), true, e);
            toFill.Items.Add(copyContextMenuStripItem);
        }

        /// <summary>
        /// Drop target region.
        /// </summary>
        public override PlotterDropRegions DropRegion
        {
            get
            {
                return PlotterDropRegions.BinarySignalInsertAfterRegion;
            }
        }

        protected override void InsertClipboardElement()
        {
            // A direct drop uses the target axis and signal from the moment of the drop.
            AddSignalAtPosition(TargetInfo.AxisID, TargetInfo.SignalID, false);
        }
    }
}
