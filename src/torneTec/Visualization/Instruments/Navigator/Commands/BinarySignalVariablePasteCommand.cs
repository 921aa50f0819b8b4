using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Instruments.Adapter;
using System.Windows.Forms;
using torneTec.Visualization;

namespace torneTec.Visualization.Instruments.Navigator.Commands
{
    /// <summary>
    /// Class to handle the binary variable paste. 
    /// </summary>
    public class BinarySignalVariablePasteCommand : VariablePasteCommand
    {
        /// <summary>
        /// Constructor of real time plotter instrument binary signal variable paste command.
        /// </summary>
        /// <param name="variableManager">The variable manager.</param>
        public BinarySignalVariablePasteCommand(IVariableManager variableManager)
            : base(variableManager)
        {
        }

        /// <summary>
        /// Determines if paste might be executed.
        /// </summary>
        /// <value>True, if paste might be executed, false if not.</value>
        public override bool Enabled
        {
            get
            {
                // are the full features available?
                if (VisualizationFeatures.Full)
                {
                    // Do we have a variable name in the clipboard?
                    IVaVariableInfos variableInfos = this.VariableInfosFromClipboard;
                    // Enabled only in the full feature set, and only when the clipboard holds
                    // exactly one variable and it is a bit variable.
                    if (variableInfos != null && variableInfos.Count == 1)
                    {
                        if (variableInfos.Item(0) != null)
                        {
                            return (variableInfos.Item(0).IsBitVariable && VisualizationFeatures.Full);
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Executes paste of variable.
        /// </summary>
        protected override void VariablePaste()
        {
            if (Enabled)
            {
                IVaVariableInfos variableInfos = this.VariableInfosFromClipboard;
                // Pastes only when there is exactly one variable, as Enabled requires.
                if (this.VariableManagerBase != null && variableInfos != null && variableInfos.Count == 1)
                {
                    if (this.VariableManagerBase.ConnectionObject != null)
                    {
                        this.VariableManagerBase.ConnectionObject.ConnectAsMainVariable(variableInfos.Item(0), this.VariableManagerBase);
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether another command is compatible with this one to merge both commands.
        /// </summary>
        /// <param name="command">Other command.</param>
        /// <returns>True, if both commands are compatible and might be merged, false if not.</returns>
        public override bool IsCompatible(torneTec.Visualization.Navigator.INavigatorCommand command)
        {
            if (command != null)
            {
                // Merges only with commands whose exact runtime type is VariablePasteCommand.
                return (command.GetType() == typeof(VariablePasteCommand));
            }

            // Reached only for a null command.
            return base.IsCompatible(command);
        }
    }
}
