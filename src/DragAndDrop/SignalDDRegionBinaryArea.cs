using torneTec.Visualization.DragAndDrop;
using torneTec.Visualization.Instruments.Adapter.DragAndDrop;
using System.Windows.Forms;
using System;
using System.Drawing;
using torneTec.Visualization.Instruments.Adapter.Properties;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Defines the SignalDDRegionBinaryArea.
    /// </summary>
    class SignalDDRegionBinaryArea : SignalDDRegion
    {
        /// <summary>
        /// Constructor of the SignalDDRegionBinaryArea
        /// </summary>
        /// <param name="owner">The global drag and drop handler for the signals.</param>
        public SignalDDRegionBinaryArea(DragDropManagerSignals owner)
            : base(owner)
        {
        }

        /// <inheritdoc/>
        protected override bool CanHandleRelevantData()
        {
            // Binary area accepts a drop only when at least one signal is dragged and none is
            // analog; a single analog signal rejects the whole set.
            if ((SourceSignalCount >= 1) && (!SourceIncludesAnalogSignal))
            {
                return true;
            }
            return false;
        }

        /// <inheritdoc/>
        public override PlotterDropRegions DropRegion
        {
            get
            {
                return PlotterDropRegions.BinaryArea;
            }
        }

        /// <inheritdoc/>
        protected override void InsertClipboardElement()
        {
            // AXISID_LOGICANALYZER is passed as the axis ID, the same value both context menu commands use, so a
            // plain drop and a menu choice target the same axis.
            AddSignalsToExistingAxis(DragDropAccessManager.AXISID_LOGICANALYZER);
        }

        /// <inheritdoc/>
        protected override void SetDropEffect(DragEventArgs e)
        {
            // Default effect for this region is Copy; the two true flags are passed through to
            // SetModifiedEffect unchanged.
            SetModifiedEffect(e, DragDropEffects.Copy, true, true);
        }

        /// <inheritdoc/>
        public override void FillContextMenu(ref ContextMenuStrip toFill, Point point, DragEventArgs e)
        {
            // Right-button drop: the move item carries copy=false and the copy item copy=true,
            // both bound to the same axis ID and the same drag arguments.
            ToolStripMenuItem movesignals = new ToolStripMenuItem();
            movesignals.Text = Properties.Resources.CONTEXTMENU_MOVE_BINARY_SIGNALS;
            movesignals.Click += new System.EventHandler(contextMenuItem_Click);
            movesignals.Tag = new AddSignalToAxisCmd(DragDropAccessManager.AXISID_LOGICANALYZER, new AddSignalsOnExistingAxisEventHandler(this.AddSignalsToExistingAxis),
                false, e);
            toFill.Items.Add(movesignals);
            ToolStripMenuItem copysignals = new ToolStripMenuItem();
            copysignals.Text = Properties.Resources.CONTEXTMENU_COPY_BINARY_SIGNALS;
            copysignals.Click += new System.EventHandler(contextMenuItem_Click);
            copysignals.Tag = new AddSignalToAxisCmd(DragDropAccessManager.AXISID_LOGICANALYZER, new AddSignalsOnExistingAxisEventHandler(this.AddSignalsToExistingAxis),
                true, e);
            toFill.Items.Add(copysignals);
        }
    }
}
