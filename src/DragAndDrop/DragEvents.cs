using torneTec.Visualization.Instruments.Adapter;


namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Delegate that handles a drag and drop event.
    /// </summary>
    public delegate void AddNewAxisEventHandler(int newPosition, PlotterDropRegions region);
    /// <summary>
    /// Delegate that handles a drag and drop event.
    /// </summary>
    public delegate void AddTriggerEventHandler(TriggerType type);
    /// <summary>
    /// Delegate that handles a drag and drop event.
    /// </summary>
    public delegate void ReplaceExistingSignalEventHandler(int axisID, int signalID);
    /// <summary>
    /// Delegate that handles a drag and drop event.
    /// </summary>
    public delegate void AddSignalsOnExistingAxisEventHandler(int axisID);
    /// <summary>
    /// Delegate that handles a drag and drop event.
    /// </summary>
    public delegate void AddSignalAtPositionEventHandler(int axisID,int signalID,bool insertBefore);
    /// <summary>
    /// Delegate that handles a drag and drop event.
    /// </summary>
    public delegate void AddSignalsToNewAxesEventHandler();
}
