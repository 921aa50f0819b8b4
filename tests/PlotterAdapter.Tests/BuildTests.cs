using Xunit;

namespace PlotterAdapter.Tests;

public class BuildTests
{
    [Fact]
    public void PlugInAssemblyLoads()
    {
        Assert.Equal("PlotterAdapter", typeof(torneTec.Visualization.Instruments.Adapter.IVariableManagerPlotter).Assembly.GetName().Name);
    }
}
