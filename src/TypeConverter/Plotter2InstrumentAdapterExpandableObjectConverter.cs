/*
 * Filters the properties a property grid shows for a plotter instrument: the base converter's
 * descriptors are copied in order, except those named UseCustomColors and UseCustomFonts.
 */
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

            PropertyDescriptorCollection properties = base.GetProperties(context, value, attributes);

            // A null value yields an empty collection rather than the base descriptors.
            if (value != null)
            {
                foreach (PropertyDescriptor property in properties)
                {
                    // Names are matched exactly; the two skipped properties still exist on the
                    // object and are only left out of this list.
                    if (property.Name == "UseCustomColors")
                        continue;
                    if (property.Name == "UseCustomFonts")
                        continue;

                    list.Add(property);
                }
            }

            return new PropertyDescriptorCollection(list.ToArray());
        }

        #endregion
    }
}
