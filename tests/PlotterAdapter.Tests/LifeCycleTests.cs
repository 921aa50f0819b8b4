using Xunit;

namespace PlotterAdapter.Tests;

public class LifeCycleTests
{
    [Fact]
    public void CreatingThePlotterMirrorsTheControlInWrappersAndNavigator()
    {
        var plotter = TestHost.Create(out var control);
        TestHost.Fill(control, axes: 2, signalsPerAxis: 2, binarySignals: 1);

        Assert.Equal(2, plotter.YAxes.Count);
        Assert.Equal(2, plotter.YAxes.Item(1).Signals.Count);
        Assert.Equal(1, plotter.BinarySignals.Count);
        Assert.Equal(2 + 2, plotter.NavigatorInfo.Children.Count);
    }
}
