/*
 * Provides a property-grid drop-down editor: GetEditStyle asks for the drop-down style, and
 * EditValue shows a DownsamplingModeControl built from the context, the editor service and the
 * current value, then returns its SelectedValue.
 */
namespace torneTec.Visualization.Instruments.Adapter
{
    using System;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class DownsamplingModeUIEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Object retVal = null;

            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service, null is returned, not the current value.
            if (editorService != null)
            {
                DownsamplingModeControl userControl = new DownsamplingModeControl(context, editorService, value);
                // DropDownControl returns only once the drop-down closes, so SelectedValue holds
                // the user's final choice.
                editorService.DropDownControl(userControl);
                retVal = userControl.SelectedValue;
            }
            return retVal;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
