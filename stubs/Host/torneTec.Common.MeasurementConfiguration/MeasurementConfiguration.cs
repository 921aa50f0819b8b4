// Host stand-in: plain replacement of the absent host program's torneTec.Common.MeasurementConfiguration types, only what the plug-in calls.
using System.Collections.Generic;
using System.Windows.Forms;

namespace torneTec.Common.MeasurementConfiguration;

public interface IPlatform { string Name { get; } }

public interface IRaster
{
    string Name { get; }
    IPlatform Platform { get; }
}

public interface ITriggeredRaster : IRaster
{
    ITrigger StopTrigger { get; }
}

public interface ITrigger
{
    string Name { get; }
    bool Enabled { get; }
}

public interface IDurationTrigger : ITrigger { }

public interface ITriggers
{
    int Count { get; }
    ITrigger Item(int index);
}

public interface ISignal { IRaster Raster { get; } }

public interface IMeasurementDataObject
{
    ITriggers Triggers { get; }
}

public interface IMeasurementDragDropServices
{
    bool SupportsClipboardObject(DragEventArgs e);
    IMeasurementDataObject GetMeasurementDataObject(DragEventArgs e);
}

public class Triggers : List<ITrigger>, ITriggers
{
    public ITrigger Item(int index) => this[index];
}

// What a measurement drag carries: the triggers a test or example puts in.
public class MeasurementDataObject : IMeasurementDataObject
{
    public Triggers Triggers { get; } = new Triggers();
    ITriggers IMeasurementDataObject.Triggers => Triggers;
}

// Reads the MeasurementDataObject that a drag carries under the format "torneTec.Common.MeasurementConfiguration.IMeasurementDataObject".
public class MeasurementDragDropServices : IMeasurementDragDropServices
{
    public static readonly string DataFormat = typeof(IMeasurementDataObject).FullName;

    public bool SupportsClipboardObject(DragEventArgs e) => e?.Data != null && e.Data.GetDataPresent(DataFormat);

    public IMeasurementDataObject GetMeasurementDataObject(DragEventArgs e) => e?.Data?.GetData(DataFormat) as IMeasurementDataObject;
}
