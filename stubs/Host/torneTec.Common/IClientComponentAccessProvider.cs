// Host stand-in: plain replacement of the absent host program's torneTec.Common types, only what the plug-in calls.
namespace torneTec.Common;

public interface IClientComponentAccessProvider
{
    T GetComponent<T>() where T : class;
}
