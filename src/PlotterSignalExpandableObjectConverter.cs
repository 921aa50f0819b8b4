namespace torneTec.Visualization.Instruments.Adapter
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Property converter for signals that hides entries that do not apply to the current XY mode.
    /// </summary>
    internal class PlotterSignalExpandableObjectConverter : InstrumentRootConverter
    {
        #region Public methods

        /// <summary>
        /// Overrides <see cref="TypeConverter.GetProperties"/> and manages the visibility state of the returned properties.
        /// </summary>
        /// <returns>The properties returned are depending on whether the XY mode is enabled.</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Create LIST here
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();

            PropertyDescriptorCollection properties = base.GetProperties(context, value, attributes);

            // A null value yields an empty property list.
            if (value != null)
            {
                bool xyModeEnabled = false;
                Signal signal = value as Signal;
                if (signal != null)
                {
                    // Anything other than a Signal is treated as not in XY mode, so DisplayMode is
                    // hidden for it.
                    xyModeEnabled = signal.XYModeEnabled;
                }

                // Delete here the properties from the list
                foreach (PropertyDescriptor property in properties)
                {
                    // XY mode hides Downsampling and AutomaticHidePoints; outside XY mode
                    // DisplayMode is hidden instead, so only one of the two groups is ever
                    // visible.
                    if (xyModeEnabled)
                    {
                        if (property.Name == "Downsampling")
                            continue;
                        if (property.Name == "AutomaticHidePoints")
                            continue;
                    }
                    else
                    {
                        if (property.Name == "DisplayMode")
                            continue;
                    }

                    list.Add(property);
                }
            }


            // Returned the complete list
            return new PropertyDescriptorCollection(list.ToArray());
        }

        #endregion
    }
}
