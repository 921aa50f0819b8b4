// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Automation.Internal types, only what the plug-in calls.
using System.Collections;
using torneTec.Common.Automation.Enums;

namespace torneTec.Visualization.Automation.Internal;

public interface IPlotterBaseInternal
{
    IViBinarySignals BinarySignals { get; }
    bool BufferDataEnabled { get; set; }
    IViCursor Cursor { get; }
    IViGrid Grid { get; }
    IViPlotterHeader Header { get; }
    void Print();
    IViPlotterSettings Settings { get; }
    IViXAxis XAxis { get; }
    bool XYModeEnabled { get; }
    IViYAxes YAxes { get; }
    IViPlotterTrigger Trigger { get; }
}

// Implemented by the host's instrument base classes, not by the plug-in.
public interface IInstrumentCoreInternal
{
    string Name { get; set; }
    string TypeName { get; }
    IRectangle Position { get; }
    int UniqueID { get; }
    object Parent { get; }
    SelectionBorderStyle SelectionBorderStyle { get; set; }
    bool Selected { get; }
    bool IsMainItem { get; set; }
    bool Active { get; set; }
    void Delete();
    void Deselect();
    void Select();
    void SelectMulti();
}

// Implemented by the host's instrument base classes, not by the plug-in.
public interface IZOrderInternal
{
    void MoveDown();
    void MoveUp();
    void MoveToTop();
    void MoveToBottom();
}

public interface IBinarySignalInternal
{
    bool Active { get; set; }
    bool AutomaticHidePoints { get; set; }
    int Color { get; set; }
    string Description { get; }
    bool Enabled { get; set; }
    int LineWidth { get; set; }
    string Name { get; }
    int PointSize { get; set; }
    PointStyleConstants PointStyle { get; set; }
    bool Remove();
    object MainVariable { get; set; }
}

public interface IBinarySignalsInternal
{
    IViBinarySignal Add();
    bool AutoSizingEnabled { get; set; }
    int Count { get; }
    IEnumerator GetEnumerator();
    IViBinarySignal Item(int index);
    bool XAxisVisible { get; set; }
}

public interface ICursorInternal
{
    bool Enabled { get; set; }
    IViCursorPoint X1 { get; }
    IViCursorPoint X2 { get; }
}

public interface ICursorPointInternal
{
    double SelectNextValue();
    double SelectPreviousValue();
    double ValueX { get; set; }
    double ValueY { get; }
}

public interface ICustomValueConversionInternal { }

public interface IGridInternal
{
    bool Visible { get; set; }
}

public interface IHeaderBaseInternal
{
    bool UseCustomHeaderSettings { get; set; }
    bool Visible { get; set; }
}

public interface IHeaderWithVarInfoInternal
{
    bool DisplayVariableInfo { get; set; }
}

public interface IPlotterDownsamplingInternal
{
    bool Automatic { get; set; }
    DownsamplingDisplayModeConstants IntervalDisplayMode { get; set; }
    bool IsPointInterval { get; set; }
    int PointIntervalLength { get; set; }
    double TimeIntervalLength { get; set; }
}

public interface IPlotterHeaderInternal
{
    bool CursorDataDeltaXVisible { get; set; }
    bool CursorDataT1Visible { get; set; }
    bool CursorDataT2Visible { get; set; }
    bool CursorDataTrajectoryDeltaVisible { get; set; }
    bool CursorDataTrajectoryMaxVisible { get; set; }
    bool CursorDataTrajectoryMinVisible { get; set; }
    bool CursorDataX1Visible { get; set; }
    bool CursorDataX2Visible { get; set; }
    bool CursorDataY1Visible { get; set; }
    bool CursorDataY2Visible { get; set; }
    bool CursorDeltaTVisible { get; set; }
    bool CursorDeltaYVisible { get; set; }
}

public interface IPlotterSettingsInternal
{
    bool CompleteTimeNavigationRangeVisible { get; set; }
    double FirstVisibleTimeValue { get; }
    double LastVisibleTimeValue { get; set; }
    bool SynchronizedEnabled { get; set; }
    double VisibleTimeRange { get; set; }
}

public interface IPlotterTriggerInternal
{
    bool OriginalTimeVisible { get; set; }
    object StartTrigger { get; set; }
    object StopTrigger { get; set; }
    bool TriggeredModeEnabled { get; set; }
}

public interface IPlotterXYModeInternal
{
    XYDisplayModeConstants DisplayMode { get; set; }
}

public interface ISignalInternal
{
    bool Active { get; set; }
    bool AutomaticHidePoints { get; set; }
    int Color { get; set; }
    string Description { get; }
    IViPlotterDownsampling Downsampling { get; }
    bool Enabled { get; set; }
    int LineWidth { get; set; }
    string Name { get; }
    PointConnectionTypeConstants PointConnectionType { get; set; }
    int PointSize { get; set; }
    PointStyleConstants PointStyle { get; set; }
    bool Remove();
    IViPlotterXYMode XYMode { get; }
    SourceConvertedModeConstants ConversionMode { get; set; }
}

public interface ISignalsInternal
{
    IViSignal Add();
    int Count { get; }
    IEnumerator GetEnumerator();
    IViSignal Item(int Index);
}

public interface ISupportsMainVariableInternal
{
    object MainVariable { get; set; }
    ICustomValueConversionInternal CustomValueConversion { get; }
}

public interface IXAxisInternal
{
    string Label { get; set; }
    double Max { get; set; }
    double Min { get; set; }
    int MinimumScrolling { get; set; }
    ScalingModeConstants ScalingMode { get; set; }
    bool ShowMonotonousDataPointsOnly { get; set; }
    string SignalName { get; }
    TicFormatConstants TicFormat { get; set; }
    IViXYSignal XYSignal { get; }
}

public interface IXYSignalInternal
{
    SourceConvertedModeConstants ConversionMode { get; set; }
    string Description { get; }
    string Name { get; }
    void Remove();
}

public interface IYAxesInternal
{
    IViYAxis ActiveAxis { get; }
    int ActiveAxisIndex { get; set; }
    bool ActiveSignalHighlighted { get; set; }
    int ActiveSignalIndex { get; set; }
    IViYAxis Add();
    int Count { get; }
    IEnumerator GetEnumerator();
    IViYAxis Item(int Index);
    bool StackedView { get; set; }
}

public interface IYAxisInternal
{
    bool Active { get; set; }
    string Label { get; set; }
    double Max { get; set; }
    double Min { get; set; }
    int MoveLeft();
    int MoveRight();
    bool Remove();
    void Rescale();
    ScalingModeConstants ScalingMode { get; set; }
    IViSignals Signals { get; }
    TicFormatConstants TicFormat { get; set; }
    int Width { get; set; }
}
