/*
 * Drives a plotter instrument from TestHost.Create through its script interfaces
 * (IViPlotterInstrument and the axes, signals, binary signals, x-axis and cursor reached from it),
 * then checks each effect on the control returned in the out parameter. Every test builds its own
 * plotter and control. The first test makes its script calls on a worker thread through OnWorker
 * while the test thread pumps messages. That test, and the ones that remove axes and signals, also
 * check that a deleted or removed script object throws COMException on later use. The last test
 * checks the DSIPlotter2 view of the same plotter.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using torneTec.Common;
using torneTec.Common.Automation.Enums;
using torneTec.Common.VariableAccessLib;
using torneTec.PlotterLib4;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Layouter;
using Xunit;

namespace PlotterAdapter.Tests;

public class AutomationTests
{
    // Runs a script call on a worker thread while this (the owning) thread pumps messages.
    private static void OnWorker(Action call)
    {
        // The worker's exception is captured here and rethrown on the test thread, because an
        // exception left unhandled on the worker thread would not fail the test through xUnit.
        Exception error = null;
        var worker = new Thread(() => { try { call(); } catch (Exception e) { error = e; } });
        worker.Start();
        // Joining with a 10 ms timeout, rather than with a plain Join, lets this thread handle its
        // message queue between checks; a plain Join would block it for as long as the worker
        // runs.
        while (!worker.Join(10))
            Application.DoEvents();
        // The worker's exception is wrapped as the inner exception, so the failure report keeps
        // its original stack.
        if (error != null)
            throw new Exception("worker failed", error);
    }

    [Fact]
    public void InstrumentIsScriptedAlsoFromAnotherThreadAndIsInvalidAfterDelete()
    {
        var plotter = TestHost.Create(out var control);
        IViPlotterInstrument vi = plotter;
        int axes = -1;
        bool xy = true;
        OnWorker(() =>
        {
            vi.BufferDataEnabled = true;
            vi.Name = "Scripted";
            vi.IsMainItem = true;
            // axes stays -1 if Signals.Add returns null; otherwise it takes the y-axis count,
            // which must be 1 after a single Add.
            axes = vi.YAxes.Add().Signals.Add() != null ? vi.YAxes.Count : -1;
            // xy starts as true, so the Assert.False below proves the worker really read the value
            // (false on a new plotter).
            xy = vi.XYModeEnabled;
        });
        Assert.True(control.BufferDataEnabled);
        Assert.Equal("Scripted", plotter.Name);
        // Setting IsMainItem makes the plotter the MainItem of the LayoutPage that contains it.
        Assert.Same(plotter, ((LayoutPage)plotter.InstrumentContainer).MainItem);
        Assert.Equal(1, axes);
        Assert.Equal(1, control.YAxes.Item(0).Signals.Count);
        Assert.False(xy);

        // After Delete, every script access fails with a COMException whose message is "Object is
        // invalid.".
        vi.Delete();
        var error = Assert.Throws<COMException>(() => vi.BufferDataEnabled);
        Assert.Equal("Object is invalid.", error.Message);
    }

    [Fact]
    public void YAxesAreAddedMovedSetAndRemoved()
    {
        var plotter = TestHost.Create(out var control);
        IViYAxes axes = ((IViPlotterInstrument)plotter).YAxes;
        IViYAxis first = axes.Add();
        IViYAxis second = axes.Add();
        second.Label = "Volt";
        second.Max = 5;
        Assert.Equal(5, control.YAxes.Item(1).Max);   // a new plotter is not zoomed
        // While zoom is on, Max set through the script does not reach the control, which keeps 5;
        // the asserts after MoveLeft show that 7 was never stored.
        plotter.Zoom.Enabled = true;
        second.Max = 7;
        Assert.Equal(5, control.YAxes.Item(1).Max);
        // MoveLeft returns the axis's new index. The second axis moves from index 1 to 0 in the
        // control and in the script collection alike.
        Assert.Equal(0, second.MoveLeft());
        Assert.Equal("Volt", control.YAxes.Item(0).Label);
        Assert.Equal(5, control.YAxes.Item(0).Max);
        Assert.Equal("Volt", axes.Item(0).Label);

        // Remove returns true and takes the axis out of the control (count 2 to 1). The first
        // script object stays the same instance and is now at index 0.
        Assert.True(second.Remove());
        Assert.Equal(1, control.YAxes.Count);
        Assert.Same(first, axes.Item(0));
        Assert.Throws<COMException>(() => second.Label);
        // A bad index gives ArgumentOutOfRangeException, not the COMException that a removed
        // object gives.
        Assert.Throws<ArgumentOutOfRangeException>(() => axes.Item(99));
    }

    [Fact]
    public void SignalsAreAddedStyledConnectedAndRemoved()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Variables("Auto/Torque");
        IViSignals signals = ((IViPlotterInstrument)plotter).YAxes.Add().Signals;
        IViSignal signal = signals.Add();
        signal.LineWidth = 2;
        // The script takes the colour as an int; the control stores it as a uint (0x0000FFu).
        signal.Color = 0x0000FF;
        signal.MainVariable = "Auto/Torque";
        signal.Downsampling.TimeIntervalLength = 0.5;
        // A NaN interval length set after 0.5 is not passed on: the control still shows 0.5.
        signal.Downsampling.TimeIntervalLength = double.NaN;
        signal.XYMode.DisplayMode = XYDisplayModeConstants.xydmMax;

        var native = control.YAxes.Item(0).Signals.Item(0);
        Assert.Equal(2, native.LineWidth);
        Assert.Equal(0x0000FFu, native.Color);
        Assert.Equal(0.5, native.Downsampling.TimeIntervalLength);
        Assert.Equal(XYDisplayModeConstants.xydmMax, native.XYMode.DisplayMode);
        // Connecting MainVariable names the control's signal after the variable path.
        Assert.Equal("Auto/Torque", native.Name);

        Assert.True(signal.Remove());
        Assert.Equal(0, signals.Count);
        Assert.Throws<COMException>(() => signal.Name);
    }

    // The host's access to read-only variables: a display, which only reads, gets an accessor; a writer gets none.
    private sealed class ReadOnlyVariables : IVaVariableAccessManager
    {
        /// <summary>
        /// Every request is passed on to the shared VaVariableAccessManager.Instance, except
        /// requests for write accessors.
        /// </summary>
        private readonly VaVariableAccessManager all = VaVariableAccessManager.Instance;
        public IVaVariableInfo GetVariableInfo(string variablePath) => all.GetVariableInfo(variablePath);
        public IVaVariableInfo GetVariableInfo(object automationVariable) => all.GetVariableInfo(automationVariable);
        public object CreateInstance(Guid interfaceId) => all.CreateInstance(interfaceId);
        public IVaVariableAccessor GetVariableAccessor(IVaVariableInfo variableInfo, VaVariableAccessType accessType) =>
            accessType == VaVariableAccessType.Write ? null : all.GetVariableAccessor(variableInfo, accessType);
        public IVaVariableDataObject GetVariableDataObject(System.Runtime.InteropServices.ComTypes.IDataObject dataObject) =>
            all.GetVariableDataObject(dataObject);
    }

    [Fact]
    public void AScriptConnectsAReadOnlyVariableToASignal()
    {
        var plotter = TestHost.Create(out var control);
        ((ClientComponents)plotter.ClientComponentAccessProvider).Register<IVaVariableAccessManager>(new ReadOnlyVariables());
        TestHost.Variables("Auto/Speed");
        IViSignal signal = ((IViPlotterInstrument)plotter).YAxes.Add().Signals.Add();
        signal.MainVariable = "Auto/Speed";
        Assert.Equal("Auto/Speed", control.YAxes.Item(0).Signals.Item(0).Name);
    }

    [Fact]
    public void BinarySignalsAreAddedStyledConnectedAndRemoved()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Variables("Auto/ValveBit");
        IViBinarySignals binaries = ((IViPlotterInstrument)plotter).BinarySignals;
        IViBinarySignal binary = binaries.Add();
        binary.Color = 0xFF0000;
        binary.MainVariable = "Auto/ValveBit";
        // XAxisVisible belongs to the binary-signal collection, not to a single signal.
        binaries.XAxisVisible = false;

        Assert.Equal(0xFF0000u, control.BinarySignals.Item(0).Color);
        Assert.Equal("Auto/ValveBit", control.BinarySignals.Item(0).Name);
        Assert.False(control.BinarySignals.XAxisVisible);

        Assert.True(binary.Remove());
        Assert.Equal(0, control.BinarySignals.Count);
        // As with y-axis signals, a removed binary signal throws COMException on later use.
        Assert.Throws<COMException>(() => binary.Color);
    }

    [Fact]
    public void XAxisIsScriptedAndItsXSignalExistsOnlyInXYMode()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Variables("Auto/Position", "Auto/Angle");
        IViPlotterInstrument vi = plotter;
        IViXAxis xAxis = vi.XAxis;
        xAxis.Label = "t";
        // A null label is ignored: the control keeps "t".
        xAxis.Label = null;
        xAxis.Max = 20;
        Assert.Equal("t", control.XAxis.Label);
        Assert.Equal(20, control.XAxis.Max);
        // XYSignal is null until XY mode is on.
        Assert.Null(xAxis.XYSignal);

        // XY mode is switched on from the plotter side, and the script interface reports it.
        plotter.XYModeEnabled = true;
        Assert.True(vi.XYModeEnabled);
        xAxis.XYSignal.MainVariable = "Auto/Position";
        Assert.Equal("Auto/Position", control.XAxis.SignalName);
        // Removing the x-signal turns XY mode off on the control, and XYSignal becomes null again.
        xAxis.XYSignal.Remove();
        Assert.False(control.XYModeEnabled);
        Assert.Null(xAxis.XYSignal);

        // XY mode on again: the script reaches the x-signal the control shows.
        plotter.XYModeEnabled = true;
        xAxis.XYSignal.MainVariable = "Auto/Angle";
        Assert.Equal("Auto/Angle", control.XAxis.SignalName);
    }

    [Fact]
    public void CursorsAreShownMovedAndStepped()
    {
        var plotter = TestHost.Create(out var control);
        IViCursor cursor = ((IViPlotterInstrument)plotter).Cursor;
        cursor.Enabled = true;
        cursor.X1.ValueX = 1.5;
        cursor.X2.ValueX = 2.5;
        // Enabled maps to the control's CursorEnabled, and X1.ValueX maps to XValueT1.
        Assert.True(control.Cursor.CursorEnabled);
        Assert.Equal(1.5, control.Cursor.XValueT1);
        // No signals were added, and stepping returns each cursor's own position (X2 2.5, X1 1.5),
        // so each cursor stays where it was set.
        Assert.Equal(2.5, cursor.X2.SelectNextValue());
        Assert.Equal(1.5, cursor.X1.SelectPreviousValue());
    }

    [Fact]
    public void TheControlFacadePassesToTheControl()
    {
        var plotter = TestHost.Create(out var control);
        DSIPlotter2 facade = plotter;
        // Assert.Same: the facade returns the control's own objects, not wrappers.
        Assert.Same(control.YAxes, facade.YAxes);
        Assert.Same(control.Cursor, facade.Cursor);
        facade.XYModeEnabled = true;
        Assert.True(control.XYModeEnabled);
        facade.BufferDataEnabled = true;
        Assert.True(control.BufferDataEnabled);
    }
}
