
namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// Called back by the plotter to get the variable manager of a signal it creates.
    /// </summary>
    public interface IVariableManagerAccessPlotter
    {
        IVariableManager GetVariableManager(int axisID, int signalID);
    }
}
