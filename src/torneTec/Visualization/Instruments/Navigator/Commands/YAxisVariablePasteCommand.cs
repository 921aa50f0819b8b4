/*
 * Navigator command that pastes clipboard or dragged variables onto a Y axis: each variable adds
 * one new signal to the axis and is connected to it as the main variable.
 */
using torneTec.Visualization.Navigator;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Instruments.Adapter;

namespace torneTec.Visualization.Instruments.Navigator.Commands
{
    /// <summary>
    /// A command for pasting a variable from the clipboard or from the drag&amp;drop mechanism.
    /// </summary>
    public class YAxisVariablePasteCommand : VariablePasteCommand
    {
        #region Members

        private YAxis yAxis;

        #endregion
        #region Constructors

        public YAxisVariablePasteCommand(YAxis yAxis, InstrumentRoot instrument)
            : base(instrument)
        {
            this.yAxis = yAxis;
        }
        #endregion

        #region Protected methods
        protected override void VariablePaste()
        {
            IVaVariableInfos variableInfos = this.VariableInfosFromClipboard;

            if (variableInfos != null)
            {
                Signal signal;
                foreach (IVaVariableInfo variableInfo in variableInfos)
                {
                    signal = yAxis.Signals.Add();
                    // A signal without a variable manager or connection object is still added but
                    // left unconnected.
                    if ((signal.VariableManager != null) && (signal.VariableManager.ConnectionObject != null))
                    {
                        signal.VariableManager.ConnectionObject.ConnectAsMainVariable(variableInfo, signal.VariableManager);
                    }
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Compares exact types, so only a plain VariablePasteCommand counts as compatible; derived
        /// paste commands, including this one, return false, and a null command falls back to the
        /// base check.
        /// </summary>
        public override bool IsCompatible(INavigatorCommand command)
        {
            if (command != null)
            {
                return (command.GetType() == typeof(VariablePasteCommand));
            }
            return base.IsCompatible(command);
        }
        #endregion
    }
}
