// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Automation types, only what the plug-in calls.
using System.Collections;
using torneTec.Common.Automation.Enums;

namespace torneTec.Visualization.Automation;

public interface IViPlotterInstrument
{
    IViBinarySignals BinarySignals { get; }
    bool BufferDataEnabled { get; set; }
    IViCursor Cursor { get; }
    IViGrid Grid { get; }
    IViPlotterHeader Header { get; }
    IViPlotterSettings Settings { get; }
    IViXAxis XAxis { get; }
    bool XYModeEnabled { get; }
    IViYAxes YAxes { get; }
    IViPlotterTrigger Trigger { get; }
    string Name { get; set; }
    string TypeName { get; }
    IRectangle Position { get; }
    int UniqueID { get; }
    object Parent { get; }
    SelectionBorderStyle SelectionBorderStyle { get; set; }
    bool Selected { get; }
    bool IsMainItem { get; set; }
    bool Active { get; set; }
    void Print();
    void Delete();
    void Deselect();
    void Select();
    void SelectMulti();
    void MoveDown();
    void MoveUp();
    void MoveToTop();
    void MoveToBottom();
}

// Events reach automation clients through the class's public CLR events; nothing is declared here.
public interface IViPlotterInstrumentEvents { }

public interface IRectangle { }

public interface IViBinarySignals
{
    int Count { get; }
    bool XAxisVisible { get; set; }
    bool AutoSizingEnabled { get; set; }
    IViBinarySignal Item(int Index);
    IViBinarySignal Add();
    IEnumerator GetEnumerator();
}

public interface IViBinarySignal
{
    bool Enabled { get; set; }
    bool Active { get; set; }
    string Name { get; }
    string Description { get; }
    int LineWidth { get; set; }
    PointStyleConstants PointStyle { get; set; }
    int PointSize { get; set; }
    bool AutomaticHidePoints { get; set; }
    int Color { get; set; }
    object MainVariable { get; set; }
    bool Remove();
}

public interface IViCursor
{
    bool Enabled { get; set; }
    IViCursorPoint X1 { get; }
    IViCursorPoint X2 { get; }
}

public interface IViCursorPoint
{
    double ValueX { get; set; }
    double ValueY { get; }
    double SelectNextValue();
    double SelectPreviousValue();
}

public interface IViCustomValueConversion { }

public interface IViGrid
{
    bool Visible { get; set; }
}

public interface IViPlotterDownsampling
{
    bool IsPointInterval { get; set; }
    int PointIntervalLength { get; set; }
    double TimeIntervalLength { get; set; }
    DownsamplingDisplayModeConstants IntervalDisplayMode { get; set; }
    bool Automatic { get; set; }
}

public interface IViPlotterHeader
{
    bool CursorDataX1Visible { get; set; }
    bool CursorDataX2Visible { get; set; }
    bool CursorDataDeltaXVisible { get; set; }
    bool CursorDataY1Visible { get; set; }
    bool CursorDataY2Visible { get; set; }
    bool CursorDeltaYVisible { get; set; }
    bool CursorDataT1Visible { get; set; }
    bool CursorDataT2Visible { get; set; }
    bool CursorDeltaTVisible { get; set; }
    bool CursorDataTrajectoryMinVisible { get; set; }
    bool CursorDataTrajectoryMaxVisible { get; set; }
    bool CursorDataTrajectoryDeltaVisible { get; set; }
    bool DisplayVariableInfo { get; set; }
    bool UseCustomHeaderSettings { get; set; }
    bool Visible { get; set; }
}

public interface IViPlotterSettings
{
    double VisibleTimeRange { get; set; }
    double LastVisibleTimeValue { get; set; }
    bool CompleteTimeNavigationRangeVisible { get; set; }
    double FirstVisibleTimeValue { get; }
    bool SynchronizedEnabled { get; set; }
}

public interface IViPlotterTrigger
{
    bool TriggeredModeEnabled { get; set; }
    bool OriginalTimeVisible { get; set; }
    object StartTrigger { get; set; }
    object StopTrigger { get; set; }
}

public interface IViPlotterXYMode
{
    XYDisplayModeConstants DisplayMode { get; set; }
}

public interface IViSignal
{
    bool Enabled { get; set; }
    bool Active { get; set; }
    string Name { get; }
    string Description { get; }
    int LineWidth { get; set; }
    PointStyleConstants PointStyle { get; set; }
    int PointSize { get; set; }
    int Color { get; set; }
    PointConnectionTypeConstants PointConnectionType { get; set; }
    IViPlotterDownsampling Downsampling { get; }
    bool AutomaticHidePoints { get; set; }
    IViPlotterXYMode XYMode { get; }
    SourceConvertedModeConstants ConversionMode { get; set; }
    object MainVariable { get; set; }
    IViCustomValueConversion CustomValueConversion { get; }
    bool Remove();
}

public interface IViSignals
{
    int Count { get; }
    IViSignal Item(int Index);
    IViSignal Add();
    IEnumerator GetEnumerator();
}

public interface IViXAxis
{
    string Label { get; set; }
    TicFormatConstants TicFormat { get; set; }
    ScalingModeConstants ScalingMode { get; set; }
    double Max { get; set; }
    double Min { get; set; }
    int MinimumScrolling { get; set; }
    string SignalName { get; }
    bool ShowMonotonousDataPointsOnly { get; set; }
    IViXYSignal XYSignal { get; }
}

public interface IViXYSignal
{
    string Name { get; }
    string Description { get; }
    SourceConvertedModeConstants ConversionMode { get; set; }
    object MainVariable { get; set; }
    IViCustomValueConversion CustomValueConversion { get; }
    void Remove();
}

public interface IViYAxes
{
    int Count { get; }
    IViYAxis ActiveAxis { get; }
    int ActiveAxisIndex { get; set; }
    bool ActiveSignalHighlighted { get; set; }
    bool StackedView { get; set; }
    int ActiveSignalIndex { get; set; }
    IViYAxis Item(int Index);
    IViYAxis Add();
    IEnumerator GetEnumerator();
}

public interface IViYAxis
{
    IViSignals Signals { get; }
    TicFormatConstants TicFormat { get; set; }
    ScalingModeConstants ScalingMode { get; set; }
    double Max { get; set; }
    double Min { get; set; }
    string Label { get; set; }
    bool Active { get; set; }
    int Width { get; set; }
    int MoveLeft();
    int MoveRight();
    void Rescale();
    bool Remove();
}
