using System;

using System.ComponentModel;
using System.Collections.Generic;

namespace torneTec.Visualization.Instruments.Adapter.TypeConverter
{
  /// <summary>
  /// A type converter that filters the properties of the XAxis depending on the XY mode.
  /// </summary>
  /// <satisfies>REQ-EIU_INSTR-20</satisfies>
  public class XAxisExpandableObjectConverter : ExpandableObjectConverter
  {
    /// <summary>
    /// Returns the properties for the specified object, using the attributes as a filter.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="value"></param>
    /// <param name="attributes"></param>
    /// <returns>
    /// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> with the properties that are exposed for this data type, or a null reference (Nothing in Visual Basic) if there are no properties.
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR-20</satisfies>
    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
              object value, Attribute[] attributes)
    {
      List<PropertyDescriptor> visibleProperties = new List<PropertyDescriptor>();
      // Only the descriptors from the base converter are filtered; nothing is added.
      PropertyDescriptorCollection properties = base.GetProperties(context, value, attributes);
      XAxis xAxis = value as XAxis;
      // For any value that is not an XAxis the result is an empty collection, not the base
      // properties.
      if (xAxis != null)
      {
                
        foreach (PropertyDescriptor property in properties)
        {
          // In XY mode everything but MinimumScrolling is shown; otherwise the scaling and
          // variable entries below are hidden.
          if (xAxis.Owner.XYModeEnabled)
          {
            if (property.Name == "MinimumScrolling")
              continue;
            visibleProperties.Add(property);
            continue;
          }

          switch (property.Name)
          {
            case "ScalingMode":
            case "Min":
            case "Max":
            case "ShowMonotonousDataPointsOnly":
            case "VariableManagerPropertyAccess":
              continue;
          }
          visibleProperties.Add(property);
        }
      }
      return new PropertyDescriptorCollection(visibleProperties.ToArray());
    }
  }
}
