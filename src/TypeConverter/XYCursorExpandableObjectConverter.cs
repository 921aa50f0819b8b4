namespace torneTec.Visualization.Instruments.Adapter.TypeConverter
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Specific XY cursor converter which hides or shows several properties depending on XY mode.
    /// Based on instrument framework's cursor converter.
    /// </summary>
    public class XYCursorExpandableObjectConverter : ExpandableObjectConverter
    {
        #region Public methods

        /// <summary>
        /// Overrides <see cref="TypeConverter.CanConvertTo"/>. True for a string only.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Only the grid's text is offered; ConvertTo returns an empty string for it.
            return destinationType == typeof(string);
        }

        /// <summary>
        /// Overrides <see cref="TypeConverter.ConvertTo"/>.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // The collapsed grid row for the cursor always shows no text.
            return "";
        }

        /// <summary>
        /// Overrides <see cref="TypeConverter.GetPropertiesSupported"/>. Must return true for special properties to work.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Overrides <see cref="TypeConverter.GetProperties"/>.
        /// </summary>
        /// <remarks>
        /// Gets properties dependent on XY mode activity and calls the base converter.
        /// </remarks>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();

            PropertyDescriptorCollection properties = base.GetProperties(context, value, attributes);

            XYCursor xyCursor = value as XYCursor;

            // For any value that is not an XYCursor, the list stays empty and no properties are
            // shown.
            if (xyCursor != null)
            {
                foreach (PropertyDescriptor descriptor in properties)
                {
                    // These three T-based data entries are shown only while XY mode is on; all
                    // other properties pass through unchanged.
                    if (descriptor.Name == "CursorDataT1Visible" || descriptor.Name == "CursorDataT2Visible"
                        || descriptor.Name == "CursorDeltaTVisible")
                    {
                        if (xyCursor.XYModeEnabled)
                        {
                            list.Add(descriptor);
                        }
                    }
                    else
                    {
                        list.Add(descriptor);
                    }
                }
            }

            return new PropertyDescriptorCollection(list.ToArray());
        }

        #endregion
    }
}
