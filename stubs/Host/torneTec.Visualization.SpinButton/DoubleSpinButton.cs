// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.SpinButton types, only what the plug-in calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.Visualization.SpinButton;

// The window that hosts a spin button drawn inside it.
public interface IParentWindow
{
    bool Capture { get; set; }
    System.Windows.Forms.Cursor Cursor { get; set; }
    void Invalidate(Rectangle rect);
    Control Parent { get; }
}

// Up/down button pair drawn into its parent window. A click on the upper or lower half steps Value by a
// hundredth of RangeMax - RangeMin (1 if that is not positive), kept within LowerBound..UpperBound.
public class DoubleSpinButton
{
    public delegate void SpinButtonValueChangedEventHandler(DoubleSpinButton sender, double newValue);

    private readonly IParentWindow parent;
    private bool disabled;
    private int pressed;   // 1 upper half, -1 lower half, 0 none
    private double value;

    public DoubleSpinButton(Rectangle rect, IParentWindow parent)
    {
        Rect = rect;
        this.parent = parent;
    }

    public event SpinButtonValueChangedEventHandler ValueChanged;

    // A change of Value raises ValueChanged.
    public double Value
    {
        get => value;
        set { if (this.value != value) { this.value = value; ValueChanged?.Invoke(this, value); } }
    }

    public double RangeMin { get; set; }
    public double RangeMax { get; set; }
    public double LowerBound { get; set; }
    public double UpperBound { get; set; }
    public Rectangle Rect { get; }

    public void Draw(PaintEventArgs e)
    {
        int half = Rect.Height / 2;
        Rectangle up = new Rectangle(Rect.X, Rect.Y, Rect.Width, half);
        Rectangle down = new Rectangle(Rect.X, Rect.Y + half, Rect.Width, Rect.Height - half);
        ControlPaint.DrawScrollButton(e.Graphics, up, ScrollButton.Up, disabled ? ButtonState.Inactive : pressed == 1 ? ButtonState.Pushed : ButtonState.Normal);
        ControlPaint.DrawScrollButton(e.Graphics, down, ScrollButton.Down, disabled ? ButtonState.Inactive : pressed == -1 ? ButtonState.Pushed : ButtonState.Normal);
    }

    public void OnLButtonDown(MouseEventArgs e)
    {
        if (disabled || !Rect.Contains(e.Location))
            return;
        pressed = e.Y < Rect.Y + Rect.Height / 2 ? 1 : -1;
        parent.Capture = true;
        double step = RangeMax - RangeMin > 0 ? (RangeMax - RangeMin) / 100 : 1;
        Value = Math.Min(UpperBound, Math.Max(LowerBound, Value + pressed * step));
        parent.Invalidate(Rect);
    }

    public void OnMouseUp(MouseEventArgs e)
    {
        if (pressed == 0)
            return;
        pressed = 0;
        parent.Capture = false;
        parent.Invalidate(Rect);
    }

    public void OnMouseMove(MouseEventArgs e) { }

    public void SetDisabled(bool disabled)
    {
        this.disabled = disabled;
        parent.Invalidate(Rect);
    }
}
