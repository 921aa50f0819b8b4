// Plotter control replacement: stands in for the absent COM plotter control (torneTec.PlotterLib4).
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using torneTec.Common.MeasurementConfiguration;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Instruments;
using torneTec.Visualization.Instruments.COMInterfaces;

namespace torneTec.PlotterLib4;

// Persistence, drag and drop, and variable connection of the plotter control.
public partial class Plotter2Class
{
    private const int StateMagic = 0x344C5450, StateVersion = 1;
    public PlotterTypeConstants PlotterType { get; private set; }
    private Hit lastHit;

    private Point ToClient(int x, int y) => IsHandleCreated ? PointToClient(new Point(x, y)) : new Point(x, y);

    // ---- IDeserializePlotter / IPersistStreamInit ----
    public void SetPlotterType(PlotterTypeConstants plotterType) { PlotterType = plotterType; }

    /// <summary>
    /// clearDirty is ignored in this stub, whereas under the IPersistStreamInit contract a true
    /// value tells the object to clear its dirty flag after the save.
    /// </summary>
    void IPersistStreamInit.Save(IStream stream, bool clearDirty)
    {
        var w = ComStream.Writer(stream);
        w.Write(StateMagic);
        w.Write(StateVersion);
        B.Write(w);
        w.Write(NextAxisKey);
        yAxes.B.Write(w);
        w.Write(yAxes.L.Count);
        foreach (var a in yAxes.L) a.Write(w);
        binarySignals.B.Write(w);
        w.Write(binarySignals.NextKey);
        w.Write(binarySignals.L.Count);
        foreach (var s in binarySignals.L) s.Write(w);
        xAxis.B.Write(w);
        w.Write(XYSignalInternal != null);
        XYSignalInternal?.Write(w);
        foreach (var b in OtherBags()) b.Write(w);
        w.Flush();
    }

    // Reads what Save wrote; a stream of another format leaves the control as it is.
    void IPersistStreamInit.Load(IStream stream)
    {
        var r = ComStream.Reader(stream);
        if (r.ReadInt32() != StateMagic || r.ReadInt32() != StateVersion) return;
        B.Read(r);
        NextAxisKey = r.ReadInt32();
        yAxes.B.Read(r);
        yAxes.font = yAxes.B.FontOf(yAxes.font);
        yAxes.L.Clear();
        for (int n = r.ReadInt32(), i = 0; i < n; i++) yAxes.L.Add(YAxis.Read(this, r, null));
        binarySignals.B.Read(r);
        binarySignals.NextKey = r.ReadInt32();
        binarySignals.L.Clear();
        for (int n = r.ReadInt32(), i = 0; i < n; i++)
        {
            int key = r.ReadInt32();
            binarySignals.L.Add(ReadBinary(r, key));
        }
        xAxis.B.Read(r);
        xAxis.font = xAxis.B.FontOf(xAxis.font);
        bool wasXY = XYSignalInternal != null;
        XYSignalInternal = null;
        if (r.ReadBoolean())
        {
            r.ReadInt32();
            XYSignalInternal = KeptXYSignal;
            XYSignalInternal.B.Read(r);
            SkipBag(r);
            SkipBag(r);
        }
        foreach (var b in OtherBags()) b.Read(r);
        Notify("YAxes.Update");
        Notify("BinarySignals.Update");
        if (wasXY || XYSignalInternal != null) Notify("XYModeEnabled");
    }

    private Bag[] OtherBags() => new[] { cursor.B, settings.B, header.B, zoom.B, grid.B, background.B, background.Picture.B, innerBorder.B, triggerSettings.B, extentManager.B };

    private static void SkipBag(BinaryReader r) => new Bag().Read(r);

    // ---- signal records (what GetSignal writes; the reader decides the key) ----
    private Signal ReadSignal(BinaryReader r, int axisKey, int key)
    {
        r.ReadInt32();
        var s = new Signal(this, axisKey, key);
        s.ReadBags(r);
        s.B.Set("Selected", false);
        return s;
    }

    private BinarySignal ReadBinary(BinaryReader r, int key)
    {
        var s = new BinarySignal(this, key);
        s.B.Read(r);
        SkipBag(r);
        SkipBag(r);
        return s;
    }

    private static void WriteEmptySignal(BinaryWriter w, int key) { w.Write(key); w.Write(0); w.Write(0); w.Write(0); }

    // ---- IDragDropPlotter ----
    public void GetDropRegion(int x, int y, IPlotterDragDropInfo info)
    {
        lastHit = HitTest(ToClient(x, y));
        info.DropRegion = lastHit.Region;
        info.AxisID = lastHit.Axis;
        info.SignalID = lastHit.Signal;
        info.PlotterID = plotterId;
    }

    // The rectangle is in the coordinates of the control's parent (the instrument's Position).
    public void GetHighlightRectange(ref int left, ref int top, ref int width, ref int height, PlotterDropRegions region, int axisID)
    {
        Rectangle r = RegionRect(region, axisID);
        if (!r.IsEmpty) r.Offset(Location);
        left = r.X; top = r.Y; width = r.Width; height = r.Height;
    }

    private Rectangle RegionRect(PlotterDropRegions region, int axisID)
    {
        if (region == PlotterDropRegions.PlotterDropRegions_None || (region == lastHit.Region && axisID == lastHit.Axis)) return lastHit.Rect;
        switch (region)
        {
            case PlotterDropRegions.PLOTTER_AXES_HEADER: return AxesHeaderRect;
            case PlotterDropRegions.PLOTTER_AXIS: return NewAxisRect;
            case PlotterDropRegions.TriggerStart: return StartTriggerRect;
            case PlotterDropRegions.TriggerStop: return StopTriggerRect;
            case PlotterDropRegions.GeneralArea: return PlotRect;
            case PlotterDropRegions.BinaryArea:
            case PlotterDropRegions.BinarySignal:
            case PlotterDropRegions.BinarySignalInsertBefore:
            case PlotterDropRegions.BinarySignalInsertAfter: return BinaryRect;
            case PlotterDropRegions.AnalogSignal:
            case PlotterDropRegions.YAxis:
            case PlotterDropRegions.AxisMainRegion:
            case PlotterDropRegions.AxisInsertBeforeRegion:
            case PlotterDropRegions.AxisInsertAfterRegion:
            case PlotterDropRegions.YAxisLabelArea:
            case PlotterDropRegions.YAxisTicksArea:
                var a = FindAxis(axisID);
                return a == null ? Rectangle.Empty : AxisRect(a);
            default: return Rectangle.Empty;
        }
    }

    public int GetNextAxisKey() => NextAxisKey;

    public int GetNextSignalKey(int axisID)
    {
        if (axisID == BinaryAxisKey) return binarySignals.NextKey;
        return FindAxis(axisID)?.NextSignalKey ?? 0;
    }

    public int GetSignalCountForAxis(int axisID)
    {
        if (axisID == BinaryAxisKey) return binarySignals.L.Count;
        if (axisID == XYAxisKey) return XYSignalInternal != null ? 1 : 0;
        return FindAxis(axisID)?.Signals.L.Count ?? 0;
    }

    public void GetSignal(int axisID, int signalID, IStream stream)
    {
        var w = ComStream.Writer(stream);
        if (axisID == BinaryAxisKey)
        {
            var b = binarySignals.L.Find(s => s.Key == signalID);
            if (b != null) b.Write(w); else WriteEmptySignal(w, signalID);
        }
        else if (axisID == XYAxisKey)
        {
            if (XYSignalInternal != null) XYSignalInternal.Write(w); else WriteEmptySignal(w, signalID);
        }
        else
        {
            var s = FindAxis(axisID)?.Signals.L.Find(x => x.Key == signalID);
            if (s != null) s.Write(w); else WriteEmptySignal(w, signalID);
        }
        w.Flush();
    }

    public void GetAxis(int axisID, IStream stream)
    {
        var w = ComStream.Writer(stream);
        var a = FindAxis(axisID);
        if (a != null) a.Write(w);
        else { w.Write(axisID); w.Write(0); w.Write(0); w.Write(0); }
        w.Flush();
    }

    // The new axis gets newAxisID; its signals keep the keys they had in the stream.
    public void AddAxis(int newAxisID, int targetAxisID, PlotterDropRegions region, IStream stream)
    {
        var a = YAxis.Read(this, ComStream.Reader(stream), newAxisID);
        a.B.Set("Selected", false);
        foreach (var s in a.Signals.L) s.B.Set("Selected", false);
        int t = yAxes.L.FindIndex(x => x.Key == targetAxisID);
        InsertAxis(a, t < 0 ? yAxes.L.Count : region == PlotterDropRegions.AxisInsertBeforeRegion ? t : t + 1);
    }

    public void DeleteAxis(int axisID)
    {
        int i = yAxes.L.FindIndex(a => a.Key == axisID);
        if (i >= 0) RemoveAxisAt(i);
    }

    public void DeleteSignal(int axisID, int signalID)
    {
        if (axisID == BinaryAxisKey)
        {
            int i = binarySignals.L.FindIndex(s => s.Key == signalID);
            if (i >= 0) RemoveBinaryAt(i);
        }
        else if (axisID == XYAxisKey) XYModeEnabled = false;
        else
        {
            var a = FindAxis(axisID);
            int i = a?.Signals.L.FindIndex(s => s.Key == signalID) ?? -1;
            if (i >= 0) RemoveSignalAt(a, i);
        }
    }

    // Appends count signals read from the stream, with consecutive keys from GetNextSignalKey(axisID).
    public void AddSignalsToExistingAxis(int axisID, int count, IStream stream)
    {
        var r = ComStream.Reader(stream);
        for (int i = 0; i < count; i++) AddSignalFromRecord(r, axisID, GetNextSignalKey(axisID), -1, false);
    }

    // Each signal read from the stream goes on a new axis (keys from GetNextAxisKey(), signal key 0).
    public void AddSignalsToNewAxes(int count, IStream stream)
    {
        var r = ComStream.Reader(stream);
        for (int i = 0; i < count; i++)
        {
            var a = new YAxis(this, NextAxisKey);
            a.Signals.L.Add(ReadSignal(r, a.Key, 0));
            InsertAxis(a, yAxes.L.Count);
        }
    }

    public void ReplaceSignal(int axisID, int signalID, IStream stream)
    {
        var r = ComStream.Reader(stream);
        int pos = axisID == BinaryAxisKey ? binarySignals.L.FindIndex(s => s.Key == signalID)
            : FindAxis(axisID)?.Signals.L.FindIndex(s => s.Key == signalID) ?? -1;
        DeleteSignal(axisID, signalID);
        AddSignalFromRecord(r, axisID, signalID, pos, true);
    }

    public void AddSignalAtPosition(int axisID, int signalID, int signalIDInsertPos, bool insertBefore, IStream stream)
    {
        var r = ComStream.Reader(stream);
        int pos = axisID == BinaryAxisKey ? binarySignals.L.FindIndex(s => s.Key == signalIDInsertPos)
            : FindAxis(axisID)?.Signals.L.FindIndex(s => s.Key == signalIDInsertPos) ?? -1;
        if (pos >= 0 && !insertBefore) pos++;
        AddSignalFromRecord(r, axisID, signalID, pos, true);
    }

    // Reads one signal record and puts it at pos (-1 = end) of the axis, the binary signals or the XY x-signal.
    private void AddSignalFromRecord(BinaryReader r, int axisID, int key, int pos, bool atPos)
    {
        if (!atPos) pos = -1;
        if (axisID == BinaryAxisKey)
        {
            r.ReadInt32();
            var b = ReadBinary(r, key);
            b.B.Set("Selected", false);
            InsertBinary(b, pos);
            return;
        }
        var a = FindAxis(axisID);
        if (a == null)
        {
            r.ReadInt32(); SkipBag(r); SkipBag(r); SkipBag(r);
            if (axisID == XYAxisKey) XYModeEnabled = true;
            return;
        }
        InsertSignal(a, ReadSignal(r, axisID, key), pos);
    }

    public void SetStartTrigger(ITrigger trigger) { triggerSettings.StartTrigger = trigger; }
    public void SetStopTrigger(ITrigger trigger) { triggerSettings.StopTrigger = trigger; }

    // ---- IDSComInstrumentConnection ----
    public bool AcceptVariableInfoItems(int keyState, int xCoord, int yCoord, IVaVariableInfos variables)
    {
        if (variables == null || variables.Count == 0) return false;
        lastHit = HitTest(ToClient(xCoord, yCoord));
        return lastHit.Region != PlotterDropRegions.PlotterDropRegions_None
            && lastHit.Region != PlotterDropRegions.TriggerStart && lastHit.Region != PlotterDropRegions.TriggerStop;
    }

    // Over a signal one variable replaces its connection; over an axis or the binary area new signals are
    // added there; anywhere else the default connection is made.
    public void ConnectWithVariables(int keyState, int xCoord, int yCoord, IVaVariableInfos variables)
    {
        if (variables == null || variables.Count == 0) return;
        var hit = HitTest(ToClient(xCoord, yCoord));
        switch (hit.Region)
        {
            case PlotterDropRegions.AnalogSignal when variables.Count == 1:
                Connect(FindAxis(hit.Axis)?.Signals.L.Find(s => s.Key == hit.Signal)?.VariableManager, variables.Item(0));
                break;
            case PlotterDropRegions.BinarySignal when variables.Count == 1:
                Connect(binarySignals.L.Find(s => s.Key == hit.Signal)?.VariableManager, variables.Item(0));
                break;
            case PlotterDropRegions.AnalogSignal:
            case PlotterDropRegions.YAxis:
            case PlotterDropRegions.AxisMainRegion:
            case PlotterDropRegions.AxisInsertBeforeRegion:
            case PlotterDropRegions.AxisInsertAfterRegion:
                var a = FindAxis(hit.Axis);
                for (int i = 0; i < variables.Count; i++) Connect(a.Signals.Add().VariableManager, variables.Item(i));
                break;
            case PlotterDropRegions.BinaryArea:
            case PlotterDropRegions.BinarySignal:
            case PlotterDropRegions.BinarySignalInsertBefore:
            case PlotterDropRegions.BinarySignalInsertAfter:
                for (int i = 0; i < variables.Count; i++) Connect(binarySignals.Add().VariableManager, variables.Item(i));
                break;
            default:
                ConnectWithDefaultVariables(variables);
                break;
        }
    }

    // Bit variables become binary signals; all others go as signals onto one new y axis.
    public void ConnectWithDefaultVariables(IVaVariableInfos variables)
    {
        if (variables == null) return;
        YAxis axis = null;
        for (int i = 0; i < variables.Count; i++) ConnectDefault(variables.Item(i), ref axis);
    }

    private void ConnectDefault(IVaVariableInfo info, ref YAxis axis)
    {
        if (info != null && info.IsBitVariable) { Connect(binarySignals.Add().VariableManager, info); return; }
        axis ??= yAxes.Add();
        Connect(axis.Signals.Add().VariableManager, info);
    }

    // InstrumentProperty names the target: "YAxes[n].Signals[m]", "YAxes[n]" (new signal), "BinarySignals[n]",
    // "BinarySignals" (new binary signal), "XAxis"/"XYSignal" (XY x-signal); anything else connects by default.
    public void ConnectReadVariable(IVaVariableInfo variableInfo, string InstrumentProperty)
    {
        string p = InstrumentProperty ?? "";
        string[] parts = p.Split('.');
        int Index(string seg) { int s = seg.IndexOf('['), e = seg.IndexOf(']'); return s >= 0 && e > s && int.TryParse(seg.Substring(s + 1, e - s - 1), out int v) ? v : -1; }
        if (parts[0].StartsWith("YAxes") && Index(parts[0]) is int ai && ai >= 0 && ai < yAxes.L.Count)
        {
            var a = yAxes.L[ai];
            int si = parts.Length > 1 && parts[1].StartsWith("Signals") ? Index(parts[1]) : -1;
            Connect(si >= 0 && si < a.Signals.L.Count ? a.Signals.L[si].VariableManager : a.Signals.Add().VariableManager, variableInfo);
        }
        else if (parts[0].StartsWith("BinarySignals"))
        {
            int bi = Index(parts[0]);
            Connect(bi >= 0 && bi < binarySignals.L.Count ? binarySignals.L[bi].VariableManager : binarySignals.Add().VariableManager, variableInfo);
        }
        else if (p.Contains("XYSignal") || parts[0] == "XAxis")
        {
            XYModeEnabled = true;
            Connect(XYSignalInternal.VariableManager, variableInfo);
        }
        else
        {
            YAxis axis = null;
            ConnectDefault(variableInfo, ref axis);
        }
    }

    public void BeforeSwitchVariables() { Switching = true; }
    public void AfterSwitchVariables() { Switching = false; Redraw(); }

    public void GetSelectedVariableManagers(VariableManagerCollection collection)
    {
        foreach (var a in yAxes.L)
            foreach (var s in a.Signals.L)
                if (s.Selected || a.Selected) Add(collection, s.VariableManager);
        foreach (var s in binarySignals.L)
            if (s.Selected) Add(collection, s.VariableManager);
        if (XYSignalInternal != null && XYSignalInternal.Selected) Add(collection, XYSignalInternal.VariableManager);
    }

    public void GetVariableManagersForAxis(int axisID, VariableManagerCollection collection)
    {
        if (axisID == BinaryAxisKey) foreach (var s in binarySignals.L) Add(collection, s.VariableManager);
        else if (axisID == XYAxisKey) { if (XYSignalInternal != null) Add(collection, XYSignalInternal.VariableManager); }
        else { var a = FindAxis(axisID); if (a != null) foreach (var s in a.Signals.L) Add(collection, s.VariableManager); }
    }

    public void GetAllVariableManagers(VariableManagerCollection collection)
    {
        foreach (var a in yAxes.L)
            foreach (var s in a.Signals.L) Add(collection, s.VariableManager);
        foreach (var s in binarySignals.L) Add(collection, s.VariableManager);
        if (XYSignalInternal != null) Add(collection, XYSignalInternal.VariableManager);
    }

    // HRGN of the region under the point (parent coordinates, like GetHighlightRectange); 0 = none.
    public IntPtr GetSensitiveRegion(int keyState, int xCoord, int yCoord, IVaVariableInfos variables)
    {
        lastHit = HitTest(ToClient(xCoord, yCoord));
        if (lastHit.Region == PlotterDropRegions.PlotterDropRegions_None || lastHit.Rect.IsEmpty) return IntPtr.Zero;
        var rect = lastHit.Rect;
        rect.Offset(Location);
        using var bmp = new Bitmap(1, 1);
        using var g = Graphics.FromImage(bmp);
        using var region = new Region(rect);
        return region.GetHrgn(g);
    }

    private static void Add(VariableManagerCollection collection, IVariableManager vm)
    {
        if (vm is VariableManagerBase b) collection.Add(b);
    }

    // Connects through the container's connection object, as the plug-in's own paste commands do.
    private static void Connect(IVariableManager vm, IVaVariableInfo info)
    {
        if (info != null && vm is VariableManagerBase b) b.ConnectionObject?.ConnectAsMainVariable(info, b);
    }
}
