/*
 * Wraps a plotter-library COM extent manager and forwards splitter position and orientation reads
 * and writes for a given splitter type straight to it. Dispose must be called last, since every
 * other method uses the same COM reference it releases.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.Visualization.Instruments.Adapter
{
  [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
  public class ExtentManager
    {
    private Plotter2InstrumentAdapter m_Owner;
    public ExtentManager(torneTec.PlotterLib4.ExtentManager RCW, Plotter2InstrumentAdapter owner)
    {
      this.m_Owner = owner;
      this.RCW = RCW;
    }
    private torneTec.PlotterLib4.ExtentManager RCW;
    public double GetSplitterPosition(torneTec.PlotterLib4.PlotterSplitterTypeConstants splitterType)
    {
      return RCW.GetSplitterPosition(splitterType);
    }
    public void SetSplitterPosition(torneTec.PlotterLib4.PlotterSplitterTypeConstants splitterType, double val)
    {
      RCW.SetSplitterPosition(splitterType, val);
    }

    public torneTec.PlotterLib4.PlotterSplitterOrientation GetSplitterOrientation(torneTec.PlotterLib4.PlotterSplitterTypeConstants splitterType)
    {
      return this.RCW.GetSplitterOrientation(splitterType);
    }
    public void SetSplitterOrientation(torneTec.PlotterLib4.PlotterSplitterTypeConstants splitterType, torneTec.PlotterLib4.PlotterSplitterOrientation splitterOrientation)
    {
      this.RCW.SetSplitterOrientation(splitterType, splitterOrientation);
    }

    public void Dispose()
    {
      // ReleaseComObject returns the remaining count, so the loop repeats until it reaches zero
      // (for example 3, then 2, 1, 0). A non-COM object yields 0 and skips the loop.
      int i = Marshal.IsComObject(RCW) ? Marshal.ReleaseComObject(RCW) : 0;
      while (i > 0)
        i = Marshal.ReleaseComObject(RCW);
    }
    }
}
