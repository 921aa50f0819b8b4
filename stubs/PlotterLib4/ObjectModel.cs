// Plotter control replacement: stands in for the absent COM plotter control (torneTec.PlotterLib4).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using torneTec.Common.MeasurementConfiguration;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Instruments;
using CE = torneTec.Common.Automation.Enums;

namespace torneTec.PlotterLib4;

// Every object keeps its set values in a Bag; Put redraws the control when a value changed.
internal static class BagExtensions
{
    public static bool Put<T>(this Bag b, Plotter2Class p, string name, T value)
    {
        bool changed = b.Set(name, value);
        if (changed) p.Redraw();
        return changed;
    }

    // Fonts are kept as given; a System.Drawing.Font also goes into the bag so it is saved.
    public static void PutFont(this Bag b, Plotter2Class p, ref object field, object value)
    {
        field = value;
        if (value is Font f) b.Put(p, "Font", new FontConverter().ConvertToInvariantString(f));
    }

    public static object FontOf(this Bag b, object current)
    {
        string s = b.Get<string>("Font", null);
        return s == null ? current : new FontConverter().ConvertFromInvariantString(s);
    }
}

public class YAxes
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal readonly List<YAxis> L = new List<YAxis>();
    internal object font = Control.DefaultFont;
    internal YAxes(Plotter2Class p) { P = p; }

    public int Count => L.Count;
    public YAxis Item(int index) => L[index];
    public YAxis Add()
    {
        var a = new YAxis(P, P.NextAxisKey++);
        P.InsertAxis(a, L.Count);
        return a;
    }
    public bool Remove(int index)
    {
        if (index < 0 || index >= L.Count) return false;
        P.RemoveAxisAt(index);
        return true;
    }
    public object Font { get => font; set => B.PutFont(P, ref font, value); }
    public int ActiveAxisIndex
    {
        get { int i = B.Get(nameof(ActiveAxisIndex), 0); return i >= 0 && i < L.Count ? i : 0; }
        set => B.Put(P, nameof(ActiveAxisIndex), value);
    }
    public bool ActiveSignalHighlighted { get => B.Get(nameof(ActiveSignalHighlighted), false); set => B.Put(P, nameof(ActiveSignalHighlighted), value); }
    public bool StackedView { get => B.Get(nameof(StackedView), false); set => B.Put(P, nameof(StackedView), value); }
    public int ActiveSignalIndex { get => B.Get(nameof(ActiveSignalIndex), 0); set => B.Put(P, nameof(ActiveSignalIndex), value); }
}

public class YAxis
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal readonly int Key;
    internal int NextSignalKey;
    private readonly Signals signals;
    internal YAxis(Plotter2Class p, int key) { P = p; Key = key; signals = new Signals(this); }

    public Signals Signals => signals;
    public TicFormatConstants TicFormat { get => B.Get(nameof(TicFormat), TicFormatConstants.tfcStandard); set => B.Put(P, nameof(TicFormat), value); }
    public ScalingModeConstants ScalingMode { get => B.Get(nameof(ScalingMode), ScalingModeConstants.smcFloating); set => B.Put(P, nameof(ScalingMode), value); }
    public double Max { get => B.Get(nameof(Max), 10.0); set => B.Put(P, nameof(Max), value); }
    public double Min { get => B.Get(nameof(Min), -10.0); set => B.Put(P, nameof(Min), value); }
    public string Label { get => B.Get(nameof(Label), ""); set => B.Put(P, nameof(Label), value ?? ""); }
    public uint Color { get => B.Get(nameof(Color), 0u); set { if (B.Put(P, nameof(Color), value)) P.AxisPropertyChanged(this, "Color"); } }
    public bool Active { get => B.Get(nameof(Active), true); set => B.Put(P, nameof(Active), value); }
    public int Width { get => B.Get(nameof(Width), 60); set => B.Put(P, nameof(Width), value); }
    public bool Selected { get => B.Get(nameof(Selected), false); set { if (B.Put(P, nameof(Selected), value)) P.AxisPropertyChanged(this, "Selected"); } }
    public int MoveLeft() => P.MoveAxis(this, -1);
    public int MoveRight() => P.MoveAxis(this, 1);
    public int Rescale() { P.Redraw(); return 0; }

    internal void Write(BinaryWriter w)
    {
        w.Write(Key);
        B.Write(w);
        w.Write(NextSignalKey);
        w.Write(signals.L.Count);
        foreach (var s in signals.L) s.Write(w);
    }

    // Reads an axis record; the axis gets the given key, its signals keep their recorded keys.
    internal static YAxis Read(Plotter2Class p, BinaryReader r, int? key)
    {
        int recorded = r.ReadInt32();
        var a = new YAxis(p, key ?? recorded);
        a.B.Read(r);
        a.NextSignalKey = r.ReadInt32();
        int n = r.ReadInt32();
        for (int i = 0; i < n; i++)
        {
            int sk = r.ReadInt32();
            var s = new Signal(p, a.Key, sk);
            s.ReadBags(r);
            s.Axis = a;
            a.signals.L.Add(s);
            if (sk >= a.NextSignalKey) a.NextSignalKey = sk + 1;
        }
        return a;
    }
}

public class Signals
{
    internal readonly YAxis Axis;
    internal readonly List<Signal> L = new List<Signal>();
    internal Signals(YAxis axis) { Axis = axis; }

    public int Count => L.Count;
    public Signal Item(int index) => L[index];
    public Signal Add()
    {
        var s = new Signal(Axis.P, Axis.Key, Axis.NextSignalKey++);
        Axis.P.InsertSignal(Axis, s, L.Count);
        return s;
    }
    public bool Remove(int index)
    {
        if (index < 0 || index >= L.Count) return false;
        Axis.P.RemoveSignalAt(Axis, index);
        return true;
    }
}

public class Signal
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal readonly int Key;
    internal YAxis Axis;
    internal object LastAppend, LastValue, Accessor;
    private readonly IVariableManager manager;
    private readonly PlotterDownsampling downsampling;
    private readonly PlotterXYMode xyMode;

    internal Signal(Plotter2Class p, int axisKey, int key)
    {
        P = p; Key = key;
        downsampling = new PlotterDownsampling(p);
        xyMode = new PlotterXYMode(p);
        B.Set(nameof(Color), p.DefaultColor());
        manager = p.MakeManager(axisKey, key);
    }

    public bool Active { get => B.Get(nameof(Active), true); set => B.Put(P, nameof(Active), value); }
    public string Description => Name;
    public object Append { set { LastAppend = value; } }
    public bool Enabled { get => B.Get(nameof(Enabled), true); set => B.Put(P, nameof(Enabled), value); }
    public string Name => Plotter2Class.NameOf(manager, "Signal " + Key);
    public int LineWidth { get => B.Get(nameof(LineWidth), 1); set => B.Put(P, nameof(LineWidth), value); }
    public CE.PointStyleConstants PointStyle { get => B.Get(nameof(PointStyle), default(CE.PointStyleConstants)); set => B.Put(P, nameof(PointStyle), value); }
    public int PointSize { get => B.Get(nameof(PointSize), 3); set => B.Put(P, nameof(PointSize), value); }
    public object Value { set { LastValue = value; } }
    public uint Color { get => B.Get(nameof(Color), 0u); set { if (B.Put(P, nameof(Color), value)) P.SignalPropertyChanged(this, "Color"); } }
    public PointConnectionTypeConstants PointConnectionType { get => B.Get(nameof(PointConnectionType), PointConnectionTypeConstants.vaLinear); set => B.Put(P, nameof(PointConnectionType), value); }
    public bool Selected { get => B.Get(nameof(Selected), false); set { if (B.Put(P, nameof(Selected), value)) P.SignalPropertyChanged(this, "Selected"); } }
    public PlotterDownsampling Downsampling => downsampling;
    public PlotterXYMode XYMode => xyMode;
    public bool AutomaticHidePoints { get => B.Get(nameof(AutomaticHidePoints), false); set => B.Put(P, nameof(AutomaticHidePoints), value); }
    public object VariableAccessor { set { Accessor = value; } }
    public IVariableManager VariableManager => manager;

    internal void Write(BinaryWriter w)
    {
        w.Write(Key);
        B.Write(w);
        downsampling.B.Write(w);
        xyMode.B.Write(w);
    }

    internal void ReadBags(BinaryReader r)
    {
        B.Read(r);
        downsampling.B.Read(r);
        xyMode.B.Read(r);
    }
}

public class BinarySignals
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal readonly List<BinarySignal> L = new List<BinarySignal>();
    internal int NextKey;
    internal BinarySignals(Plotter2Class p) { P = p; }

    public int Count => L.Count;
    public BinarySignal Item(int index) => L[index];
    public BinarySignal Add()
    {
        var s = new BinarySignal(P, NextKey++);
        P.InsertBinary(s, L.Count);
        return s;
    }
    public bool Remove(int index)
    {
        if (index < 0 || index >= L.Count) return false;
        P.RemoveBinaryAt(index);
        return true;
    }
    public bool XAxisVisible { get => B.Get(nameof(XAxisVisible), true); set => B.Put(P, nameof(XAxisVisible), value); }
    public bool AutoSizingEnabled { get => B.Get(nameof(AutoSizingEnabled), true); set => B.Put(P, nameof(AutoSizingEnabled), value); }
}

public class BinarySignal
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal readonly int Key;
    private readonly IVariableManager manager;

    internal BinarySignal(Plotter2Class p, int key)
    {
        P = p; Key = key;
        B.Set(nameof(Color), p.DefaultColor());
        manager = p.MakeManager(Plotter2Class.BinaryAxisKey, key);
    }

    public uint Color { get => B.Get(nameof(Color), 0u); set { if (B.Put(P, nameof(Color), value)) P.BinaryPropertyChanged(this, "Color"); } }
    public bool Enabled { get => B.Get(nameof(Enabled), true); set => B.Put(P, nameof(Enabled), value); }
    public bool Active { get => B.Get(nameof(Active), true); set => B.Put(P, nameof(Active), value); }
    public string Name => Plotter2Class.NameOf(manager, "Binary signal " + Key);
    public string Description => Name;
    public int LineWidth { get => B.Get(nameof(LineWidth), 1); set => B.Put(P, nameof(LineWidth), value); }
    public CE.PointStyleConstants PointStyle { get => B.Get(nameof(PointStyle), default(CE.PointStyleConstants)); set => B.Put(P, nameof(PointStyle), value); }
    public int PointSize { get => B.Get(nameof(PointSize), 3); set => B.Put(P, nameof(PointSize), value); }
    public bool AutomaticHidePoints { get => B.Get(nameof(AutomaticHidePoints), false); set => B.Put(P, nameof(AutomaticHidePoints), value); }
    public bool Selected { get => B.Get(nameof(Selected), false); set { if (B.Put(P, nameof(Selected), value)) P.BinaryPropertyChanged(this, "Selected"); } }
    public IVariableManager VariableManager => manager;

    // Same record layout as an analog signal (two empty sub-object bags), so records move between the kinds.
    internal void Write(BinaryWriter w)
    {
        w.Write(Key);
        B.Write(w);
        w.Write(0);
        w.Write(0);
    }
}

public class XAxis
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal object font = Control.DefaultFont;
    internal XAxis(Plotter2Class p) { P = p; }

    public string Label { get => B.Get(nameof(Label), ""); set => B.Put(P, nameof(Label), value ?? ""); }
    public CE.TicFormatConstants TicFormat { get => B.Get(nameof(TicFormat), CE.TicFormatConstants.tfcStandard); set => B.Put(P, nameof(TicFormat), value); }
    public CE.ScalingModeConstants ScalingMode { get => B.Get(nameof(ScalingMode), CE.ScalingModeConstants.smcFloating); set => B.Put(P, nameof(ScalingMode), value); }
    public double Max { get => B.Get(nameof(Max), 10.0); set => B.Put(P, nameof(Max), value); }
    public double Min { get => B.Get(nameof(Min), 0.0); set => B.Put(P, nameof(Min), value); }
    public uint Color { get => B.Get(nameof(Color), 0u); set => B.Put(P, nameof(Color), value); }
    public object Font { get => font; set => B.PutFont(P, ref font, value); }
    public int MinimumScrolling { get => B.Get(nameof(MinimumScrolling), 0); set => B.Put(P, nameof(MinimumScrolling), value); }
    public string SignalName => P.XYSignalInternal?.Name ?? "";
    public bool ShowMonotonousDataPointsOnly { get => B.Get(nameof(ShowMonotonousDataPointsOnly), false); set => B.Put(P, nameof(ShowMonotonousDataPointsOnly), value); }
    public bool Selected => B.Get(nameof(Selected), false);
    public XYSignal XYSignal => P.XYSignalInternal;
}

public class XYSignal
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal readonly int Key;
    private readonly IVariableManager manager;
    internal XYSignal(Plotter2Class p, int key)
    {
        P = p; Key = key;
        manager = p.MakeManager(Plotter2Class.XYAxisKey, key);
    }

    public string Name => Plotter2Class.NameOf(manager, "X signal");
    public string Description => Name;
    public bool Selected { get => B.Get(nameof(Selected), false); set => B.Put(P, nameof(Selected), value); }
    public IVariableManager VariableManager => manager;
    public void Remove() => P.XYModeEnabled = false;

    internal void Write(BinaryWriter w)
    {
        w.Write(Key);
        B.Write(w);
        w.Write(0);
        w.Write(0);
    }
}

public class PlotterDownsampling
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal PlotterDownsampling(Plotter2Class p) { P = p; }

    public bool IsPointInterval { get => B.Get(nameof(IsPointInterval), true); set => B.Put(P, nameof(IsPointInterval), value); }
    public int PointIntervalLength { get => B.Get(nameof(PointIntervalLength), 1); set => B.Put(P, nameof(PointIntervalLength), value); }
    public double TimeIntervalLength { get => B.Get(nameof(TimeIntervalLength), 0.01); set => B.Put(P, nameof(TimeIntervalLength), value); }
    public CE.DownsamplingDisplayModeConstants IntervalDisplayMode { get => B.Get(nameof(IntervalDisplayMode), default(CE.DownsamplingDisplayModeConstants)); set => B.Put(P, nameof(IntervalDisplayMode), value); }
    public bool Automatic { get => B.Get(nameof(Automatic), true); set => B.Put(P, nameof(Automatic), value); }
}

public class PlotterXYMode
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal PlotterXYMode(Plotter2Class p) { P = p; }

    public CE.XYDisplayModeConstants DisplayMode { get => B.Get(nameof(DisplayMode), default(CE.XYDisplayModeConstants)); set => B.Put(P, nameof(DisplayMode), value); }
}

// No data is recorded, so the cursor values are the positions as set and there is no next or previous value.
public class Cursor
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal Cursor(Plotter2Class p) { P = p; }

    public bool CursorEnabled { get => B.Get(nameof(CursorEnabled), false); set => B.Put(P, nameof(CursorEnabled), value); }
    public double XValueT1 { get => B.Get(nameof(XValueT1), 0.0); set => B.Put(P, nameof(XValueT1), value); }
    public double XValueT2 { get => B.Get(nameof(XValueT2), 0.0); set => B.Put(P, nameof(XValueT2), value); }
    public double YValueT1 => 0.0;
    public double YValueT2 => 0.0;
    public double SelectNextValueT1() => XValueT1;
    public double SelectNextValueT2() => XValueT2;
    public double SelectPreviousValueT1() => XValueT1;
    public double SelectPreviousValueT2() => XValueT2;
}

// Answers for the y axes (no index) and the signals of the axis at Indices (one index).
public class IndicedProperty
{
    internal readonly Plotter2Class P;
    internal IndicedProperty(Plotter2Class p) { P = p; }

    public int GetElementCountByOrderIndex(int Dispid, int IndexCount, ref int Indices)
        => IndexCount == 0 ? P.YAxes.Count : P.YAxes.Item(Indices).Signals.Count;
    public int GetKeyByOrderIndex(int Dispid, int IndexCount, ref int Indices) => P.YAxes.Item(Indices).Key;
    public string GetUniqueNameByOrderIndex(int Dispid, int IndexCount, ref int Indices) => "YAxes[" + Indices + "]";
    public string GetUniqueNameByKey(int Dispid, int IndexCount, ref int Indices)
    {
        int key = Indices;
        int i = P.YAxes.L.FindIndex(a => a.Key == key);
        return "YAxes[" + i + "]";
    }
    public int GetKeyByUniqueName(int Dispid, int IndexCount, ref int Indices, string UniqueName)
    {
        int s = UniqueName.IndexOf('['), e = UniqueName.IndexOf(']');
        return s >= 0 && e > s && int.TryParse(UniqueName.Substring(s + 1, e - s - 1), out int i) && i < P.YAxes.Count ? P.YAxes.Item(i).Key : -1;
    }
}

public class Grid
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal Grid(Plotter2Class p) { P = p; }
    public bool Visible { get => B.Get(nameof(Visible), true); set => B.Put(P, nameof(Visible), value); }
}

public class InnerBorder
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal InnerBorder(Plotter2Class p) { P = p; }
    public int Bottom { get => B.Get(nameof(Bottom), 0); set => B.Put(P, nameof(Bottom), value); }
    public int Right { get => B.Get(nameof(Right), 0); set => B.Put(P, nameof(Right), value); }
    public int Left { get => B.Get(nameof(Left), 0); set => B.Put(P, nameof(Left), value); }
    public int Top { get => B.Get(nameof(Top), 0); set => B.Put(P, nameof(Top), value); }
    public bool UseDefault { get => B.Get(nameof(UseDefault), true); set => B.Put(P, nameof(UseDefault), value); }
}

public class Background
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    private readonly Picture picture;
    internal Background(Plotter2Class p) { P = p; picture = new Picture(p); }
    public uint Color { get => B.Get(nameof(Color), 0x00FFFFFFu); set => B.Put(P, nameof(Color), value); }
    public bool Transparent { get => B.Get(nameof(Transparent), false); set => B.Put(P, nameof(Transparent), value); }
    public Picture Picture => picture;
    public bool ColoredSelection { get => B.Get(nameof(ColoredSelection), false); set => B.Put(P, nameof(ColoredSelection), value); }
}

public class Picture
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal Picture(Plotter2Class p) { P = p; }
    public PictureStyleConstants Style { get => B.Get(nameof(Style), PictureStyleConstants.pscLeftTop); set => B.Put(P, nameof(Style), value); }
    public bool Visible { get => B.Get(nameof(Visible), false); set => B.Put(P, nameof(Visible), value); }
    public string Path { get => B.Get(nameof(Path), ""); set => B.Put(P, nameof(Path), value ?? ""); }
}

// Zoom steps are kept on a stack; Undo/Redo move the stack position, Reset empties it.
public class Zoom
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal readonly List<double[]> Stack = new List<double[]>();
    internal Zoom(Plotter2Class p) { P = p; }
    public bool Enabled { get => B.Get(nameof(Enabled), false); set => B.Put(P, nameof(Enabled), value); }
    public int StackPosition { get => B.Get(nameof(StackPosition), 0); set => B.Put(P, nameof(StackPosition), value); }
    public ZoomStateConstants State { get => B.Get(nameof(State), default(ZoomStateConstants)); set => B.Put(P, nameof(State), value); }
    public int StackSize => Stack.Count;
    public int Execute(double Left, double Right, double Top, double Bottom)
    {
        if (StackPosition < Stack.Count) Stack.RemoveRange(StackPosition, Stack.Count - StackPosition);
        Stack.Add(new[] { Left, Right, Top, Bottom });
        StackPosition = Stack.Count;
        return 0;
    }
    public int Undo() { if (StackPosition > 0) StackPosition--; return 0; }
    public int Redo() { if (StackPosition < Stack.Count) StackPosition++; return 0; }
    public int Reset() { Stack.Clear(); StackPosition = 0; return 0; }
}

public class PlotterSettings
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal PlotterSettings(Plotter2Class p) { P = p; }
    public double VisibleTimeRange { get => B.Get(nameof(VisibleTimeRange), 10.0); set => B.Put(P, nameof(VisibleTimeRange), value); }
    public bool RedrawEnabled { get => B.Get(nameof(RedrawEnabled), true); set => B.Put(P, nameof(RedrawEnabled), value); }
    public double LastVisibleTimeValue { get => B.Get(nameof(LastVisibleTimeValue), 10.0); set => B.Put(P, nameof(LastVisibleTimeValue), value); }
    public bool CompleteTimeNavigationRangeVisible { get => B.Get(nameof(CompleteTimeNavigationRangeVisible), false); set => B.Put(P, nameof(CompleteTimeNavigationRangeVisible), value); }
    public double FirstVisibleTimeValue => LastVisibleTimeValue - VisibleTimeRange;
    public double TimeNavigationRangeMin { get => B.Get(nameof(TimeNavigationRangeMin), 0.0); set => B.Put(P, nameof(TimeNavigationRangeMin), value); }
    public double TimeNavigationRangeMax { get => B.Get(nameof(TimeNavigationRangeMax), 10.0); set => B.Put(P, nameof(TimeNavigationRangeMax), value); }
    public bool SynchronizedEnabled { get => B.Get(nameof(SynchronizedEnabled), false); set => B.Put(P, nameof(SynchronizedEnabled), value); }
    public bool UpdateEnabled { get => B.Get(nameof(UpdateEnabled), true); set => B.Put(P, nameof(UpdateEnabled), value); }
}

public class PlotterHeader
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal PlotterHeader(Plotter2Class p) { P = p; }
    private bool G(string n) => B.Get(n, false);
    private void S(string n, bool v) => B.Put(P, n, v);
    public bool CursorDataX1Visible { get => G(nameof(CursorDataX1Visible)); set => S(nameof(CursorDataX1Visible), value); }
    public bool CursorDataX2Visible { get => G(nameof(CursorDataX2Visible)); set => S(nameof(CursorDataX2Visible), value); }
    public bool CursorDataDeltaXVisible { get => G(nameof(CursorDataDeltaXVisible)); set => S(nameof(CursorDataDeltaXVisible), value); }
    public bool CursorDataY1Visible { get => G(nameof(CursorDataY1Visible)); set => S(nameof(CursorDataY1Visible), value); }
    public bool CursorDataY2Visible { get => G(nameof(CursorDataY2Visible)); set => S(nameof(CursorDataY2Visible), value); }
    public bool CursorDeltaYVisible { get => G(nameof(CursorDeltaYVisible)); set => S(nameof(CursorDeltaYVisible), value); }
    public bool CursorDataT1Visible { get => G(nameof(CursorDataT1Visible)); set => S(nameof(CursorDataT1Visible), value); }
    public bool CursorDataT2Visible { get => G(nameof(CursorDataT2Visible)); set => S(nameof(CursorDataT2Visible), value); }
    public bool CursorDeltaTVisible { get => G(nameof(CursorDeltaTVisible)); set => S(nameof(CursorDeltaTVisible), value); }
    public bool CursorDataTrajectoryMinVisible { get => G(nameof(CursorDataTrajectoryMinVisible)); set => S(nameof(CursorDataTrajectoryMinVisible), value); }
    public bool CursorDataTrajectoryMaxVisible { get => G(nameof(CursorDataTrajectoryMaxVisible)); set => S(nameof(CursorDataTrajectoryMaxVisible), value); }
    public bool CursorDataTrajectoryDeltaVisible { get => G(nameof(CursorDataTrajectoryDeltaVisible)); set => S(nameof(CursorDataTrajectoryDeltaVisible), value); }
}

public class PlotterInternals
{
    internal PlotterInternals() { }
    public bool LastVisibleValueEditable => true;
}

// Triggers and the leading raster are the host's objects: kept as given, not saved. A leading raster is on
// while one is set; setting a start or stop trigger ends it.
public class TriggerSettings
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    private ITrigger start, stop;
    private IRaster leadingRaster;
    internal TriggerSettings(Plotter2Class p) { P = p; }
    public ITrigger StartTrigger { get => start; set { start = value; leadingRaster = null; P.Redraw(); } }
    public ITrigger StopTrigger { get => stop; set { stop = value; leadingRaster = null; P.Redraw(); } }
    public IRaster LeadingRaster { get => leadingRaster; set => leadingRaster = value; }
    public bool LeadingRasterEnabled { get => leadingRaster != null; set { if (!value) leadingRaster = null; } }
    public bool Enabled { get => B.Get(nameof(Enabled), false); set => B.Put(P, nameof(Enabled), value); }
    public bool ShowOriginalTimeEnabled { get => B.Get(nameof(ShowOriginalTimeEnabled), false); set => B.Put(P, nameof(ShowOriginalTimeEnabled), value); }
    // A VARIANT: the plug-in reads and writes its own enum here, kept as its number.
    public object AxisMode { get => B.Get(nameof(AxisMode), 0); set => B.Put(P, nameof(AxisMode), System.Convert.ToInt32(value)); }
    public double FixedLength { get => B.Get(nameof(FixedLength), 10.0); set => B.Put(P, nameof(FixedLength), value); }
    public double DefaultLength { get => B.Get(nameof(DefaultLength), 10.0); set => B.Put(P, nameof(DefaultLength), value); }
}

public class ExtentManager
{
    internal readonly Plotter2Class P;
    internal readonly Bag B = new Bag();
    internal ExtentManager(Plotter2Class p) { P = p; }
    public double GetSplitterPosition(PlotterSplitterTypeConstants splitterType) => B.Get("Position" + (int)splitterType, 0.0);
    public void SetSplitterPosition(PlotterSplitterTypeConstants splitterType, double val) => B.Put(P, "Position" + (int)splitterType, val);
    public PlotterSplitterOrientation GetSplitterOrientation(PlotterSplitterTypeConstants splitterType) => B.Get("Orientation" + (int)splitterType, default(PlotterSplitterOrientation));
    public void SetSplitterOrientation(PlotterSplitterTypeConstants splitterType, PlotterSplitterOrientation orientation) => B.Put(P, "Orientation" + (int)splitterType, orientation);
}
