// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Instruments.Navigator types, only what the plug-in calls.
using torneTec.Visualization.Navigator;

namespace torneTec.Visualization.Instruments.Navigator;

// Navigator node of a whole connectable instrument.
public class ConnectableInstrumentNavigatorInfo : NavigatorInfoBase
{
    public ConnectableInstrumentNavigatorInfo(ConnectableInstrument instrument) { Instrument = instrument; }

    protected ConnectableInstrument Instrument { get; }

    public override bool IsHighlighted => Instrument != null && Instrument.IsSelected();
}
