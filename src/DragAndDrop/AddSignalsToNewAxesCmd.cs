/*
 * Keeps a parameterless callback that adds the dragged signals to new axes; Execute runs the
 * inherited signal-command step before calling it.
 */
using System.Windows.Forms;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Command to add new signals to new axes.
    /// </summary>
    class AddSignalsToNewAxesCmd : SignalBaseCmd
    {
        private AddSignalsToNewAxesEventHandler m_FunctionToCall;

        public AddSignalsToNewAxesCmd(AddSignalsToNewAxesEventHandler functionToCall, bool copy, DragEventArgs e) : base(copy, e)
        {
            m_FunctionToCall = functionToCall;
        }
        public override void Execute()
        {
            base.Execute();
            m_FunctionToCall();
        }
    }
}
