// Host stand-in: plain replacement of the absent host program's torneTec.Common.ServiceProvider types, only what the plug-in calls.
using System;
using torneTec.Common.VariableAccessLib;

namespace torneTec.Common.ServiceProvider;

public class ServiceProviderClass
{
    // The one variable catalogue for the IVaVariableAccessManager service; null for any other service.
    public object GetService(Guid serviceGuid) =>
        serviceGuid == typeof(IVaVariableAccessManager).GUID ? VaVariableAccessManager.Instance : null;
}
