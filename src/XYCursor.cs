using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Visualization.PropertyGrid;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Instruments.Adapter.Properties;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// A custom converter controls how these legend settings expand in the property grid; the
    /// SortOrder values fall from 900 to 100.
    /// </summary>
    [global::System.ComponentModel.TypeConverterAttribute(typeof(torneTec.Visualization.Instruments.Adapter.TypeConverter.XYCursorExpandableObjectConverter))]
    public class XYCursor : IDisposable
    {
        #region local member

        /// <summary>
        /// The COM header object holds the legend visibility flags that each property below reads
        /// and writes directly.
        /// </summary>
        private torneTec.PlotterLib4.PlotterHeader RCW;
        /// <summary>
        /// Owning header wrapper, used only to read the XY mode state from its own owner.
        /// </summary>
        private PlotterHeader m_Owner;

        #endregion

        #region construction

        public XYCursor(torneTec.PlotterLib4.PlotterHeader RCW, PlotterHeader owner)
        {
            this.RCW = RCW;
            m_Owner = owner;
        }
        #endregion

        #region public properties

        /// <summary>
        /// Group "XY"
        /// </summary>
        [Browsable(false)]
        public Boolean XYModeEnabled
        {
            get
            {
                return m_Owner.Owner.XYModeEnabled;
            }
        }

        /// <summary>
        /// Group "XY/Cursor"/Node "X1"
        /// If set to true, the measured values of the first cursor of the X scale are displayed in the legend.
        /// </summary>        
        [SortOrder(900)]
        [HelpID(0x1E000024)]
        [LocalizableDisplayName("DISPLAY_NAME_XYCursor_CursorDataX1Visible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_XYCursor_CursorDataX1Visible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool CursorDataX1Visible
        {
            get { return RCW.CursorDataX1Visible; }
            set { RCW.CursorDataX1Visible = value; }
        }

        /// <summary>
        /// Group "XY/Cursor"/Node "X2"
        /// If set to true, the measured values of the second cursor of the X scale are displayed in the
        ///legend.
        /// </summary>
        [SortOrder(800)]
        [HelpID(0x1E000025)]
        [LocalizableDisplayName("DISPLAY_NAME_XYCursor_CursorDataX2Visible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_XYCursor_CursorDataX2Visible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool CursorDataX2Visible
        {
            get { return RCW.CursorDataX2Visible; }
            set { RCW.CursorDataX2Visible = value; }
        }

        /// <summary>
        /// Group "XY/Cursor"/Node "X"
        /// If set to true, the measured difference of the values of the cursors of the X scale (DeltaT) is
        ///displayed in the legend.
        /// </summary>
        [SortOrder(700)]
        [HelpID(0x1E000026)]
        [LocalizableDisplayName("DISPLAY_NAME_XYCursor_CursorDataDeltaXVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_XYCursor_CursorDataDeltaXVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool CursorDataDeltaXVisible
        {
            get { return RCW.CursorDataDeltaXVisible; }
            set { RCW.CursorDataDeltaXVisible = value; }
        }

        /// <summary>
        /// Group "XY/Cursor/Y"/Node "1"
        /// If set to true, the measured values of the first cursor of the Ylscale are displayed in the legend.
        /// </summary>
        [SortOrder(600)]
        [HelpID(0x1E000027)]
        [LocalizableDisplayName("DISPLAY_NAME_XYCursor_CursorDataY1Visible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_XYCursor_CursorDataY1Visible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool CursorDataY1Visible
        {
            get { return RCW.CursorDataY1Visible; }
            set { RCW.CursorDataY1Visible = value; }
        }

        /// <summary>
        /// Group "XY/Cursor"/Node "1"
        /// If set to true, the measured values of the first cursor of the Y2 scale are displayed in the legend.
        /// </summary>
        [SortOrder(500)]
        [HelpID(0x1E000028)]
        [LocalizableDisplayName("DISPLAY_NAME_XYCursor_CursorDataY2Visible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_XYCursor_CursorDataY2Visible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool CursorDataY2Visible
        {
            get { return RCW.CursorDataY2Visible; }
            set { RCW.CursorDataY2Visible = value; }
        }

        /// <summary>
        /// Group "XY/Cursor/Y"/Node "1"
        /// If set to true, the measured difference of the values of the cursors of the Ylscale is displayed in
        ///the legend.
        /// </summary>
        [SortOrder(400)]
        [HelpID(0x1E000029)]
        [LocalizableDisplayName("DISPLAY_NAME_XYCursor_CursorDeltaYVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_XYCursor_CursorDeltaYVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool CursorDeltaYVisible
        {
            get { return RCW.CursorDeltaYVisible; }
            set { RCW.CursorDeltaYVisible = value; }
        }

        /// <summary>
        /// Group "XY/Cursor/T"/Node "1"
        /// If set to true, the measured value of the first time cursor is displayed in the legend.
        /// </summary>
        [SortOrder(300)]
        [HelpID(0x1E00002A)]
        [LocalizableDisplayName("DISPLAY_NAME_XYCursor_CursorDataT1Visible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_XYCursor_CursorDataT1Visible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool CursorDataT1Visible
        {
            get { return RCW.CursorDataT1Visible; }
            set { RCW.CursorDataT1Visible = value; }
        }

        /// <summary>
        /// Group "XY/Cursor/T"/Node "2"
        /// If set to true, the measured value of the second time cursor is displayed in the legend.
        /// </summary>
        [SortOrder(200)]
        [HelpID(0x1E00002B)]
        [LocalizableDisplayName("DISPLAY_NAME_XYCursor_CursorDataT2Visible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_XYCursor_CursorDataT2Visible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool CursorDataT2Visible
        {
            get { return RCW.CursorDataT2Visible; }
            set { RCW.CursorDataT2Visible = value; }
        }

        /// <summary>
        /// Group "XY/Cursor/T"/Node "DeltaT"
        /// If set to true, the difference of the first time cursor (T1) and the second time cursor (T2) is
        ///displayed in the legend
        /// </summary>
        [SortOrder(100)]
        [HelpID(0x1E00002C)]
        [LocalizableDisplayName("DISPLAY_NAME_XYCursor_CursorDeltaTVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_XYCursor_CursorDeltaTVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        public bool CursorDeltaTVisible
        {
            get { return RCW.CursorDeltaTVisible; }
            set { RCW.CursorDeltaTVisible = value; }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // The COM header belongs to the owning header wrapper, which releases it in its own
            // Dispose. The field is only cleared, so that a later access fails with a null
            // reference.
            RCW = null;
        }

        #endregion
    }
}
