namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// A plotter variable manager: the plotter sets the keys of the signal it belongs to.
    /// </summary>
    public interface IVariableManagerPlotter
    {
        int AxisID { get; set; }
        int SignalID { get; set; }
    }
}
