/*
 * Checks that measurement lifecycle calls made through IDSPlotterMeasurementEvents toggle the
 * control's Measuring flag. It also checks that switching connected variables to another data
 * source keeps the control's Switching flag set while each manager raises VariableChanged, and
 * clears it afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.PlotterLib4;
using Xunit;

namespace PlotterAdapter.Tests;

public class MeasurementTests
{
    [Fact]
    public void MeasurementStartAndStopReachTheControl()
    {
        var plotter = TestHost.Create(out var control);
        IDSPlotterMeasurementEvents measurement = plotter;

        // Measuring turns true after MeasurementStarted and false again only after
        // MeasurementFinished.
        measurement.InitForNewMeasurement();
        measurement.MeasurementStarted();
        Assert.True(control.Measuring);
        measurement.BeforeMeasurementFinished();
        measurement.MeasurementFinished();
        Assert.False(control.Measuring);
    }

    [Fact]
    public void SwitchingToRecordedDataReconnectsTheVariablesWhileTheControlKnowsIt()
    {
        var plotter = TestHost.Create(out var control);
        plotter.ConnectionObjectInternal.ConnectWithVariables(TestHost.Variables("Online/Speed", "Online/Torque"));
        // Only Rec1/Speed exists, so switching to Rec1 moves Speed and leaves Torque on Online.
        TestHost.Variables("Rec1/Speed");
        var managers = plotter.GetAllVariableManagers();
        var switchingSeen = new List<bool>();
        // Each handler records the control's Switching flag at the moment a manager's variable
        // changes.
        foreach (var manager in managers)
            manager.VariableChanged += (s, e) => switchingSeen.Add(control.Switching);

        plotter.ConnectionObjectInternal.SwitchAllVariables("Rec1");
        Assert.Equal(new[] { "Rec1/Speed", "Online/Torque" }, managers.Select(m => m.GetVariableInfo().Path));

        plotter.ConnectionObjectInternal.SwitchVariables("Rec1", "Online");
        Assert.Equal(new[] { "Online/Speed", "Online/Torque" }, managers.Select(m => m.GetVariableInfo().Path));

        // Exactly two records are expected, for Speed going to Rec1 and back; Torque never
        // changes, so it adds none.
        Assert.Equal(new[] { true, true }, switchingSeen);
        Assert.False(control.Switching);
    }
}
