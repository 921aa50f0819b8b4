// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Layouter types, only what the plug-in calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.Visualization.Layouter;

// The layout page that holds the instruments.
public interface IInstrumentContainer
{
    IContainerWindow ContainerWindow { get; }
    bool AllowContextMenu { get; set; }
    InstrumentCore MainItem { get; }
}

// The layout page's window; the real one is a Control (the plug-in casts it to Control).
public interface IContainerWindow
{
    IntPtr WindowHandle { get; }
    Point PointToScreen(Point p);
}

public interface IInstrumentCore
{
    IInstrumentContainer InstrumentContainer { get; }
}

public interface ISensitiveRegion
{
    Region Region { get; set; }
    bool Enabled { get; set; }
}

internal sealed class SensitiveRegion : ISensitiveRegion
{
    public Region Region { get; set; }
    public bool Enabled { get; set; }
}

public interface ILayoutSettingsCalPre20
{
    bool UseGlobalHeaderSettings { get; }
    bool ShowVariableInformation { get; }
}

public class RootMember : IDisposable
{
    public virtual void Dispose() { }
}

// Red frame of an instrument that is not sufficiently connected.
public class RedBorder : RootMember
{
    public void Draw(Graphics g, Rectangle position)
    {
        using Pen pen = new Pen(Color.Red, 2);
        g.DrawRectangle(pen, position.X - 2, position.Y - 2, position.Width + 3, position.Height + 3);
    }
}

// Frame drawn around an inactive instrument.
public class Border : RootMember
{
    private readonly InstrumentCore m_Owner;
    private Rectangle m_Rect;

    public Border(InstrumentCore owner) { m_Owner = owner; }

    public int BevelWidth => 2;
    public int Width => 1;

    public Rectangle SetExtent(Rectangle position)
    {
        m_Rect = position;
        Rectangle inner = position;
        inner.Inflate(-(Width + BevelWidth), -(Width + BevelWidth));
        return inner;
    }

    public void Draw(PaintEventArgs e)
    {
        if (m_Rect.Width > 0 && m_Rect.Height > 0)
            ControlPaint.DrawBorder3D(e.Graphics, m_Rect, Border3DStyle.Raised);
    }
}
