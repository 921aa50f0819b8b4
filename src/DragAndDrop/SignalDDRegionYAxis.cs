/*
 * Drop target for a y-axis: it accepts payloads with at least one analog and no binary signal, and
 * a drop or either context-menu command appends every dropped signal to the target axis through
 * AddSignalsToExistingAxis.
 */
namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    using System.Windows.Forms;
    using torneTec.Visualization.Instruments.Adapter.Properties;
    using System.Drawing;

    internal class SignalDDRegionYAxis : SignalDDRegion
    {
        #region construction
        public SignalDDRegionYAxis(DragDropManagerSignals owner)
            : base(owner)
        {
        }
        #endregion

        #region protected methods
        protected override bool CanHandleRelevantData()
        {
            // For example, two analog entries give count 2, analog true and binary false, so true;
            // a single binary entry rejects the whole payload.
            if (SourceSignalCount >= 1 && SourceIncludesAnalogSignal && !SourceIncludesBinarySignal)
                return true;

            return false;
        }
        #endregion

        #region public methods
        public override PlotterDropRegions DropRegion
        {
            get
            {
                return PlotterDropRegions.PlotterDropRegionYAxis;
            }
        }

        protected override void InsertClipboardElement()
        {
            AddSignalsToExistingAxis(this.TargetInfo.AxisID);
        }

        public override void FillContextMenu(ref ContextMenuStrip toFill, Point point, DragEventArgs e)
        {
            ToolStripMenuItem item;

            item = new ToolStripMenuItem();
            item.Text = Resources.CONTEXTMENU_MOVE_SIGNALS;
            item.Click += new System.EventHandler(contextMenuItem_Click);
            // false selects move and the second item's true selects copy; both commands target
            // TargetInfo.AxisID.
            item.Tag = new AddSignalToAxisCmd(this.TargetInfo.AxisID, new AddSignalsOnExistingAxisEventHandler(AddSignalsToExistingAxis), false, e);
            toFill.Items.Add(item);

            item = new ToolStripMenuItem();
            item.Text = Resources.CONTEXTMENU_COPY_SIGNALS;
            item.Click += new System.EventHandler(contextMenuItem_Click);
            item.Tag = new AddSignalToAxisCmd(this.TargetInfo.AxisID, new AddSignalsOnExistingAxisEventHandler(AddSignalsToExistingAxis), true, e);
            toFill.Items.Add(item);
        }

        protected override void SetDropEffect(DragEventArgs e)
        {
            if (IsSameInstrument)
            {
                // Move is default if not used in combination with STRG/SHIFT
                SetModifiedEffect(e, DragDropEffects.Move, true, true);

                // When the source axis is the target axis and holds exactly one signal, a
                // resulting Move is refused; a Copy chosen with Ctrl is left as is.
                if (IsSameAxis && GetSignalCountForAxis(this.TargetInfo.AxisID) == 1 && e.Effect == DragDropEffects.Move)
                {
                    // With None and both modifiers disabled, SetModifiedEffect sets e.Effect to
                    // None whatever keys are held.
                    SetModifiedEffect(e, DragDropEffects.None, false, false);
                }
            }
            else
            {
                // Drags from another plotter default to Copy, which Shift can turn into Move.
                SetModifiedEffect(e, DragDropEffects.Copy, true, true);
            }
        }
        #endregion
    }
}
