// Plotter control replacement: stands in for the absent COM plotter control (torneTec.PlotterLib4).
using System.Runtime.InteropServices.ComTypes;
using torneTec.Common.MeasurementConfiguration;

namespace torneTec.PlotterLib4;

public enum PictureStyleConstants { pscCenter, pscLeftTop, pscStretch, pscZoom }
public enum ZoomStateConstants { }
public enum PointConnectionTypeConstants { vaLinear, vaCubic, vaNoConnection, vaStepLeft, vaStepRight }
public enum TicFormatConstants { tfcStandard = 0, tfcExponential = 1, tfcScientific = 2, tfcHours = 3 }
public enum ScalingModeConstants { smcFloating = 0, smcExtended = 1, smcFixed = 2 }
public enum PlotterSplitterTypeConstants { }
public enum PlotterSplitterOrientation { }

// Names a drop manager and its region use for the same region share one value.
public enum PlotterDropRegions
{
    PlotterDropRegions_None = 0,
    GeneralArea = 1, unknown_drop_region = GeneralArea,
    PLOTTER_AXES_HEADER = 2,
    PLOTTER_AXIS = 3,
    AnalogSignal = 4, Signal = AnalogSignal,
    BinarySignal = 5, PlotterDropRegionBinarySignal = BinarySignal,
    BinarySignalInsertBefore = 6, InsertBefore = BinarySignalInsertBefore,
    BinarySignalInsertAfter = 7, BinarySignalInsertAfterRegion = BinarySignalInsertAfter,
    YAxis = 8, PlotterDropRegionYAxis = YAxis,
    Scrolling = 9,
    ListBox = 10,
    BinaryArea = 11,
    YAxisLeftCursorDataArea = 12,
    YAxisRightCursorDataArea = 13,
    YAxisLabelArea = 14,
    YAxisTicksArea = 15,
    AxisInsertAfterRegion = 16, YAxisAfter = AxisInsertAfterRegion,
    AxisInsertBeforeRegion = 17,
    AxisMainRegion = 18,
    TriggerStart = 19, StartTrigger = TriggerStart,
    TriggerStop = 20, StopTrigger = TriggerStop,
}

public delegate void DSIPlotter2Events_ClickEventHandler();
public delegate void DSIPlotter2Events_DblClickEventHandler();
public delegate void DSIPlotter2Events_MouseDownEventHandler(short Button, short Shift, int x, int y);
public delegate void DSIPlotter2Events_MouseUpEventHandler(short Button, short Shift, int x, int y);
public delegate void DSIPlotter2Events_KeyDownEventHandler(ref short KeyCode, short Shift);
public delegate void DSIPlotter2Events_KeyUpEventHandler(ref short KeyCode, short Shift);
public delegate void DSIPlotter2Events_KeyPressEventHandler(ref short KeyAscii);
public delegate void DSIPlotter2Events_SetFocusEventHandler();
public delegate void DSIPlotter2Events_KillFocusEventHandler();
public delegate void DSIPlotter2Events_RemoveConnectionEventHandler(int axisKey, int signalKey);
public delegate void DSIPlotter2Events_CursorGrabChangedEventHandler(int grabbed);
public delegate void DSIPlotter2Events_CursorPosChangedEventHandler(double positionT1, double positionT2);
public delegate void DSIPlotter2Events_SignalChangedEventHandler(int axisIndex, int signalIndex);
public delegate void DSIPlotter2Events_ZoomDefStateChangedEventHandler(ZoomStateConstants state);
public delegate void DSIPlotter2Events_SignalRemovedEventHandler(int axisKey, int signalKey);
public delegate void DSIPlotter2Events_SignalRemovingEventHandler(int axisKey, int signalKey);
public delegate void DSIPlotter2Events_CursorTextChangedEventHandler(string text);
public delegate void DSIPlotter2Events_UpdateProxyNamesEventHandler();
public delegate void DSIPlotter2Events_PropertyChangedEventHandler(string propertyIdentification);

public interface DSIPlotter2
{
    YAxes YAxes { get; }
    XAxis XAxis { get; }
    InnerBorder InnerBorder { get; }
    Grid Grid { get; }
    bool BufferDataEnabled { get; set; }
    BinarySignals BinarySignals { get; }
    Cursor Cursor { get; }
    bool XYModeEnabled { get; set; }
    PlotterSettings Settings { get; }
    PlotterHeader Header { get; }
    PlotterInternals Internals { get; }
    Zoom Zoom { get; }
    Background Background { get; }
    IndicedProperty GetDSIndicedProperty();
    TriggerSettings TriggerSettings { get; }
    ExtentManager ExtentManager { get; }
    void Print();
    void DisplayHelp(int HelpId, int lCallerHandle);
}

public interface IDSPlotterTimeCursor2
{
    bool Enabled { get; set; }
    double Position { get; set; }
    bool MouseInteractionEnabled { get; set; }
}

public interface IDSPlotterDataCursor2
{
    bool Enabled { get; set; }
    double PositionT1 { get; set; }
    double PositionT2 { get; set; }
    double ValueT1 { get; }
    double ValueT2 { get; }
    bool MouseInteractionEnabled { get; set; }
}

public interface IDSPlotterMeasurementEvents
{
    void InitForNewMeasurement();
    void MeasurementStarted();
    void MeasurementFinished();
    void BeforeMeasurementFinished();
}

public interface DSIInstrumentContext
{
    int GetContextMenu(int xPos, int yPos);
    int GetDragAndDropMenu(int xPos, int yPos);
}

public interface IPlotterDragDropInfo
{
    PlotterDropRegions DropRegion { get; set; }
    int AxisID { get; set; }
    int SignalID { get; set; }
    int PlotterID { get; set; }
}

public interface IDragDropPlotter
{
    void GetDropRegion(int x, int y, IPlotterDragDropInfo info);
    void GetHighlightRectange(ref int left, ref int top, ref int width, ref int height, PlotterDropRegions region, int axisID);
    int GetNextAxisKey();
    int GetNextSignalKey(int axisID);
    void AddAxis(int newAxisID, int targetAxisID, PlotterDropRegions region, IStream stream);
    void GetAxis(int axisID, IStream stream);
    void DeleteAxis(int axisID);
    void GetSignal(int axisID, int signalID, IStream stream);
    void DeleteSignal(int axisID, int signalID);
    void AddSignalsToExistingAxis(int axisID, int count, IStream stream);
    void AddSignalsToNewAxes(int count, IStream stream);
    void ReplaceSignal(int axisID, int signalID, IStream stream);
    void AddSignalAtPosition(int axisID, int signalID, int signalIDInsertPos, bool insertBefore, IStream stream);
    int GetSignalCountForAxis(int axisID);
    void SetStartTrigger(ITrigger trigger);
    void SetStopTrigger(ITrigger trigger);
}
