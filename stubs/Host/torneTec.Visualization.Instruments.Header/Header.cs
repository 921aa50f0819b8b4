// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Instruments.Header types, only what the plug-in calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.Visualization.Instruments.Header;

public interface IInstrumentHeader { }

public interface IHeaderAccess
{
    IInstrumentHeader Header { get; }
}

public interface IHeaderConfiguration { bool Visible { get; set; } }
public interface IHeaderDesign { Color Background { get; set; } Color Foreground { get; set; } }
public interface IHeaderLines { IHeaderLine Item(int index); }
public interface IHeaderLine { IAreas Areas { get; } }
public interface IAreas { IArea Item(int index); }
public interface IArea { IAreaLines Lines { get; } }
public interface IAreaLines { IAreaLine Item(int index); }
public interface IAreaLine { ICells Cells { get; } }
public interface ICells { object Item(int index); }
public interface ITextCell { string Text { get; set; } }
public interface IPictureCell { Image Picture { get; set; } Image PressedStateImage { get; set; } }

[Serializable]
public abstract class CellBase
{
    public bool Visible { get; set; } = true;
}

[Serializable]
public class TextCell : CellBase, ITextCell
{
    public string Text { get; set; }
}

[Serializable]
public class PictureCell : CellBase, IPictureCell
{
    public Image Picture { get; set; }
    public Image PressedStateImage { get; set; }
}

[Serializable]
internal class Cells : List<CellBase>, ICells
{
    public object Item(int index) => this[index];
}

[Serializable]
public class AreaLine : IAreaLine
{
    private readonly Cells m_Cells = new Cells();
    public ICells Cells => m_Cells;
}

[Serializable]
internal class Area : IArea, IAreaLines
{
    private readonly AreaLine m_Line = new AreaLine();
    public IAreaLines Lines => this;
    public IAreaLine Item(int index) => m_Line;
}

[Serializable]
internal class HeaderLine : IHeaderLine, IAreas
{
    private readonly Area m_Area = new Area();
    public IAreas Areas => this;
    public IArea Item(int index) => m_Area;
}

[Serializable]
internal class HeaderSettings : IHeaderLines, IHeaderConfiguration, IHeaderDesign
{
    private readonly HeaderLine m_Line = new HeaderLine();
    public IHeaderLine Item(int index) => m_Line;
    public bool Visible { get; set; } = true;
    public Color Background { get; set; } = Color.White;
    public Color Foreground { get; set; } = Color.Black;
}

// Header of an instrument: one line with one area holding one line of cells.
[Serializable]
public class InstrumentHeader : IInstrumentHeader
{
    private const int HeaderHeight = 20;
    private readonly HeaderSettings m_Settings = new HeaderSettings();
    [NonSerialized] private object m_Owner;

    public InstrumentHeader() { }

    public IHeaderLines Lines => m_Settings;
    public IHeaderConfiguration Configuration => m_Settings;
    public IHeaderDesign Design => m_Settings;
    public object Owner { get => m_Owner; set => m_Owner = value; }
    public Rectangle Bounds { get; private set; }
    public bool HeaderActive { get; set; } = true;

    public void SetBackgroundColor(Color color) => m_Settings.Background = color;

    // Takes the header's strip off the top of the given rectangle.
    public Rectangle SetExtent(Rectangle position)
    {
        int height = m_Settings.Visible ? Math.Min(HeaderHeight, Math.Max(position.Height, 0)) : 0;
        Bounds = new Rectangle(position.X, position.Y, position.Width, height);
        return new Rectangle(position.X, position.Y + height, position.Width, position.Height - height);
    }

    public void Paint(Graphics g)
    {
        if (!m_Settings.Visible || Bounds.Height <= 0)
            return;
        using (Brush back = new SolidBrush(m_Settings.Background))
            g.FillRectangle(back, Bounds);
        int x = Bounds.X + 2;
        foreach (CellBase cell in (Cells)m_Settings.Item(0).Areas.Item(0).Lines.Item(0).Cells)
        {
            if (!cell.Visible)
                continue;
            if (cell is PictureCell { Picture: not null } picture)
            {
                g.DrawImage(picture.Picture, x, Bounds.Y + (Bounds.Height - picture.Picture.Height) / 2);
                x += picture.Picture.Width + 4;
            }
            else if (cell is TextCell { Text: not null } text)
            {
                TextRenderer.DrawText(g, text.Text, Control.DefaultFont, new Point(x, Bounds.Y + 3), m_Settings.Foreground);
                x += TextRenderer.MeasureText(text.Text, Control.DefaultFont).Width;
            }
        }
    }
}
