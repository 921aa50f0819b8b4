using torneTec.Visualization.Navigator;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Instruments.Adapter;

namespace torneTec.Visualization.Instruments.Navigator.Commands
{
  /// <summary>
  /// A custom cut command for the XY variable of the <see cref="XAxis"/>.
  /// </summary>
  /// <seealso cref="VariableCutCommand" />
  public class XYVariableCutCommand : VariableCutCommand
  {
    XAxis xAxis;

    /// <summary>
    /// Initializes a new instance of the <see cref="XYVariableCutCommand"/> class.
    /// </summary>
    /// <param name="xAxis">The x axis.</param>
    /// <param name="instrument">The instrument.</param>
    /// <satisfies>REQ-EIU_INSTR_NAVIGATOR_PLOTTER-3</satisfies>
    public XYVariableCutCommand(XAxis xAxis, InstrumentRoot instrument)
      :base(instrument)
    {
      this.xAxis = xAxis;
    }

    /// <summary>
    /// Overridden according to signals property.
    /// </summary>
    /// <value></value>
    /// <returns>
    /// A <see cref="T:IVaVariableInfos"/> that contains all value variables used by the signal.
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_NAVIGATOR_PLOTTER-3</satisfies>
    protected override IVaVariableInfos ConnectedVariableInfos
    {
      get
      {
        if (VariableAccessManager != null && xAxis != null && xAxis.XYSignal != null && xAxis.XYSignal.MainVariableManager != null)
        {
          // Holds only the main variable of the XY signal, so cut copies exactly one variable.
          IVaVariableInfos result = VariableAccessManager.CreateInstance(typeof(IVaVariableInfos).GUID) as IVaVariableInfos;
          result.Add(xAxis.XYSignal.MainVariableManager.GetMainVariableInfo());
          return result;
        }
        return null;
      }
    }

    /// <summary>
    /// Variables the delete.
    /// </summary>
    /// <satisfies>REQ-EIU_INSTR_NAVIGATOR_PLOTTER-3</satisfies>
    protected override void VariableDelete()
    {
      if(ConnectionObject != null && xAxis != null && xAxis.XYSignal != null)
      {
        // Disconnect first, while the signal and its manager still exist, then remove the signal.
        ConnectionObject.DisconnectMainVariable(xAxis.XYSignal.MainVariableManager);
        xAxis.XYSignal.Remove();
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
      // Compatible only with commands whose exact type is VariableCutCommand.
      if (command != null)
        return command.GetType() == typeof(VariableCutCommand);
      
      return base.IsCompatible(command);
    }
  }
}
