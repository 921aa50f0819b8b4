/*
 * Handles a drop of a dragged axis into the region after an existing Y axis. The base class reads
 * the axis data from the drag data, so this region accepts any drag that gets that far. A plain
 * drop and both context menu commands lead to AddNewAxis with the target's axis ID and YAxisAfter.
 * The effect is Move when the source is in the same plotter and Copy otherwise.
 */
using System;
using torneTec.Visualization.Instruments.DragAndDrop;
using torneTec.Visualization.DragAndDrop;
using System.Windows.Forms;
using System.Drawing;
using torneTec.Visualization.Instruments.Adapter.DragAndDrop;
using torneTec.Visualization.Instruments.Adapter.Properties;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Defines the AxisDDRegionInsertYAxisAfter.
    /// </summary>
    class AxisDDRegionInsertYAxisAfter : AxisDDRegion
    {
        /// <summary>
        /// Constructor of the AxisDDRegionInsertYAxisAfter
        /// </summary>
        /// <param name="owner">The global drag and drop handler for the axes.</param>
        public AxisDDRegionInsertYAxisAfter(DragDropManagerAxes owner)
            : base(owner)
        {
        }

        /// <inheritdoc/>
        protected override bool CanHandleRelevantData()
        {
            // AxesDataObject has already been loaded by the base
            // CanHandleRelevantData(DragEventArgs), so nothing more is checked here.
            return true;
        }

        /// <inheritdoc/>
        public override PlotterDropRegions DropRegion
        {
            get
            {
                return PlotterDropRegions.YAxisAfter;
            }
        }

        /// <inheritdoc/>
        protected override void InsertClipboardElement()
        {
            // The target axis ID and YAxisAfter are passed so that the new axis is placed next to
            // the axis under the drop.
            AddNewAxis(TargetInfo.AxisID, PlotterDropRegions.YAxisAfter);
        }

        /// <inheritdoc/>
        protected override void SetDropEffect(DragEventArgs e)
        {
            // A matching PlotterID means the axis stays in one plotter, so it is moved; a drag
            // from another plotter is copied.
            if (IsSameInstrument)
            {
                SetModifiedEffect(e, DragDropEffects.Move, true, true);
            }
            else
            {
                SetModifiedEffect(e, DragDropEffects.Copy, true, true);
            }
        }

        /// <inheritdoc/>
        public override void FillContextMenu(ref ContextMenuStrip toFill, Point point, DragEventArgs e)
        {
            ToolStripMenuItem moveMenuItem = new ToolStripMenuItem();
            moveMenuItem.Text = Properties.Resources.CONTEXTMENU_MOVE_AXIS;
            moveMenuItem.Click += new System.EventHandler(contextMenuItem_Click);
            // The two menu items differ only in the last flag given to AddAxisCmd: false here and
            // true for the copy item.
            moveMenuItem.Tag = new AddAxisCmd(TargetInfo.AxisID, PlotterDropRegions.YAxisAfter, new AddNewAxisEventHandler(this.AddNewAxis),
                false, e);
            toFill.Items.Add(moveMenuItem);
            ToolStripMenuItem copyMenuItem = new ToolStripMenuItem();
            copyMenuItem.Text = Properties.Resources.CONTEXTMENU_COPY_AXIS;
            copyMenuItem.Click += new System.EventHandler(contextMenuItem_Click);
            copyMenuItem.Tag = new AddAxisCmd(TargetInfo.AxisID, PlotterDropRegions.YAxisAfter, new AddNewAxisEventHandler(this.AddNewAxis),
                true, e);
            toFill.Items.Add(copyMenuItem);
        }
    }
}
