/*
 * Lets a single analog signal be dropped onto an existing signal slot of a plotter, where it
 * replaces the signal named by TargetInfo's axis and signal IDs. A clipboard paste replaces at
 * once, while FillContextMenu offers move-and-replace and copy-and-replace items that both carry
 * the same replace command. SetDropEffect tells apart a drop onto the same signal, onto another
 * signal of the same instrument, and onto another instrument.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using torneTec.Common.MeasurementConfiguration;
using Layouter = torneTec.Visualization.Layouter;
using torneTec.Visualization.Instruments.Adapter.Properties;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    internal class SignalDDRegionAnalogSignal : SignalDDRegion
    {
        public SignalDDRegionAnalogSignal(DragDropManagerSignals owner) : base(owner)
        {

        }

        protected override bool CanHandleRelevantData()
        {
            // Exactly one source signal is required; two or more signals, or a lone signal without
            // analog content, are refused.
            if (SourceSignalCount == 1 && SourceIncludesAnalogSignal)
                return true;

            return false;
        }

        public override PlotterDropRegions DropRegion
        {
            get
            {
                return PlotterDropRegions.Signal;
            }
        }

        protected override void InsertClipboardElement()
        {
            // no move/copy differentiation for clipboard content
            ReplaceExistingSignal(TargetInfo.AxisID, TargetInfo.SignalID);
        }

        public override void FillContextMenu(ref ContextMenuStrip toFill, Point point, DragEventArgs e)
        {
            // Both items target the same axis and signal through ReplaceExistingSignal and share
            // contextMenuItem_Click; they differ only in the flag given to ReplaceSignalCmd, false
            // here for move and true below for copy.
            ToolStripMenuItem moveMenuItem = new ToolStripMenuItem();
            moveMenuItem.Text = Resources.CONTEXTMENU_MOVE_AND_REPLACE_SIGNALS;
            moveMenuItem.Click += new EventHandler(contextMenuItem_Click);
            moveMenuItem.Tag = (new ReplaceSignalCmd(TargetInfo.AxisID, TargetInfo.SignalID, new ReplaceExistingSignalEventHandler(ReplaceExistingSignal), false, e));
            toFill.Items.Add(moveMenuItem);

            ToolStripMenuItem copyMenuItem = new ToolStripMenuItem();
            copyMenuItem.Text = Resources.CONTEXTMENU_COPY_AND_REPLACE_SIGNALS;
            copyMenuItem.Click += new EventHandler(contextMenuItem_Click);
            copyMenuItem.Tag = (new ReplaceSignalCmd(TargetInfo.AxisID, TargetInfo.SignalID, new ReplaceExistingSignalEventHandler(ReplaceExistingSignal), true, e));
            toFill.Items.Add(copyMenuItem);
        }

        protected override void SetDropEffect(DragEventArgs e)
        {
            // Dropping a signal onto itself gives None, another slot of the same instrument gives
            // Move and another instrument gives Copy; the two booleans are false only in the None
            // case.
            if (IsSameInstrument)
            {
                if (IsSameSignal)
                {
                    SetModifiedEffect(e, DragDropEffects.None, false, false);
                }
                else
                {
                    SetModifiedEffect(e, DragDropEffects.Move, true, true);
                }
            }
            else
            {
                SetModifiedEffect(e, DragDropEffects.Copy, true, true);
            }
        }
    }
}
