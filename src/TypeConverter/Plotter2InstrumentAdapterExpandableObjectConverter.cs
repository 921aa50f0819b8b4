namespace torneTec.Visualization.Instruments.Adapter.TypeConverter
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Specific instrument converter which hide/show several properties depending on XY mode.
    /// </summary>
    public class Plotter2InstrumentAdapterExpandableObjectConverter : InstrumentRootConverter
    {
        #region Public methods

        /// <summary>
        /// Overrides <see cref="TypeConverter.GetProperties"/>. Hides/shows several properties.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();

            PropertyDescriptorCollection properties1 = base.GetProperties(context, value, attributes);

            // A null value yields an empty property list.
            if (value != null)
            {
                foreach (PropertyDescriptor property1 in properties1)
                {
                    // These two options are never shown for the plotter instrument, whatever the
                    // mode.
                    if (property1.Name == "UseCustomColors")
                        continue;
                    if (property1.Name == "UseCustomFonts")
                        continue;

                    list.Add(property1);
                }
            }

            return new PropertyDescriptorCollection(list.ToArray());
        }

        #endregion
    }
}
