// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Navigator.Adapter types, only what the plug-in calls.
using System.Drawing;

namespace torneTec.Visualization.Navigator.Adapter;

public interface IInstrumentIcon
{
    Icon Icon { get; }
}
