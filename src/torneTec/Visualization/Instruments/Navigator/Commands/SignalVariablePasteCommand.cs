using System.Windows.Forms;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Instruments.Navigator;
using torneTec.Visualization.Navigator;

namespace torneTec.Visualization.Instruments.Navigator.Commands
{
    /// <summary>
    /// This class is a special class used in Plotter Adapter instrument.
    /// </summary>
    public class SignalVariablePasteCommand : VariablePasteCommand
    {
        private Instruments.Adapter.Signal signal;

        /// <summary>
        /// Creates a new instance of this class for a given variable manager.
        /// </summary>
        /// <param name="signal">The signal this object shall be created for.</param>
        /// <param name="variableManager">The variable manager this 
        /// object shall be created for.</param>
        public SignalVariablePasteCommand(Instruments.Adapter.Signal signal, IVariableManager variableManager)
            : base(variableManager)
        {
            this.signal = signal;
        }

        /// <summary>
        /// Enabled only with the full feature set and exactly one variable on the clipboard, since
        /// a signal takes one main variable.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return (VisualizationFeatures.Full &&
                       VariableInfosFromClipboard != null && VariableInfosFromClipboard.Count == 1 &&
                       base.Enabled);
            }
        }

        protected override void VariablePaste()
        {
            if (Enabled && signal != null && signal.VariableManager != null)
            {
                var variableInfos = this.VariableInfosFromClipboard;
                var varMan = signal.VariableManager;
                if (varMan != null && variableInfos != null && variableInfos.Count == 1 &&
                    varMan.ConnectionObject != null)
                    varMan.ConnectionObject.ConnectAsMainVariable(variableInfos.Item(0), varMan);
            }
        }

        /// <summary>
        /// Counts as compatible only with a plain VariablePasteCommand, compared by exact type, so
        /// subclasses do not match.
        /// </summary>
        public override bool IsCompatible(INavigatorCommand command)
        {
            if (command != null)
                return command.GetType() == typeof(VariablePasteCommand);
            return base.IsCompatible(command);
        }
    }
}
