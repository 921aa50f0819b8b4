// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Instruments.ArrayInstruments types, only what the plug-in calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using torneTec.Common.Keyboard;

namespace torneTec.Visualization.Instruments.ArrayInstruments;

public interface IArrayInstrument
{
    object SynchronizationManager { get; }
}

public interface IPlotterArray
{
    bool ColoredSelectionEnabled { get; }
    bool MaximizeState { get; }
    Color SelectionColor { get; }
    bool HeaderSynchronizationEnabled { get; }
    object SelectedChild { get; }
}

public interface ISynchronizationManager
{
    ISynchronizationInfo GetSynchronizationInfo(Guid id);
    void SetSynchronizationInfo(Guid id, ISynchronizationInfo info);
}

public delegate void SynchronizationInfoChangedEventHandler(object sender, SynchronizationEventInfo e);

public interface ISynchronizationManagerEvents
{
    event SynchronizationInfoChangedEventHandler SynchronizationInfoChanged;
}

public class SynchronizationEventInfo : EventArgs
{
    public SynchronizationEventInfo(Guid id, ISynchronizationInfo info) { ID = id; Info = info; }
    public Guid ID { get; }
    public ISynchronizationInfo Info { get; }
}

public interface ISynchronizationInfo
{
    object GetSubInstrumentInfo();
}

public interface IHeaderSynchronization
{
    bool HeaderVisible { get; set; }
    bool VariableInfoVisible { get; set; }
    bool UseCustomSettings { get; set; }
}

public static class PlotterHeaderSynchronizationGuid
{
    public static Guid Guid { get; } = new Guid("5B1F3C2E-8A47-4D6B-9E21-7C0D4A9F6B13");
}

// Member of an array instrument.
public interface ISubInstrument
{
    ISynchronizationInfo GetSynchronizationInfo(out Guid ID);
    void PreFilterMessage(Message msg, ref bool terminate);
    string SubInstrumentDisplayName { get; set; }
    IKeyboardContext SubInstrumentKeyboardContext { get; }
    string SubInstrumentName { get; set; }
    void UpdateSelectionColor();
    bool InternalSelection { get; set; }
}
