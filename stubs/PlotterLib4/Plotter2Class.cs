// Plotter control replacement: stands in for the absent COM plotter control (torneTec.PlotterLib4).
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using torneTec.Visualization.Instruments;
using torneTec.Visualization.Instruments.COMInterfaces;

namespace torneTec.PlotterLib4;

// The plotter control: keeps its object model, draws a plain outline (axes with their signals' names,
// x axis, binary signal area, trigger start/stop areas; no curves) and reports every change it makes
// through PropertyChanged with the paths the plug-in parses.
public partial class Plotter2Class : UserControl, DSIPlotter2, IDSPlotterTimeCursor2, IDSPlotterDataCursor2,
    IDSPlotterMeasurementEvents, DSIInstrumentContext, IPersistStreamInit, IDeserializePlotter, IDragDropPlotter,
    IDSComInstrumentConnection
{
    internal const int BinaryAxisKey = 32767, XYAxisKey = 32766;
    private static int plotterCount;
    private static readonly uint[] Palette = { 0x0000FF, 0x008000, 0xFF0000, 0xFF00FF, 0x808000, 0x00A5FF, 0x800080, 0x2A2AA5 };

    private readonly YAxes yAxes;
    private readonly XAxis xAxis;
    private readonly BinarySignals binarySignals;
    private readonly Cursor cursor;
    private readonly PlotterSettings settings;
    private readonly PlotterHeader header;
    private readonly PlotterInternals internals = new PlotterInternals();
    private readonly Zoom zoom;
    private readonly Grid grid;
    private readonly Background background;
    private readonly InnerBorder innerBorder;
    private readonly TriggerSettings triggerSettings;
    private readonly ExtentManager extentManager;
    private readonly IndicedProperty indicedProperty;
    private readonly Bag B = new Bag();
    private readonly int plotterId = System.Threading.Interlocked.Increment(ref plotterCount);
    private int colorIndex;

    internal XYSignal XYSignalInternal;
    private XYSignal xySignal;
    internal int NextAxisKey;
    public bool Measuring { get; private set; }
    public bool Switching { get; private set; }
    internal int LastHelpId;
    internal Point LastMenuPoint;

    // Hands out the variable manager of a new signal, by (axis key, signal key), as the container's
    // IVariableManagerAccessPlotter.GetVariableManager does. Set by whoever hosts the control.
    public Func<int, int, IVariableManager> VariableManagerProvider { get; set; }

    public Plotter2Class()
    {
        yAxes = new YAxes(this);
        xAxis = new XAxis(this);
        binarySignals = new BinarySignals(this);
        cursor = new Cursor(this);
        settings = new PlotterSettings(this);
        header = new PlotterHeader(this);
        zoom = new Zoom(this);
        grid = new Grid(this);
        background = new Background(this);
        innerBorder = new InnerBorder(this);
        triggerSettings = new TriggerSettings(this);
        extentManager = new ExtentManager(this);
        indicedProperty = new IndicedProperty(this);
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        Size = new Size(400, 300);
    }

    // ---- events (COM-style; raised from the WinForms ones) ----
    public new event DSIPlotter2Events_ClickEventHandler Click;
    public event DSIPlotter2Events_DblClickEventHandler DblClick;
    public new event DSIPlotter2Events_MouseDownEventHandler MouseDown;
    public new event DSIPlotter2Events_MouseUpEventHandler MouseUp;
    public new event DSIPlotter2Events_KeyDownEventHandler KeyDown;
    public new event DSIPlotter2Events_KeyUpEventHandler KeyUp;
    public new event DSIPlotter2Events_KeyPressEventHandler KeyPress;
    public event DSIPlotter2Events_SetFocusEventHandler SetFocus;
    public event DSIPlotter2Events_KillFocusEventHandler KillFocus;
    public event DSIPlotter2Events_RemoveConnectionEventHandler RemoveConnection;
    public event DSIPlotter2Events_CursorGrabChangedEventHandler CursorGrabChanged;
    public event DSIPlotter2Events_CursorPosChangedEventHandler CursorPosChanged;
    public event DSIPlotter2Events_SignalChangedEventHandler SignalChanged;
    public event DSIPlotter2Events_ZoomDefStateChangedEventHandler ZoomDefStateChanged;
    public event DSIPlotter2Events_SignalRemovedEventHandler SignalRemoved;
    public event DSIPlotter2Events_SignalRemovingEventHandler SignalRemoving;
    public event DSIPlotter2Events_CursorTextChangedEventHandler CursorTextChanged;
    public event DSIPlotter2Events_UpdateProxyNamesEventHandler UpdateProxyNames;
    public event DSIPlotter2Events_PropertyChangedEventHandler PropertyChanged;

    // ---- DSIPlotter2 ----
    public YAxes YAxes => yAxes;
    public XAxis XAxis => xAxis;
    public BinarySignals BinarySignals => binarySignals;
    public InnerBorder InnerBorder => innerBorder;
    public Grid Grid => grid;
    public new Cursor Cursor => cursor;
    public PlotterSettings Settings => settings;
    public PlotterHeader Header => header;
    public PlotterInternals Internals => internals;
    public Zoom Zoom => zoom;
    public Background Background => background;
    public TriggerSettings TriggerSettings => triggerSettings;
    public ExtentManager ExtentManager => extentManager;
    public IndicedProperty GetDSIndicedProperty() => indicedProperty;
    public bool BufferDataEnabled { get => B.Get(nameof(BufferDataEnabled), false); set => B.Put(this, nameof(BufferDataEnabled), value); }

    // The control keeps one x-signal for its life; XAxis.XYSignal shows it exactly while XY mode is on.
    internal XYSignal KeptXYSignal => xySignal ??= new XYSignal(this, 0);

    public bool XYModeEnabled
    {
        get => XYSignalInternal != null;
        set
        {
            if (value == (XYSignalInternal != null)) return;
            if (!value) SignalRemoving?.Invoke(XYAxisKey, XYSignalInternal.Key);
            XYSignalInternal = value ? KeptXYSignal : null;
            if (!value) SignalRemoved?.Invoke(XYAxisKey, 0);
            Notify("XYModeEnabled");
        }
    }

    public void Print()
    {
        try
        {
            using var doc = new PrintDocument();
            doc.PrintPage += (s, e) => DrawOutline(e.Graphics, new Rectangle(Point.Empty, Size));
            doc.Print();
        }
        catch (Exception) { }
    }

    public void DisplayHelp(int HelpId, int lCallerHandle) { LastHelpId = HelpId; }

    // ---- time cursor; the data cursor's clashing members are prefixed accessor methods ----
    public new bool Enabled { get => B.Get("TimeCursorEnabled", false); set => B.Put(this, "TimeCursorEnabled", value); }
    public double Position { get => B.Get(nameof(Position), 0.0); set { if (B.Put(this, nameof(Position), value)) CursorPosChanged?.Invoke(PositionT1, PositionT2); } }
    public bool MouseInteractionEnabled { get => B.Get("TimeCursorMouse", true); set => B.Put(this, "TimeCursorMouse", value); }
    public bool IDSPlotterDataCursor2_get_Enabled() => B.Get("DataCursorEnabled", false);
    public void IDSPlotterDataCursor2_set_Enabled(bool value) => B.Put(this, "DataCursorEnabled", value);
    public bool IDSPlotterDataCursor2_get_MouseInteractionEnabled() => B.Get("DataCursorMouse", true);
    public void IDSPlotterDataCursor2_set_MouseInteractionEnabled(bool value) => B.Put(this, "DataCursorMouse", value);
    public double PositionT1 { get => B.Get(nameof(PositionT1), 0.0); set { if (B.Put(this, nameof(PositionT1), value)) CursorPosChanged?.Invoke(PositionT1, PositionT2); } }
    public double PositionT2 { get => B.Get(nameof(PositionT2), 0.0); set { if (B.Put(this, nameof(PositionT2), value)) CursorPosChanged?.Invoke(PositionT1, PositionT2); } }
    bool IDSPlotterDataCursor2.Enabled { get => IDSPlotterDataCursor2_get_Enabled(); set => IDSPlotterDataCursor2_set_Enabled(value); }
    bool IDSPlotterDataCursor2.MouseInteractionEnabled { get => IDSPlotterDataCursor2_get_MouseInteractionEnabled(); set => IDSPlotterDataCursor2_set_MouseInteractionEnabled(value); }
    double IDSPlotterDataCursor2.ValueT1 => PositionT1;
    double IDSPlotterDataCursor2.ValueT2 => PositionT2;

    // ---- measurement: no data is drawn, so only the state is kept ----
    public void InitForNewMeasurement() { Measuring = false; Redraw(); }
    public void MeasurementStarted() { Measuring = true; Redraw(); }
    public void MeasurementFinished() { Measuring = false; Redraw(); }
    public void BeforeMeasurementFinished() { }

    // ---- context menus: Mono has no native menus, so the control keeps its menu and gives out its number
    // (0 = none); MenuEntries reads a menu given out, entry by entry: the command id and the text ----
    private const int PlotterMenu = 1;
    private static readonly (int Id, string Text)[] plotterMenu =
        { (36894, "Signals properties"), (36895, "Axes properties"), (36896, "Signals dialog"), (36897, "Axes dialog") };
    public static (int Id, string Text)[] MenuEntries(int menu) => menu == PlotterMenu ? plotterMenu : new (int, string)[0];
    public int GetContextMenu(int xPos, int yPos) { LastMenuPoint = new Point(xPos, yPos); return PlotterMenu; }
    public int GetDragAndDropMenu(int xPos, int yPos) { LastMenuPoint = new Point(xPos, yPos); return 0; }

    // ---- helpers for the object model ----
    internal void Redraw() { if (settings == null || settings.RedrawEnabled) Invalidate(); }
    internal void Notify(string path) { Redraw(); PropertyChanged?.Invoke(path); }
    internal uint DefaultColor() => Palette[colorIndex++ % Palette.Length];

    internal IVariableManager MakeManager(int axisKey, int signalKey)
    {
        IVariableManager vm = VariableManagerProvider?.Invoke(axisKey, signalKey);
        if (vm != null)
        {
            // The container's plotter managers carry the keys (AxisID/SignalID) the control gives them.
            var t = vm.GetType();
            var a = t.GetProperty("AxisID");
            var s = t.GetProperty("SignalID");
            if (a != null && a.CanWrite && a.PropertyType == typeof(int)) a.SetValue(vm, axisKey, null);
            if (s != null && s.CanWrite && s.PropertyType == typeof(int)) s.SetValue(vm, signalKey, null);
        }
        return vm;
    }

    internal static string NameOf(IVariableManager vm, string fallback)
    {
        string name = null;
        try { name = (vm as VariableManagerBase)?.DisplayName; } catch (Exception) { }
        return string.IsNullOrEmpty(name) ? fallback : name;
    }

    internal void AxisPropertyChanged(YAxis a, string prop)
    {
        int i = yAxes.L.IndexOf(a);
        if (i >= 0) Notify("YAxes[" + i + "]." + prop);
    }

    internal void SignalPropertyChanged(Signal s, string prop)
    {
        int a = s.Axis == null ? -1 : yAxes.L.IndexOf(s.Axis);
        int i = a < 0 ? -1 : s.Axis.Signals.L.IndexOf(s);
        if (i >= 0) Notify("YAxes[" + a + "].Signals[" + i + "]." + prop);
    }

    internal void BinaryPropertyChanged(BinarySignal s, string prop)
    {
        int i = binarySignals.L.IndexOf(s);
        if (i >= 0) Notify("BinarySignals[" + i + "]." + prop);
    }

    internal void InsertAxis(YAxis a, int pos)
    {
        if (pos < 0 || pos > yAxes.L.Count) pos = yAxes.L.Count;
        if (a.Key >= NextAxisKey) NextAxisKey = a.Key + 1;
        // The axis goes in empty, so the plug-in learns its signals one Count notice at a time.
        var sigs = a.Signals.L.ToArray();
        a.Signals.L.Clear();
        yAxes.L.Insert(pos, a);
        Notify("YAxes.Count");
        foreach (var s in sigs) InsertSignal(a, s, a.Signals.L.Count);
    }

    internal void RemoveAxisAt(int index)
    {
        var a = yAxes.L[index];
        foreach (var s in a.Signals.L) SignalRemoving?.Invoke(a.Key, s.Key);
        yAxes.L.RemoveAt(index);
        Notify("YAxes.Count");
        foreach (var s in a.Signals.L) SignalRemoved?.Invoke(a.Key, s.Key);
    }

    internal int MoveAxis(YAxis a, int step)
    {
        int i = yAxes.L.IndexOf(a), j = i + step;
        if (i < 0 || j < 0 || j >= yAxes.L.Count) return -1;
        yAxes.L.RemoveAt(i);
        yAxes.L.Insert(j, a);
        Notify("YAxes.Count");
        return j;
    }

    internal void InsertSignal(YAxis a, Signal s, int pos)
    {
        var l = a.Signals.L;
        if (pos < 0 || pos > l.Count) pos = l.Count;
        if (s.Key >= a.NextSignalKey) a.NextSignalKey = s.Key + 1;
        s.Axis = a;
        l.Insert(pos, s);
        int ai = yAxes.L.IndexOf(a);
        if (ai >= 0) Notify("YAxes[" + ai + "].Signals.Count");
    }

    internal void RemoveSignalAt(YAxis a, int index)
    {
        var s = a.Signals.L[index];
        SignalRemoving?.Invoke(a.Key, s.Key);
        a.Signals.L.RemoveAt(index);
        int ai = yAxes.L.IndexOf(a);
        if (ai >= 0) Notify("YAxes[" + ai + "].Signals.Count");
        SignalRemoved?.Invoke(a.Key, s.Key);
    }

    internal void InsertBinary(BinarySignal s, int pos)
    {
        var l = binarySignals.L;
        if (pos < 0 || pos > l.Count) pos = l.Count;
        if (s.Key >= binarySignals.NextKey) binarySignals.NextKey = s.Key + 1;
        l.Insert(pos, s);
        Notify("BinarySignals.Count");
    }

    internal void RemoveBinaryAt(int index)
    {
        var s = binarySignals.L[index];
        SignalRemoving?.Invoke(BinaryAxisKey, s.Key);
        binarySignals.L.RemoveAt(index);
        Notify("BinarySignals.Count");
        SignalRemoved?.Invoke(BinaryAxisKey, s.Key);
    }

    internal YAxis FindAxis(int key) => yAxes.L.Find(a => a.Key == key);

    // ---- layout of the outline (client coordinates) ----
    private const int HeaderH = 18, RowH = 14, XAxisH = 20, Edge = 4, TriggerW = 60, NewAxisW = 60;

    internal struct Hit
    {
        public PlotterDropRegions Region;
        public int Axis, Signal;
        public Rectangle Rect;
        public Hit(PlotterDropRegions region, int axis, int signal, Rectangle rect) { Region = region; Axis = axis; Signal = signal; Rect = rect; }
    }

    private static int AxisWidth(YAxis a) => Math.Max(30, Math.Min(200, a.Width));
    private int BinaryTop => Height - RowH * (binarySignals.L.Count + 1);
    private int XAxisTop => BinaryTop - XAxisH;
    private Rectangle BinaryRect => new Rectangle(0, BinaryTop, Width, Height - BinaryTop);
    private Rectangle XAxisRect => new Rectangle(0, XAxisTop, Width, XAxisH);
    private Rectangle StartTriggerRect => new Rectangle(Width - 2 * TriggerW, 0, TriggerW, HeaderH);
    private Rectangle StopTriggerRect => new Rectangle(Width - TriggerW, 0, TriggerW, HeaderH);
    private int AxesRight { get { int x = 0; foreach (var a in yAxes.L) x += AxisWidth(a); return x; } }
    private Rectangle NewAxisRect => new Rectangle(AxesRight, HeaderH, NewAxisW, Math.Max(0, XAxisTop - HeaderH));
    private Rectangle AxesHeaderRect => new Rectangle(0, 0, AxesRight + NewAxisW, HeaderH);
    private Rectangle PlotRect => new Rectangle(AxesRight, HeaderH, Math.Max(0, Width - AxesRight), Math.Max(0, XAxisTop - HeaderH));

    private Rectangle AxisRect(YAxis a)
    {
        int x = 0;
        foreach (var b in yAxes.L) { if (b == a) break; x += AxisWidth(b); }
        return new Rectangle(x, HeaderH, AxisWidth(a), Math.Max(0, XAxisTop - HeaderH));
    }

    internal Hit HitTest(Point p)
    {
        if (StartTriggerRect.Contains(p)) return new Hit(PlotterDropRegions.TriggerStart, -1, -1, StartTriggerRect);
        if (StopTriggerRect.Contains(p)) return new Hit(PlotterDropRegions.TriggerStop, -1, -1, StopTriggerRect);
        if (BinaryRect.Contains(p))
        {
            int k = (p.Y - BinaryTop) / RowH;
            if (k >= binarySignals.L.Count) return new Hit(PlotterDropRegions.BinaryArea, BinaryAxisKey, -1, BinaryRect);
            var row = new Rectangle(0, BinaryTop + k * RowH, Width, RowH);
            int key = binarySignals.L[k].Key, dy = p.Y - row.Y;
            var region = dy < 3 ? PlotterDropRegions.BinarySignalInsertBefore : dy >= RowH - 3 ? PlotterDropRegions.BinarySignalInsertAfter : PlotterDropRegions.BinarySignal;
            return new Hit(region, BinaryAxisKey, key, row);
        }
        if (!XAxisRect.Contains(p))
        {
            foreach (var a in yAxes.L)
            {
                var r = AxisRect(a);
                if (!r.Contains(p)) continue;
                if (p.X < r.X + Edge) return new Hit(PlotterDropRegions.AxisInsertBeforeRegion, a.Key, -1, new Rectangle(r.X, r.Y, Edge, r.Height));
                if (p.X >= r.Right - Edge) return new Hit(PlotterDropRegions.AxisInsertAfterRegion, a.Key, -1, new Rectangle(r.Right - Edge, r.Y, Edge, r.Height));
                int row = (p.Y - r.Y) / RowH;
                if (row == 0) return new Hit(PlotterDropRegions.AxisMainRegion, a.Key, -1, new Rectangle(r.X, r.Y, r.Width, RowH));
                if (row <= a.Signals.L.Count)
                    return new Hit(PlotterDropRegions.AnalogSignal, a.Key, a.Signals.L[row - 1].Key, new Rectangle(r.X, r.Y + row * RowH, r.Width, RowH));
                return new Hit(PlotterDropRegions.YAxis, a.Key, -1, r);
            }
        }
        if (ClientRectangle.Contains(p)) return new Hit(PlotterDropRegions.GeneralArea, -1, -1, PlotRect);
        return new Hit(PlotterDropRegions.PlotterDropRegions_None, -1, -1, Rectangle.Empty);
    }

    // ---- drawing: the plain outline ----
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        DrawOutline(e.Graphics, ClientRectangle);
    }

    internal static Color ToColor(uint c) => Color.FromArgb((int)(c & 0xFF), (int)((c >> 8) & 0xFF), (int)((c >> 16) & 0xFF));

    private void DrawOutline(Graphics g, Rectangle bounds)
    {
        if (!background.Transparent)
            using (var bg = new SolidBrush(ToColor(background.Color))) g.FillRectangle(bg, bounds);
        var font = Font;
        using var frame = new Pen(Color.Gray);
        foreach (var a in yAxes.L)
        {
            var r = AxisRect(a);
            using (var axisPen = new Pen(ToColor(a.Color), a.Selected ? 2 : 1)) g.DrawLine(axisPen, r.Right - 1, r.Top, r.Right - 1, r.Bottom);
            using (var axisBrush = new SolidBrush(ToColor(a.Color)))
                g.DrawString(a.Label.Length > 0 ? a.Label : "Y axis", font, axisBrush, new RectangleF(r.X, r.Y, r.Width, RowH));
            for (int i = 0; i < a.Signals.L.Count; i++)
            {
                var s = a.Signals.L[i];
                var row = new RectangleF(r.X, r.Y + (i + 1) * RowH, r.Width, RowH);
                if (s.Selected) g.DrawRectangle(frame, row.X, row.Y, row.Width - 2, row.Height - 1);
                using var sb = new SolidBrush(ToColor(s.Color));
                g.DrawString(s.Name, font, sb, row);
            }
        }
        var xr = XAxisRect;
        using (var xPen = new Pen(ToColor(xAxis.Color))) g.DrawLine(xPen, AxesRight, xr.Top, xr.Right, xr.Top);
        using (var xBrush = new SolidBrush(ToColor(xAxis.Color)))
            g.DrawString(XYModeEnabled ? XYSignalInternal.Name : (xAxis.Label.Length > 0 ? xAxis.Label : "Time"), font, xBrush, new RectangleF(AxesRight, xr.Top + 2, Math.Max(1, xr.Width - AxesRight), RowH));
        var br = BinaryRect;
        g.DrawRectangle(frame, br.X, br.Y, br.Width - 1, br.Height - 1);
        for (int k = 0; k < binarySignals.L.Count; k++)
        {
            var s = binarySignals.L[k];
            var row = new RectangleF(2, br.Y + k * RowH, br.Width - 4, RowH);
            if (s.Selected) g.DrawRectangle(frame, row.X, row.Y, row.Width - 1, row.Height - 1);
            using var sb = new SolidBrush(ToColor(s.Color));
            g.DrawString(s.Name, font, sb, row);
        }
        DrawTrigger(g, frame, StartTriggerRect, "Start", triggerSettings.StartTrigger?.Name);
        DrawTrigger(g, frame, StopTriggerRect, "Stop", triggerSettings.StopTrigger?.Name);
    }

    private void DrawTrigger(Graphics g, Pen frame, Rectangle r, string what, string name)
    {
        g.DrawRectangle(frame, r.X, r.Y, r.Width - 1, r.Height - 1);
        g.DrawString(string.IsNullOrEmpty(name) ? what : name, Font, Brushes.Black, new RectangleF(r.X + 1, r.Y + 2, r.Width - 2, r.Height - 2));
    }

    // ---- input: selection by click, COM-style events ----
    private static short ShiftState() => (short)(((ModifierKeys & Keys.Shift) != 0 ? 1 : 0) | ((ModifierKeys & Keys.Control) != 0 ? 2 : 0) | ((ModifierKeys & Keys.Alt) != 0 ? 4 : 0));
    private static short ButtonCode(MouseButtons b) => (short)(((b & MouseButtons.Left) != 0 ? 1 : 0) | ((b & MouseButtons.Right) != 0 ? 2 : 0) | ((b & MouseButtons.Middle) != 0 ? 4 : 0));

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (e.Button == MouseButtons.Left) SelectAt(e.Location, (ModifierKeys & Keys.Control) != 0);
        MouseDown?.Invoke(ButtonCode(e.Button), ShiftState(), e.X, e.Y);
    }

    // Clicking a signal name selects that signal (Ctrl adds to the selection); elsewhere clears it.
    internal void SelectAt(Point p, bool add)
    {
        var hit = HitTest(p);
        object target = null;
        if (hit.Region == PlotterDropRegions.AnalogSignal) target = FindAxis(hit.Axis)?.Signals.L.Find(s => s.Key == hit.Signal);
        else if (hit.Region == PlotterDropRegions.BinarySignal) target = binarySignals.L.Find(s => s.Key == hit.Signal);
        foreach (var a in yAxes.L)
            foreach (var s in a.Signals.L)
                if (s == target) s.Selected = !add || !s.Selected; else if (!add) s.Selected = false;
        foreach (var s in binarySignals.L)
            if (s == target) s.Selected = !add || !s.Selected; else if (!add) s.Selected = false;
    }

    protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); MouseUp?.Invoke(ButtonCode(e.Button), ShiftState(), e.X, e.Y); }
    protected override void OnClick(EventArgs e) { base.OnClick(e); Click?.Invoke(); }
    protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); DblClick?.Invoke(); }
    protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); short k = (short)e.KeyCode; KeyDown?.Invoke(ref k, ShiftState()); }
    protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); short k = (short)e.KeyCode; KeyUp?.Invoke(ref k, ShiftState()); }
    protected override void OnKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); short k = (short)e.KeyChar; KeyPress?.Invoke(ref k); e.KeyChar = (char)k; }
    protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); SetFocus?.Invoke(); }
    protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); KillFocus?.Invoke(); }
}
