using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace torneTec.Visualization.Instruments.Adapter.TypeConverter
{
    /// <summary>
    /// Shows a plotter header as an expandable node with an empty value column, and lists
    /// Trajectory only when XY mode is on.
    /// </summary>
    public class PlotterHeaderExpandableObjectConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Returns whether this converter can convert the object to the specified type.
        /// </summary>
        /// <param name="context">
        /// An <see cref="System.ComponentModel.ITypeDescriptorContext"/> 
        /// that provides a format context.
        /// </param>
        /// <param name="destinationType">
        /// A <see cref="System.Type"/> that represents the type you want to convert to. 
        /// </param>
        /// <returns>Whether this converter can convert the object to the specified type, 
        /// using the specified context.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return (destinationType == typeof(string));
        }

        /// <summary>
        /// Returns the decription for the full column of DisplayStrings, for example "Formatting - Settings". 
        /// If this value is "", PropertyGrid.PropertyValueString will be used.
        /// </summary>
        /// <param name="context">
        /// An <see cref="System.ComponentModel.ITypeDescriptorContext"/> 
        /// that provides a format context.
        /// </param>
        /// <param name="destinationType">
        /// A <see cref="System.Type"/> that represents the type you want to convert to. 
        /// </param>
        /// <returns>An empty string.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return ("");
        }

        /// <summary>
        /// Returns whether this object supports properties, using the specified context..
        /// </summary>
        /// <param name="context">
        /// An <see cref="System.ComponentModel.ITypeDescriptorContext"/> 
        /// that provides a format context.</param>
        /// <returns>true if <see cref="System.ComponentModel.TypeConverter.GetProperties(object)"/> should
        /// be called to find the properties of this object.</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return (true);
        }

        /// <summary>
        /// Return a collection of properties for the type of array specified by the value parameter,
        /// using the specified context and attributes.
        /// </summary>
        /// <param name="context">
        /// An <see cref="System.ComponentModel.ITypeDescriptorContext"/> 
        /// that provides a format context.</param>
        /// <param name="value">
        /// An <see cref="System.Object"/> that specifies the type of array to get the properties for.
        /// </param>
        /// <param name="attributes">
        /// An array of type <see cref="System.Attribute"/> that is used as a filter.
        /// </param>
        /// <returns>
        /// The filtered properties of the plotter header.
        /// </returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // A value that is not a PlotterHeader gets an empty property collection.
            List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
            PropertyDescriptorCollection standardProperties = base.GetProperties(context, value, attributes);
            PlotterHeader plotterHeader = value as PlotterHeader;
            if (plotterHeader != null)
            {
                foreach (PropertyDescriptor propertyDescriptor in standardProperties)
                {
                    if (propertyDescriptor.Name == "Trajectory")
                    {
                        if (plotterHeader.Owner.XYModeEnabled)
                        {
                            properties.Add(propertyDescriptor);
                        }
                    }
                    else
                    {
                        properties.Add(propertyDescriptor);
                    }
                }
            }
            return (new PropertyDescriptorCollection(properties.ToArray()));
        }
    }
}
