using System.Windows.Forms;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Class for allowing the moving and copying of signals on existing axes.
    /// </summary>
    class AddSignalToAxisCmd : SignalBaseCmd
    {
        /// <summary>
        /// The axisID.
        /// </summary>
        private int m_AxisID;

        /// <summary>
        /// The method to execute.
        /// </summary>
        private AddSignalsOnExistingAxisEventHandler m_FunctionToCall;

        /// <summary>
        /// Constructor of the command.
        /// </summary>
        /// <param name="axisID">The destination axisID</param>
        /// <param name="functionToCall">The method to execute.</param>
        /// <param name="copy">The modus of signal drag and drop.</param>
        /// <param name="e">The parameter of the dragDrop handling method.</param>
        public AddSignalToAxisCmd(int axisID, AddSignalsOnExistingAxisEventHandler functionToCall, bool copy, DragEventArgs e)
            : base(copy, e)
        {
            m_AxisID = axisID;
            m_FunctionToCall = functionToCall;
        }

        /// <summary>
        /// Execute the command.
        /// </summary>
        public override void Execute()
        {
            // The base command runs first so its copy/move handling for the drag arguments takes
            // place before the signals are added.
            base.Execute();
            // The stored axis ID is passed unchanged; for the binary area this is AXISID_LOGICANALYZER.
            m_FunctionToCall(m_AxisID);
        }
    }
}
