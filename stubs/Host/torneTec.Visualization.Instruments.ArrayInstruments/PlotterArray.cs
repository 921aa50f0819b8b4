// Host stand-in: a plain plotter array. Its members attach to it as their parent; it shares their
// header settings through its synchronization manager.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace torneTec.Visualization.Instruments.ArrayInstruments;

public class PlotterArray : ConnectableInstrument, IArrayInstrument, IPlotterArray
{
    private readonly SynchronizationManager m_Manager = new SynchronizationManager();

    public PlotterArray() =>
        m_Manager.SetSynchronizationInfo(PlotterHeaderSynchronizationGuid.Guid, new SynchronizationInfo(new HeaderSynchronization()));

    public object SynchronizationManager => m_Manager;
    public bool ColoredSelectionEnabled { get; set; } = true;
    public bool MaximizeState { get; set; }
    public Color SelectionColor { get; set; } = Color.LightSteelBlue;
    public bool HeaderSynchronizationEnabled { get; set; } = true;
    public object SelectedChild { get; set; }

    protected override ConnectionObject CreateConnectionObject() => null;
}

// Keeps one info per key as a value: each caller gets its own copy; every set is announced to all members.
public class SynchronizationManager : ISynchronizationManager, ISynchronizationManagerEvents
{
    private readonly Dictionary<Guid, SynchronizationInfo> m_Infos = new Dictionary<Guid, SynchronizationInfo>();

    public event SynchronizationInfoChangedEventHandler SynchronizationInfoChanged;

    public ISynchronizationInfo GetSynchronizationInfo(Guid id) => m_Infos.TryGetValue(id, out SynchronizationInfo info) ? info.Copy() : null;

    public void SetSynchronizationInfo(Guid id, ISynchronizationInfo info)
    {
        m_Infos[id] = ((SynchronizationInfo)info).Copy();
        SynchronizationInfoChanged?.Invoke(this, new SynchronizationEventInfo(id, m_Infos[id].Copy()));
    }
}

public class SynchronizationInfo : ISynchronizationInfo
{
    private readonly object m_SubInstrumentInfo;
    public SynchronizationInfo(object subInstrumentInfo) { m_SubInstrumentInfo = subInstrumentInfo; }
    public object GetSubInstrumentInfo() => m_SubInstrumentInfo;
    internal SynchronizationInfo Copy() => new SynchronizationInfo(m_SubInstrumentInfo is HeaderSynchronization h ? h.Copy() : m_SubInstrumentInfo);
}

public class HeaderSynchronization : IHeaderSynchronization
{
    public bool HeaderVisible { get; set; } = true;
    public bool VariableInfoVisible { get; set; } = true;
    public bool UseCustomSettings { get; set; }
    internal HeaderSynchronization Copy() => (HeaderSynchronization)MemberwiseClone();
}
