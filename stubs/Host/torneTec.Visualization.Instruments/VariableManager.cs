// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Instruments types, only what the plug-in calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Serialization;
using torneTec.Common;
using torneTec.Common.VariableAccessLib;

namespace torneTec.Visualization.Instruments;

public interface IVariableManager
{
    IVariableAdapter MainVariable { get; }
    void SetMainConnection(IVaVariableAccessor accessor);
}

public interface IVariableAdapter
{
    IVaVariableInfo GetVariableInfo();
    ValueConversionMode ValueConversionMode { get; }
}

public class VariableManagerCollection : List<VariableManagerBase> { }

// Connection of one instrument part to its main variable.
[Serializable]
public abstract class VariableManagerBase : IVariableManager, IVariableAdapter, ISerializable
{
    // Connections kept in memory: serialized data and connection streams carry an index into this list.
    private static readonly List<KeyValuePair<IVaVariableAccessor, IVaVariableInfo>> s_Connections =
        new List<KeyValuePair<IVaVariableAccessor, IVaVariableInfo>>();

    private IVaVariableAccessor m_Accessor;
    private IVaVariableInfo m_Info;
    private ConnectableInstrument m_Owner;
    internal ValueConversionMode m_ValueConversionMode;

    protected VariableManagerBase() { }

    protected VariableManagerBase(SerializationInfo info, StreamingContext context)
    {
        m_ValueConversionMode = (ValueConversionMode)info.GetInt32("ValueConversionMode");
        RestoreConnection(info.GetInt32("Connection"));
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("ValueConversionMode", (int)m_ValueConversionMode);
        info.AddValue("Connection", StoreConnection());
    }

    internal int StoreConnection()
    {
        if (m_Accessor == null && m_Info == null)
            return -1;
        lock (s_Connections)
        {
            s_Connections.Add(new KeyValuePair<IVaVariableAccessor, IVaVariableInfo>(m_Accessor, m_Info));
            return s_Connections.Count - 1;
        }
    }

    internal void RestoreConnection(int index)
    {
        lock (s_Connections)
        {
            if (index >= 0 && index < s_Connections.Count)
                SetConnection(s_Connections[index].Key, s_Connections[index].Value);
            else
                SetConnection(null, null);
        }
    }

    public void Initialize(IClientComponentAccessProvider accessProvider, InstrumentAttributes owningInstrumentsAttributes,
        object globalDisplayFormat, ConnectableInstrument owner)
    {
        m_Owner = owner;
    }

    internal ConnectableInstrument OwnerInternal => m_Owner;

    public virtual void LoadConnections() { }
    public virtual void SaveConnections() { }

    public ConnectionObject ConnectionObject => m_Owner?.ConnectionObjectInternal;
    public IVariableAdapter MainVariable => IsConnected ? this : null;

    // The connection's variable is the one the accessor reads.
    public void SetMainConnection(IVaVariableAccessor accessor) => SetConnection(accessor, accessor as IVaVariableInfo ?? accessor?.VariableInfo);

    internal void SetConnection(IVaVariableAccessor accessor, IVaVariableInfo info)
    {
        bool changed = m_Accessor != accessor || m_Info != info;
        m_Accessor = accessor;
        m_Info = info;
        if (changed)
            VariableChanged?.Invoke(this, EventArgs.Empty);
    }

    public IVaVariableInfo GetVariableInfo() => m_Info;
    public IVaVariableInfo GetMainVariableInfo() => m_Info;
    public bool IsConnected => m_Accessor != null || m_Info != null;
    public bool Enabled => true;
    public string DisplayName => m_Info?.ToString() ?? string.Empty;
    public event EventHandler VariableChanged;
    public object VariableManagerPropertyAccess => null;
    public ValueConversionMode ValueConversionMode => m_ValueConversionMode;
}

// The host's variable manager; it writes its connection into ConnectionStream when one is given.
[Serializable]
public class VariableManager : VariableManagerBase
{
    public VariableManager() { }
    protected VariableManager(SerializationInfo info, StreamingContext context) : base(info, context) { }

    protected virtual VaVariableAccessType VarAccessType => VaVariableAccessType.Read;
    protected virtual bool InstrumentNeedsDisplayString => true;
    protected virtual bool ConnectionAddEventsShouldBeRaised => true;
    protected virtual bool ConnectionRemoveEventsShouldBeRaised => true;
    protected virtual IStream ConnectionStream => null;

    internal VaVariableAccessType AccessTypeInternal => VarAccessType;

    public new ValueConversionMode ValueConversionMode
    {
        get => m_ValueConversionMode;
        set => m_ValueConversionMode = value;
    }

    public override void SaveConnections()
    {
        IStream stream = ConnectionStream;
        if (stream != null)
            stream.Write(BitConverter.GetBytes(StoreConnection()), 4, IntPtr.Zero);
    }

    public override void LoadConnections()
    {
        IStream stream = ConnectionStream;
        if (stream == null)
            return;
        byte[] buffer = new byte[4];
        stream.Read(buffer, 4, IntPtr.Zero);
        RestoreConnection(BitConverter.ToInt32(buffer, 0));
    }
}
