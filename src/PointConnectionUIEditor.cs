/*
 * Edits a point connection type in a property grid: EditValue opens PointConnectionControl as a
 * drop-down and returns its SelectedValue. PaintValue draws a small coloured glyph beside the
 * value, matching the control's preview.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace torneTec.Visualization.Instruments.Adapter
{
    public class PointConnectionUIEditor : UITypeEditor
    {
        #region UITypeEditor overrides

        /// <summary>
        /// Blocks in DropDownControl until the control calls CloseDropDown. The result is the last
        /// Signal value written, null when none was written, or the opening PCT after Escape.
        /// Without an editor service no control is made and null is returned.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            object result = null;
            
            IWindowsFormsEditorService svc =
                (IWindowsFormsEditorService)provider.GetService(
                    typeof(IWindowsFormsEditorService));

            if (svc != null)
            {
                PointConnectionControl pc = new PointConnectionControl(context, svc, value);
                svc.DropDownControl(pc);
                result = pc.SelectedValue;
                // The control is disposed only after its SelectedValue has been read.
                pc.Dispose();
            }

            return result;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // DropDown gives the property grid an arrow button that calls EditValue.
            return UITypeEditorEditStyle.DropDown;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Draws a small copy of the control's preview inside e.Bounds, spanning x 1 to 19 and y 1
        /// to 12 from its corner. It uses red for direct, green for forward and blue for backward;
        /// None and non-PCT values draw nothing.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            if ((e.Value != null) && (e.Value is PCT))
            {
                PCT connectionType = (PCT)e.Value;
                Graphics g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                if (connectionType.PointConnectionType == PointConnectionTypeConstants.pctDirect)
                {
                    using Pen red = new Pen(Brushes.Red, 2);
                    g.DrawLine(red, new Point(e.Bounds.X + 1, e.Bounds.Y + 12), new Point(e.Bounds.X + 19, e.Bounds.Y + 1));
                }
                else if (connectionType.PointConnectionType == PointConnectionTypeConstants.pctStaircaseForward)
                {
                    using Pen green = new Pen(Brushes.Green, 2);
                    // Forward glyph: level runs at y 12, 6 and 1, with rises at x 9 and x 17.
                    g.DrawLine(green, new Point(e.Bounds.X + 1, e.Bounds.Y + 12), new Point(e.Bounds.X + 9, e.Bounds.Y + 12));
                    g.DrawLine(green, new Point(e.Bounds.X + 9, e.Bounds.Y + 12), new Point(e.Bounds.X + 9, e.Bounds.Y + 6));
                    g.DrawLine(green, new Point(e.Bounds.X + 9, e.Bounds.Y + 6), new Point(e.Bounds.X + 17, e.Bounds.Y + 6));
                    g.DrawLine(green, new Point(e.Bounds.X + 17, e.Bounds.Y + 6), new Point(e.Bounds.X + 17, e.Bounds.Y + 1));
                }
                else if (connectionType.PointConnectionType == PointConnectionTypeConstants.pctStaircaseBackward)
                {
                    using Pen blue = new Pen(Brushes.Blue, 2);
                    // Backward glyph, drawn right to left: it drops at x 10 and x 1 before each
                    // level run, like the control's backward preview.
                    g.DrawLine(blue, new Point(e.Bounds.X + 17, e.Bounds.Y + 1), new Point(e.Bounds.X + 10, e.Bounds.Y + 1));
                    g.DrawLine(blue, new Point(e.Bounds.X + 10, e.Bounds.Y + 1), new Point(e.Bounds.X + 10, e.Bounds.Y + 8));
                    g.DrawLine(blue, new Point(e.Bounds.X + 10, e.Bounds.Y + 8), new Point(e.Bounds.X + 1, e.Bounds.Y + 8));
                    g.DrawLine(blue, new Point(e.Bounds.X + 1, e.Bounds.Y + 8), new Point(e.Bounds.X + 1, e.Bounds.Y + 12));
                }

                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            }
        }

        #endregion
    }
}
