/*
 * Highlights a drop area by showing a top-most, taskbar-less DropWindow over a rectangle of the
 * instrument's container window. Every effective change to Rectangle, Color or BorderEnabled
 * closes the current window and builds a new one from a freshly painted bitmap: gradient
 * background, two-line border, then any Render subscribers drawing on top. Show true rebuilds from
 * the stored rectangle and Show false closes the window and clears that rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using torneTec.Visualization.Layouter;
using torneTec.Visualization.Instruments.Adapter;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// The default class for drop windows.
    /// </summary>
    internal class LayeredWindow : ILayeredWindow
    {
        #region Extern methods

        /// <summary>
        /// Used to remember the window that is active before the highlight is created, so it can be
        /// reactivated afterwards.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetActiveWindow(IntPtr hWnd);

        #endregion

        #region Fields

        private DropWindow m_DropWindow;

        private IInstrumentCore m_InstrumentCore;

        /// <summary>
        /// Kept in container-window client coordinates; it is reset to Empty whenever the window
        /// closes.
        /// </summary>
        private Rectangle m_HighlightRectangle = Rectangle.Empty;
        private Color m_Color = Color.Tomato;
        private bool m_BorderEnabled = true;
        private bool m_BackgroundEnabled = true;
        /// <summary>
        /// Alpha at the edges (120) and centre (150) for highlights that are at least 25 pixels in
        /// one dimension.
        /// </summary>
        private int m_AlphaMin = 120;
        private int m_AlphaMax = 150;

        #endregion

        #region Constructors

        public LayeredWindow(IInstrumentCore instrumentCore)
        {
            m_InstrumentCore = instrumentCore;
        }

        #endregion

        #region ILayeredWindow Members

        /// <summary>
        /// Since closing resets the stored rectangle, after Show false nothing appears again until
        /// Rectangle is set.
        /// </summary>
        public bool Show
        {
            set
            {
                if (value)
                {
                    UpdateHighlightWindow(m_HighlightRectangle);
                }
                else
                {
                    CloseWindow();
                }
            }
        }

        public Rectangle Rectangle
        {
            get
            {
                return m_HighlightRectangle;
            }
            set
            {
                // Assigning an equal rectangle does nothing; any change closes the old window and
                // builds a new one.
                if (m_HighlightRectangle != value)
                {
                    m_HighlightRectangle = value;
                    UpdateHighlightWindow(value);
                }
            }
        }

        public Color Color
        {
            get
            {
                return m_Color;
            }
            set
            {
                if (m_Color != value)
                {
                    m_Color = value;
                    UpdateHighlightWindow(m_HighlightRectangle);
                }
            }
        }

        public bool BorderEnabled
        {
            get { return m_BorderEnabled; }
            set
            {
                if (m_BorderEnabled != value)
                {
                    m_BorderEnabled = value;
                    UpdateHighlightWindow(m_HighlightRectangle);
                }
            }
        }

        public event RenderEventHandler Render;

        #endregion

        #region Private methods

        private void CloseWindow()
        {
            if (m_DropWindow != null)
            {
                m_DropWindow.Close();
                m_DropWindow = null;
                m_HighlightRectangle = Rectangle.Empty;
            }
        }

        private void UpdateHighlightWindow(Rectangle rect)
        {
            CloseWindow();
            // Bitmap needs a positive width and height, so an empty or inverted rectangle only
            // closes the window.
            if (rect.Width > 0 && rect.Height > 0)
            {
                IntPtr hWnd = GetActiveWindow();
                // Stored again because CloseWindow just reset the field to Empty.
                m_HighlightRectangle = rect;
                m_DropWindow = new DropWindow();
                m_DropWindow.ShowInTaskbar = false;
                m_DropWindow.TopMost = true;
                using (Bitmap bm = new Bitmap(rect.Width, rect.Height))
                {
                    using (Graphics graphics = Graphics.FromImage(bm))
                    {
                        Rectangle backRect = new Rectangle(0, 0, rect.Width, rect.Height);
                        if (m_BackgroundEnabled)
                        {
                            DrawBackground(graphics, backRect);
                        }
                        if (m_BorderEnabled)
                        {
                            DrawBorder(graphics, backRect);
                        }
                        if (Render != null)
                        {
                            Render(graphics);
                        }
                        m_DropWindow.SetBitmap(bm);
                        // Converts the rectangle's client position in the container window to
                        // screen coordinates for the top-level window.
                        m_DropWindow.Location = m_InstrumentCore.InstrumentContainer.ContainerWindow.PointToScreen(rect.Location);
                        // The window is disabled around Show so it takes no mouse or keyboard
                        // input.
                        m_DropWindow.Enabled = false;
                        m_DropWindow.Show();
                        m_DropWindow.Enabled = false;
                    }
                }
                // Reactivates the previously active window so showing the highlight does not keep
                // activation.
                SetActiveWindow(hWnd);
            }
        }

        private void DrawBackground(Graphics graphics, Rectangle backRectangle)
        {
            // back
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddRectangle(backRectangle);
                using (PathGradientBrush pgb = new PathGradientBrush(path))
                {
                    Color[] colors = new Color[1];
                    // Both sides must be under 25 for the small style: a 20x20 rectangle fades
                    // from a transparent centre to alpha 220 at the edges, while 20x30 uses the
                    // 150-to-120 gradient.
                    if (backRectangle.Width < 25 && backRectangle.Height < 25)
                    {
                        pgb.CenterColor = Color.FromArgb(0, m_Color);
                        colors[0] = Color.FromArgb(220, m_Color);
                    }
                    else
                    {
                        pgb.CenterColor = Color.FromArgb(m_AlphaMax, m_Color);
                        colors[0] = Color.FromArgb(m_AlphaMin, m_Color);
                    }
                    pgb.SurroundColors = colors;
                    graphics.FillRectangle(pgb, backRectangle);
                }
            }
        }

        private void DrawBorder(Graphics graphics, Rectangle backRectangle)
        {
            // backRectangle is a copy, so decrementing yields the last pixel index: a width of 100
            // gives right 99. The black line sits on the outermost pixels and the white lines one
            // pixel inside, from 1 to 98.
            int right = --backRectangle.Width;
            int bottom = --backRectangle.Height;
            Pen outerPen = new Pen(Color.FromArgb(220, Color.Black));
            Pen innerTopLeftPen = new Pen(Color.FromArgb(160, Color.White));
            Pen innerBottomRightPen = new Pen(Color.FromArgb(160, Color.White));
            try
            {
                graphics.DrawLine(outerPen, 0, 0, right, 0);
                graphics.DrawLine(outerPen, 0, 0, 0, bottom);
                graphics.DrawLine(outerPen, right, 0, right, bottom);
                graphics.DrawLine(outerPen, 0, bottom, right, bottom);
                --right; --bottom;
                graphics.DrawLine(innerTopLeftPen, 1, 1, right, 1);
                graphics.DrawLine(innerTopLeftPen, 1, 1, 1, bottom);
                graphics.DrawLine(innerBottomRightPen, right, 1, right, bottom);
                graphics.DrawLine(innerBottomRightPen, 1, bottom, right, bottom);
            }
            finally
            {
                innerBottomRightPen.Dispose();
                innerTopLeftPen.Dispose();
                outerPen.Dispose();
            }
        }

        #endregion
    }
}
