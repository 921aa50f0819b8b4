// Host stand-in: plain replacement of the absent host program's torneTec.Common.Types.Automation.Events types, only what the plug-in calls.
using System;

namespace torneTec.Common.Types.Automation.Events;

// Names the interface whose events the class raises for automation clients.
[AttributeUsage(AttributeTargets.Class)]
public sealed class CLRAutomationEventInterfaceAttribute : Attribute
{
    public CLRAutomationEventInterfaceAttribute(Type eventInterface) { }
}
