// Host stand-in: plain replacement of the absent host program's torneTec.Common.UndoService types, only what the plug-in calls.
namespace torneTec.Common.UndoService;

public interface IUndoStack { }
