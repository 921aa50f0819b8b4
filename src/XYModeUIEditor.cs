/*
 * Property-grid editor that opens XYModeControl as a drop-down. GetEditStyle reports DropDown, and
 * EditValue builds the control from the context and the current value. EditValue waits in
 * DropDownControl until the control closes itself, then returns its SelectedValue, which is null
 * when several objects were written directly.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace torneTec.Visualization.Instruments.Adapter {
    public class XYModeUIEditor : UITypeEditor {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            XYModeControl xyControl = null;
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (editorService != null) {
                xyControl = new XYModeControl(editorService, context, value);
                editorService.DropDownControl(xyControl);
            }

            return xyControl.SelectedValue;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
