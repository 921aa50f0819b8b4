// Host stand-in: plain replacement of the absent host program's torneTec.Common.VariableAccessLib types, only what the plug-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace torneTec.Common.VariableAccessLib;

public interface IVaVariableInfo
{
    string Path { get; }
    bool IsBitVariable { get; }
}

public interface IVaBufferVariableInfo : IVaVariableInfo
{
    torneTec.Common.MeasurementConfiguration.ISignal Signal { get; }
}

public interface IVaVariableInfos : IEnumerable
{
    int Count { get; }
    IVaVariableInfo Item(int index);
    void Add(IVaVariableInfo variableInfo);
}

public interface IVaVariableAccessor
{
    IVaVariableInfo VariableInfo { get; }
}

public interface IVaVariableDataObject
{
    IVaVariableInfos VariableInfos { get; }
}

public interface IVaVariableAccessManager
{
    IVaVariableInfo GetVariableInfo(string variablePath);
    IVaVariableInfo GetVariableInfo(object automationVariable);
    object CreateInstance(Guid interfaceId);
    IVaVariableAccessor GetVariableAccessor(IVaVariableInfo variableInfo, VaVariableAccessType accessType);
    IVaVariableDataObject GetVariableDataObject(System.Runtime.InteropServices.ComTypes.IDataObject dataObject);
}

public enum VaVariableAccessType { VAACCESS_DISPLAY, Read, Write }
public enum ValueConversionMode { Physical, ConvertValuesToDecimal, cmOn }
public enum DSTEnumSupportedDataType { INTEGER, REAL }
public enum VaVariableCharacteristicsConstants { Timer, Event, Pointer }
public enum ConnectionModificationType { ConnectionsToChangeVariables }

public interface IConnectionModificationNotifier
{
    void StartConnectionModification(ConnectionModificationType type);
    void EndConnectionModification(ConnectionModificationType type);
}

// A variable of the catalogue.
[Serializable]
public class VaVariableInfo : IVaVariableInfo
{
    public VaVariableInfo(string path, bool isBitVariable = false) { Path = path; IsBitVariable = isBitVariable; }
    public string Path { get; }
    public bool IsBitVariable { get; }
    public override string ToString() => Path;
}

[Serializable]
public class VaVariableInfos : List<IVaVariableInfo>, IVaVariableInfos
{
    public IVaVariableInfo Item(int index) => this[index];
}

public class VaVariableAccessor : IVaVariableAccessor
{
    public VaVariableAccessor(IVaVariableInfo variableInfo, VaVariableAccessType accessType) { VariableInfo = variableInfo; AccessType = accessType; }
    public IVaVariableInfo VariableInfo { get; }
    public VaVariableAccessType AccessType { get; }
}

public class VaVariableDataObject : IVaVariableDataObject
{
    public VaVariableDataObject(IVaVariableInfos variableInfos) { VariableInfos = variableInfos; }
    public IVaVariableInfos VariableInfos { get; }
}

// The in-memory variable catalogue the host (an example or a test) fills; the variables are kept by path.
public class VaVariableAccessManager : IVaVariableAccessManager
{
    public const string DataFormat = "torneTec Variable Information";

    // The host's catalogue is shared by all instruments and may be filled from several threads.
    private readonly System.Collections.Concurrent.ConcurrentDictionary<string, IVaVariableInfo> variables =
        new System.Collections.Concurrent.ConcurrentDictionary<string, IVaVariableInfo>();

    public static VaVariableAccessManager Instance { get; } = new VaVariableAccessManager();

    public void Add(IVaVariableInfo variableInfo) => variables[variableInfo.Path] = variableInfo;
    public void Clear() => variables.Clear();

    public IVaVariableInfo GetVariableInfo(string variablePath) =>
        variablePath != null && variables.TryGetValue(variablePath, out IVaVariableInfo info)
            ? info
            : throw new ArgumentException("Unknown variable: " + variablePath, nameof(variablePath));

    // A path or a variable info of the catalogue; null when it is not there.
    public IVaVariableInfo GetVariableInfo(object automationVariable)
    {
        string path = automationVariable as string ?? (automationVariable as IVaVariableInfo)?.Path;
        return path != null && variables.TryGetValue(path, out IVaVariableInfo info) ? info : null;
    }

    public object CreateInstance(Guid interfaceId) => interfaceId == typeof(IVaVariableInfos).GUID ? new VaVariableInfos() : null;

    public IVaVariableAccessor GetVariableAccessor(IVaVariableInfo variableInfo, VaVariableAccessType accessType) =>
        variableInfo != null && variableInfo.Path != null && variables.TryGetValue(variableInfo.Path, out IVaVariableInfo info)
            ? new VaVariableAccessor(info, accessType)
            : null;

    // The variables a drag carries under DataFormat; null when it carries none.
    public IVaVariableDataObject GetVariableDataObject(System.Runtime.InteropServices.ComTypes.IDataObject dataObject)
    {
        IVaVariableInfos infos = (dataObject as IDataObject)?.GetData(DataFormat) as IVaVariableInfos;
        return infos == null ? null : new VaVariableDataObject(infos);
    }
}
