// Host stand-in: plain replacement of the absent host program's torneTec.Common.PropertyGrid types, only what the plug-in calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace torneTec.Common.PropertyGrid;

[AttributeUsage(AttributeTargets.Field)]
public class LocalizableEnumDescriptionAttribute : DescriptionAttribute
{
    private readonly string key, resourceBaseName, assemblyName;

    public LocalizableEnumDescriptionAttribute(string key, string resourceBaseName, string assemblyName)
    {
        this.key = key; this.resourceBaseName = resourceBaseName; this.assemblyName = assemblyName;
    }

    public override string Description => ResourceText.Get(key, resourceBaseName, assemblyName);
}

// Text of a key from the named resource of the named assembly; the stand-in holds the resource of a host assembly
// (Properties/Resources.resx of its namespace). The key itself when the resource or the key is missing.
internal static class ResourceText
{
    private static readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();

    public static string Get(string key, string resourceBaseName, string assemblyName)
    {
        ResourceManager manager;
        lock (managers)
        {
            string id = resourceBaseName + "," + assemblyName;
            if (!managers.TryGetValue(id, out manager))
            {
                try { manager = new ResourceManager(resourceBaseName, Assembly.Load(assemblyName)); }
                catch (Exception) { manager = new ResourceManager(resourceBaseName, typeof(ResourceText).Assembly); }
                managers[id] = manager;
            }
        }
        try { return manager?.GetString(key) ?? key; }
        catch (Exception) { return key; }
    }
}
