using torneTec.Visualization.Navigator;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Instruments.Adapter;


namespace torneTec.Visualization.Instruments.Navigator.Commands
{
  /// <summary>
  /// A custom paste command for the XY replacement
  /// </summary>
  /// <seealso cref="VariablePasteCommand" />
  public class XYVariablePasteCommand : VariablePasteCommand
  {
    XAxis xAxis;

    /// <summary>
    /// Initializes a new instance of the <see cref="XYVariablePasteCommand"/> class.
    /// </summary>
    /// <param name="xAxis">The x axis.</param>
    /// <param name="instrument">The instrument.</param>
    /// <satisfies>REQ-EIU_INSTR_NAVIGATOR_PLOTTER-3</satisfies>
    public XYVariablePasteCommand(XAxis xAxis, InstrumentRoot instrument)
      : base(instrument)
    {
      this.xAxis = xAxis;
    }

    /// <summary>
    /// Indicates whether the command can be enabled or not. 
    /// </summary>
    /// <value></value>
    /// <returns>true, if the command can be enabled; false, if the command has to be disabled</returns>
    /// <satisfies>REQ-EIU_INSTR_NAVIGATOR_PLOTTER-5</satisfies>
        public override bool Enabled
        {
            get
            {
                // Exactly one clipboard variable is accepted, because it replaces the single XY
                // variable.
                return (VisualizationFeatures.Full &&
                                      VariableInfosFromClipboard != null &&
                                      VariableInfosFromClipboard.Count == 1 &&
                                      base.Enabled);
            }
        }



    /// <summary>
    /// Variables the paste.
    /// </summary>
    /// <satisfies>REQ-EIU_INSTR_NAVIGATOR_PLOTTER-3</satisfies>
    protected override void VariablePaste()
    {
      if(Enabled && xAxis != null && xAxis.Owner != null)
      {
        // XY mode is switched on before connecting, so it stays on even when the connection below
        // is skipped.
        xAxis.Owner.XYModeEnabled = true;

        IVaVariableInfos varInfosFromClipboard = VariableInfosFromClipboard;
        VariableManagerBase mainVariableManager = xAxis.XYSignal?.MainVariableManager;
        if (mainVariableManager != null &&
          varInfosFromClipboard != null &&
          varInfosFromClipboard.Count == 1 &&
          mainVariableManager.ConnectionObject!=null)
        {
          // Connects the one clipboard variable as main variable of the XY signal's variable
          // manager.
          mainVariableManager.ConnectionObject.ConnectAsMainVariable(varInfosFromClipboard.Item(0), mainVariableManager);
        }



      }
    }

    /// <summary>
    /// Returns true, if Plotter can only execute this command and the passed one to one command.
    /// </summary>
    /// <param name="command">Command to check for compatibility.</param>
    /// <returns></returns>
    /// <satisfies>REQ-EIU_INSTR_NAVIGATOR_PLOTTER-4</satisfies>
    public override bool IsCompatible(INavigatorCommand command)
    {
      // Any non-null command is compatible only if its runtime type is exactly
      // VariablePasteCommand; subclasses do not count.
      if (command != null)
        return command.GetType() == typeof(VariablePasteCommand);
      
      return base.IsCompatible(command);
    }
  }
}
