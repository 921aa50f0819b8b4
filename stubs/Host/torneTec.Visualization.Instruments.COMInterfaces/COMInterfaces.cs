// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Instruments.COMInterfaces types, only what the plug-in calls.
using System;
using System.Runtime.InteropServices.ComTypes;
using torneTec.Common.Keyboard;
using torneTec.Common.VariableAccessLib;

namespace torneTec.Visualization.Instruments.COMInterfaces;

public interface IPersistStreamInit
{
    void Load(IStream stream);
    void Save(IStream stream, bool clearDirty);
}

// Variable connection interface of the COM control.
public interface IDSComInstrumentConnection
{
    bool AcceptVariableInfoItems(int keyState, int xCoord, int yCoord, IVaVariableInfos variables);
    void ConnectWithVariables(int keyState, int xCoord, int yCoord, IVaVariableInfos variables);
    void ConnectWithDefaultVariables(IVaVariableInfos variables);
    void ConnectReadVariable(IVaVariableInfo variableInfo, string instrumentProperty);
    void BeforeSwitchVariables();
    void AfterSwitchVariables();
    void GetSelectedVariableManagers(VariableManagerCollection collection);
    void GetVariableManagersForAxis(int axisID, VariableManagerCollection collection);
    void GetAllVariableManagers(VariableManagerCollection collection);
    IntPtr GetSensitiveRegion(int keyState, int xCoord, int yCoord, IVaVariableInfos variables);
}

public interface IDeserializePlotter
{
    void SetPlotterType(PlotterTypeConstants plotterType);
}

public enum PlotterTypeConstants { PLOTTERTYPE_UNDEFINED, PLOTTERTYPE_DEFAULT, PLOTTERTYPE_CD_53, PLOTTERTYPE_CD_54 }

public interface IBaseControlOverrides
{
    IKeyboardContext GetActiveKeyboardContext();
}
