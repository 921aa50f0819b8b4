/*
 * Drop target for one binary signal. Its parameterless CanHandleRelevantData returns false for any
 * payload. Dropping calls ReplaceExistingSignal for TargetInfo.SignalID, and the context menu
 * offers the same replacement wrapped in ReplaceSignalCmd objects.
 */
namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    using System.Windows.Forms;
    using torneTec.Visualization.Instruments.Adapter.Properties;
    using System.Drawing;

    internal class SignalDDRegionBinarySignal : SignalDDRegion
    {
        #region construction
        public SignalDDRegionBinarySignal(DragDropManagerSignals owner)
            : base(owner)
        {
        }
        #endregion

        #region protected methods
        protected override bool CanHandleRelevantData()
        {
            return false;
        }
        #endregion

        #region public methods
        public override PlotterDropRegions DropRegion
        {
            get
            {
                return PlotterDropRegions.PlotterDropRegionBinarySignal;
            }
        }

        protected override void InsertClipboardElement()
        {
            // The dropped signal replaces the target binary signal in place on axis AXISID_LOGICANALYZER.
            ReplaceExistingSignal(DragDropAccessManager.AXISID_LOGICANALYZER, TargetInfo.SignalID);
        }

        public override void FillContextMenu(ref ContextMenuStrip toFill, Point point, DragEventArgs e)
        {
            ToolStripMenuItem item;

            item = new ToolStripMenuItem();
            item.Text = Resources.CONTEXTMENU_MOVE_AND_REPLACE_BINARY_SIGNALS;
            item.Click += new System.EventHandler(contextMenuItem_Click);
            // false selects move and the second item's true selects copy, matching the two menu
            // texts; both commands hold ReplaceExistingSignal as their handler.
            item.Tag = new ReplaceSignalCmd(DragDropAccessManager.AXISID_LOGICANALYZER, TargetInfo.SignalID, new ReplaceExistingSignalEventHandler(ReplaceExistingSignal), false, e);
            toFill.Items.Add(item);

            item = new ToolStripMenuItem();
            item.Text = Resources.CONTEXTMENU_COPY_AND_REPLACE_BINARY_SIGNALS;
            item.Click += new System.EventHandler(contextMenuItem_Click);
            item.Tag = new ReplaceSignalCmd(DragDropAccessManager.AXISID_LOGICANALYZER, TargetInfo.SignalID, new ReplaceExistingSignalEventHandler(ReplaceExistingSignal), true, e);
            toFill.Items.Add(item);
        }

        /// <summary>
        /// Same-instrument drags default to Move and others to Copy; Ctrl or Shift can switch the
        /// default, and the result falls to None unless AllowedEffect contains it.
        /// </summary>
        protected override void SetDropEffect(DragEventArgs e)
        {
            if (IsSameInstrument)
            {
                // Dropping a one-entry payload onto its own axis and signal ids is refused
                // outright, with both modifier keys disabled.
                if (IsSameSignal)
                {
                    // Disallow dropping a signal on the same axis on the same position
                    SetModifiedEffect(e, DragDropEffects.None, false, false);
                }
                else
                {
                    // Move is default if not used in combination with STRG/SHIFT
                    SetModifiedEffect(e, DragDropEffects.Move, true, true);
                }
            }
            else
            {
                // Ctrl leaves Copy unchanged here, since SetModifiedEffect applies it only to Move
                // or None; Shift turns it into Move.
                SetModifiedEffect(e, DragDropEffects.Copy, true, true);
            }
        }
        #endregion

    }
}
