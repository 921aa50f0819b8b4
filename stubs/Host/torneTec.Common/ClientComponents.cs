// Host stand-in: plain replacement of the absent host program's torneTec.Common types, only what the plug-in calls.
using System;
using System.Collections.Generic;

namespace torneTec.Common;

// The client components the host registered, by the type they are asked for.
public class ClientComponents : IClientComponentAccessProvider
{
    private readonly Dictionary<Type, object> m_Components = new Dictionary<Type, object>();

    public void Register<T>(T component) where T : class => m_Components[typeof(T)] = component;

    public T GetComponent<T>() where T : class => m_Components.TryGetValue(typeof(T), out object component) ? (T)component : null;
}
