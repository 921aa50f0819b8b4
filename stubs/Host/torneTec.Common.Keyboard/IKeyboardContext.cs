// Host stand-in: plain replacement of the absent host program's torneTec.Common.Keyboard types, only what the plug-in calls.
namespace torneTec.Common.Keyboard;

public interface IKeyboardContext { }
