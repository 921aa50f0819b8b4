// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Automation.COMEvents types, only what the plug-in calls.
namespace torneTec.Visualization.Automation.COMEvents;

// Named only as the COM source interface of the instrument class; no member is called.
public interface IViPlotterInstrumentEvents { }
