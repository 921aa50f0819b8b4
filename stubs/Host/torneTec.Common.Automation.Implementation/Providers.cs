// Host stand-in: plain replacement of the absent host program's torneTec.Common.Automation.Implementation types, only what the plug-in calls.
namespace torneTec.Common.Automation.Implementation;

public interface IAutomationObjectProvider
{
    object AutomationObject { get; }
}

public interface IInternalObjectProvider
{
    object InternalObject { get; }
}
