using torneTec.Visualization.Navigator;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Instruments.Adapter;

namespace torneTec.Visualization.Instruments.Navigator.Commands
{
  /// <summary>
  /// A custom paste command class for pasting variables on existing BinarySignals. 
  /// </summary>
  /// <seealso cref="VariablePasteCommand" />
  /// <satisfies>REQ-EIU_INSTR_NAVIGATOR_PLOTTER-6</satisfies>
  public class BinarySignalsVariablePasteCommand : VariablePasteCommand
  {
    private BinarySignals signals;

    /// <summary>
    /// Initializes a new instance of the <see cref="BinarySignalsVariablePasteCommand"/> class.
    /// </summary>
    /// <param name="signals">The signals.</param>
    /// <param name="instrument">The instrument.</param>
    /// <satisfies>REQ-EIU_INSTR_NAVIGATOR_PLOTTER-6</satisfies>
    public BinarySignalsVariablePasteCommand(BinarySignals signals, InstrumentRoot instrument)
      :base(instrument)
    {
      this.signals = signals;
    }

    /// <summary>
    /// Indicates whether the command can be enabled or not. 
    /// </summary>
    /// <value></value>
    /// <returns>true, if the command can be enabled; false, if the command has to be disabled</returns>
    /// <satisfies>REQ-EIU_INSTR_NAVIGATOR_PLOTTER-8</satisfies>
        public override bool Enabled
        {
            get
            {
                bool enabled = false;
                if (VisualizationFeatures.Full)
                {
                    IVaVariableInfos infos = VariableInfosFromClipboard;
                    // An empty or missing clipboard keeps the command disabled.
                    if (infos != null && infos.Count > 0)
                    {
                        enabled = true;
                        // Every clipboard variable must be a bit variable; the first non-bit one
                        // disables the command.
                        foreach (IVaVariableInfo item in infos)
                        {
                            enabled = item.IsBitVariable;
                            if (!enabled)
                                break;
                        }
                    }
                }
                return enabled;
            }
        }

    /// <summary>
    /// Variables the paste.
    /// </summary>
    /// <satisfies>REQ-EIU_INSTR_NAVIGATOR_PLOTTER-6</satisfies>
    protected override void VariablePaste()
    {
      // Read once so that all signals are created from the same clipboard contents.
      IVaVariableInfos varInfosFromClipboard = VariableInfosFromClipboard;
      if (varInfosFromClipboard != null)
      {
        BinarySignal newSig;
        VariableManagerBase varManager;
        foreach (IVaVariableInfo varInfo in varInfosFromClipboard)
        {
          // One new binary signal per clipboard variable, in clipboard order; a signal is still
          // added when its manager cannot connect.
          newSig = signals.Add();
          varManager = newSig.VariableManager as VariableManagerBase;
          if (varManager != null && varManager.ConnectionObject != null)
            varManager.ConnectionObject.ConnectAsMainVariable(varInfo, varManager);
        }
      }
    }

    /// <summary>
    /// Returns true, if Plotter can only execute this command and the passed one to one command.
    /// </summary>
    /// <param name="command">Command to check for compatibility.</param>
    /// <returns></returns>
    /// <satisfies>REQ-EIU_INSTR_NAVIGATOR_PLOTTER-7</satisfies>
    public override bool IsCompatible(INavigatorCommand command)
    {
      if (command != null)
        return command.GetType() == typeof(VariablePasteCommand);
      
      return base.IsCompatible(command);
    }
  }
}
