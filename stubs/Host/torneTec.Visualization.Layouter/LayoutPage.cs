// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Layouter types, only what the plug-in calls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace torneTec.Visualization.Layouter;

// A layout page: the window the instruments' controls are shown in.
public class LayoutPage : Panel, IInstrumentContainer, IContainerWindow
{
    public IContainerWindow ContainerWindow => this;
    public bool AllowContextMenu { get; set; } = true;
    public InstrumentCore MainItem { get; set; }
    public IntPtr WindowHandle => Handle;
    internal List<InstrumentCore> Instruments { get; } = new List<InstrumentCore>();

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        foreach (InstrumentCore instrument in Instruments)
            instrument.Paint(e);
    }
}
