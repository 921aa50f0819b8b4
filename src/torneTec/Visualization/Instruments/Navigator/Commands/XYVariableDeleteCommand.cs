using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization;

namespace torneTec.Visualization.Instruments.Navigator.Commands
{
    /// <summary>
    /// Class to handle the xy variable remove.
    /// </summary>
    public class XYVariableDeleteCommand : VariableDeleteCommand
    {
        /// <summary>
        /// xy axis object of the plotter instrument.
        /// </summary>
        private XAxis xAxis;

        /// <summary>
        /// Constructor of real time XY Plotter instrument XY variable delete behavior.
        /// </summary>
        /// <param name="xAxis">Axis.</param>
        /// <param name="instrument">The instrument.</param>
        public XYVariableDeleteCommand(XAxis xAxis, InstrumentRoot instrument)
            : base(instrument)
        {
            this.xAxis = xAxis;
        }

        /// <summary>
        /// Determines if delete might be executed.
        /// </summary>
        /// <value>True, if delete might be executed, false if not.</value>
        public override bool Enabled
        {
            get
            {
                if (VisualizationFeatures.Full)
                {
                    // Only in the full feature set is the result tied to the connection state of
                    // the XY signal's main variable; if any link in that chain is null, the base
                    // class decides.
                    if (ConnectionObject != null && xAxis != null && xAxis.XYSignal != null && xAxis.XYSignal.MainVariableManager != null)
                    {
                        return xAxis.XYSignal.MainVariableManager.IsConnected;
                    }
                }

                return base.Enabled;
            }
        }

        /// <summary>
        /// Executes delete of XY variable.
        /// </summary>
        protected override void VariableDelete()
        {
            // Disconnect the main variable before removing the signal, so the connection object
            // still gets a manager that belongs to a live signal.
            if (ConnectionObject != null && xAxis != null && xAxis.XYSignal != null)
            {
                this.ConnectionObject.DisconnectMainVariable(xAxis.XYSignal.MainVariableManager);
                xAxis.XYSignal.Remove();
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
                // Merges only with commands whose exact runtime type is VariableDeleteCommand;
                // subclasses of it, including this class, do not match.
                return (command.GetType() == typeof(VariableDeleteCommand));
            }

            // Reached only for a null command.
            return base.IsCompatible(command);
        }
    }
}
