/*
 * Wraps an InstrumentHeader for a plotter instrument and keeps its own header and variable-info
 * visibility flags plus a reference to the owning InstrumentRoot. UpdateHeaderDisplay chooses
 * between these flags and the owner's global properties and applies the result to the header; both
 * flag setters and both global visibility handlers go through it. Serialization writes a version
 * number. The deserialization constructor reads fields according to that version, repairs older
 * header layouts and reapplies the icons. OnDeserialization then subscribes to the owner's events,
 * and Delete removes those subscriptions.
 */
using System;
using torneTec.Visualization.Instruments.Header;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace torneTec.Visualization.Instruments.Adapter
{
    [Serializable]
    public partial class InstrumentHeaderPlotter : ISerializable, IDeserializationCallback
    {
        #region Fields (5) 

        private InstrumentHeader m_InstrumentHeader;
        private InstrumentRoot m_Owner;
        private bool m_HeaderVisible = true;
        private bool m_DisplayVarInfo = true;
        /// <summary>
        /// New objects start at version 4; a deserialized object takes the version read from the
        /// stream.
        /// </summary>
        private int m_Version = (int)PlotterInstrumentHeaderVersion.PlotterHeaderVersion4;

        #endregion Fields 

        #region Constructors (2) 

        public InstrumentHeaderPlotter(InstrumentRoot owner)
            : base()
        {
            m_InstrumentHeader = new InstrumentHeader();
            m_Owner = owner;
            InitializeHeader();
        }

        /// <summary>
        /// Standard constructor for deserialization
        /// </summary>
        protected InstrumentHeaderPlotter(SerializationInfo info, StreamingContext context)
        {
            // Fields are read by version: Owner exists from version 2 on, and the two visibility
            // flags from version 3 on, so older streams keep the defaults of true. For example, a
            // version 1 stream leaves m_Owner null, so the setters and UpdateHeaderDisplay do
            // nothing until SetOwner is called.
            m_InstrumentHeader = (InstrumentHeader)info.GetValue("InstrumentHeader", typeof(InstrumentHeader));
            m_Version = info.GetInt32("PlotterInstrumentHeaderVersion");
            if (m_Version >= (int)PlotterInstrumentHeaderVersion.PlotterHeaderVersion2)
            {
                m_Owner = (InstrumentRoot)info.GetValue("Owner", typeof(InstrumentRoot));
            }
            ////repair headers of older versions
            if (m_Version <= (int)PlotterInstrumentHeaderVersion.PlotterHeaderVersion3)
            {
                // Headers of version 3 and older get a cell inserted into the first line of the
                // first area of the first header line. Version 3 is therefore both repaired here
                // and read for its flags below.
                AreaLine line = m_InstrumentHeader.Lines.Item(0).Areas.Item(0).Lines.Item(0) as AreaLine;
                InsertCellIntoHeader(line, line.Cells as IList<CellBase>);
            }
            if (m_Version >= (int)PlotterInstrumentHeaderVersion.PlotterHeaderVersion3)
            {
                m_HeaderVisible = (bool)info.GetValue("HeaderVisible", typeof(bool));
                m_DisplayVarInfo = (bool)info.GetValue("DisplayVarInfo", typeof(bool));
            }
            // Runs for every version after any repair, so the icons always come from the current
            // resources and not from the stored header.
            ReplaceHeaderIcons();
        }
        #endregion Constructors 

        #region Methods (16) 

        /// <summary>
        /// Populates the serialization info with the data needed to serialize the header.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Always writes version 4 and all four values, whatever m_Version holds. A reloaded
            // object therefore skips the repair and reads every field.
            info.AddValue("PlotterInstrumentHeaderVersion", (int)PlotterInstrumentHeaderVersion.PlotterHeaderVersion4, typeof(int));
            info.AddValue("InstrumentHeader", m_InstrumentHeader);
            info.AddValue("Owner", m_Owner);
            info.AddValue("HeaderVisible", m_HeaderVisible);
            info.AddValue("DisplayVarInfo", m_DisplayVarInfo);
        }

        /// <summary>
        /// Only replaces the owner reference; it does not subscribe to any owner events.
        /// </summary>
        public void SetOwner(InstrumentRoot owner)
        {
            m_Owner = owner;
        }

        /// <summary>
        /// Cell 0 of the first area line gets the sync images and cell 1 gets the trigger images. A
        /// cell that is not an IPictureCell is left unchanged.
        /// </summary>
        private void ReplaceHeaderIcons()
        {
            IHeaderLine line = m_InstrumentHeader.Lines.Item(0);
            IArea area = line.Areas.Item(0);
            IAreaLine areaLine = area.Lines.Item(0);
            IPictureCell syncCell = areaLine.Cells.Item(0) as IPictureCell;
            if (syncCell != null)
            {
                syncCell.Picture = Properties.Resources.SyncEnabled;
                syncCell.PressedStateImage = Properties.Resources.SyncDisabled;
            }
            IPictureCell trigCell = areaLine.Cells.Item(1) as IPictureCell;
            if (trigCell != null)
            {
                trigCell.Picture = Properties.Resources.TriggerDisabled;
                trigCell.PressedStateImage = Properties.Resources.TriggerEnabled;
            }
        }

        public bool HeaderVisible
        {
            get
            {
                return m_HeaderVisible;
            }
            set
            {
                // The new value is dropped entirely while there is no owner. It is also dropped
                // when it equals the current value, so SetModified is raised only for real
                // changes.
                if (m_HeaderVisible != value && m_Owner != null)
                {
                    m_HeaderVisible = value;
                    UpdateHeaderDisplay();
                    m_Owner.SetModified();
                }
            }
        }
        public bool DisplayVarInfo
        {
            get
            {
                return m_DisplayVarInfo;
            }
            set
            {
                if (m_DisplayVarInfo != value && m_Owner != null)
                {
                    m_DisplayVarInfo = value;
                    UpdateHeaderDisplay();
                    m_Owner.SetModified();
                }
            }
        }

        public void UpdateHeaderDisplay()
        {
            if (m_Owner != null && m_Owner.GlobalProperties != null && m_InstrumentHeader != null)
            {
                // With UseCustomHeaderVisibility the instrument's own flags decide; otherwise the
                // global settings do. For example, custom off, global InstrumentHeaderVisible
                // false and local HeaderVisible true give a hidden header.
                bool headerVisible = m_Owner.GlobalProperties.UseCustomHeaderVisibility ? HeaderVisible : m_Owner.GlobalProperties.InstrumentHeaderVisible;
                bool displayVarInfo = m_Owner.GlobalProperties.UseCustomHeaderVisibility ? DisplayVarInfo : m_Owner.GlobalProperties.DisplayVariableInfo;
                // When showing, the header is made visible before variable info is applied. When
                // hiding, variable info is switched off before the header is hidden.
                if (headerVisible)
                {
                    m_InstrumentHeader.Configuration.Visible = true;
                    ShowVariableInfo(displayVarInfo);
                }
                else
                {
                    ShowVariableInfo(false);
                    m_InstrumentHeader.Configuration.Visible = false;
                }
                // The owner must be an InstrumentCOMAdapterPlotter here, or the cast throws
                // InvalidCastException. While InternalSelection is set, the selection colour is
                // refreshed after the visibility change.
                if (((InstrumentCOMAdapterPlotter)m_Owner).InternalSelection) ((InstrumentCOMAdapterPlotter)m_Owner).UpdateSelectionColor();
            }
        }

        public void Delete()
        {
            if (m_Owner != null && m_InstrumentHeader != null)
            {
                // Detaches the header and removes the handlers added in OnDeserialization.
                // Removing with a new delegate works because delegates compare equal by target and
                // method.
                m_InstrumentHeader.Owner = null;
                m_Owner.NameChanged -= new EventHandler(InstrumentNameChanged);
                if (m_Owner.GlobalProperties != null)
                {
                    m_Owner.GlobalProperties.GlobalTextFontChanged -= new OnPropertyChanged(GlobalProperties_GlobalTextFontChanged);
                    m_Owner.GlobalProperties.InstrumentHeaderVisibleChanged -= new OnEnabledStateChanged(GlobalProperties_InstrumentHeaderVisibleChanged);
                    m_Owner.GlobalProperties.DisplayVariableInfoChanged -= new OnEnabledStateChanged(GlobalProperties_DisplayVariableInfoChanged);
                }
            }
        }

        public IInstrumentHeader Header
        {
            get
            {
                return m_InstrumentHeader;
            }
        }

        private void OnBackgroundColorChanged(System.Drawing.Color newColor)
        {
            if (m_InstrumentHeader != null)
            {
                m_InstrumentHeader.Design.Background = newColor;
            }
        }

        public void InstrumentNameChanged(object sender, EventArgs e)
        {
            // Cell 2 of the first area line shows the owner name followed by a colon and a space,
            // so a name Plot1 gives "Plot1: ". Any exception while reaching, casting or setting
            // that cell is swallowed, and the header stays unchanged.
            if (m_InstrumentHeader != null && m_Owner != null && m_Owner.Name != null)
            {
                try
                {
                ((m_InstrumentHeader.Lines.Item(0).Areas.Item(0).Lines.Item(0).Cells.Item(2) as ITextCell)).Text = m_Owner.Name + ": ";
            }
                catch (Exception)
                {
            }
        }
        }

        void GlobalProperties_InstrumentHeaderVisibleChanged(bool newValue)
        {
            UpdateHeaderDisplay();
        }

        void GlobalProperties_DisplayVariableInfoChanged(bool newValue)
        {
            UpdateHeaderDisplay();
        }

        /// <summary>
        /// Subscribes only when both the owner and its global properties were restored. With no
        /// owner, as from a version 1 stream, no handler is attached.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            if (m_Owner != null && m_Owner.GlobalProperties != null)
            {
            m_Owner.GlobalProperties.GlobalTextFontChanged += new OnPropertyChanged(GlobalProperties_GlobalTextFontChanged);
            m_Owner.GlobalProperties.InstrumentHeaderVisibleChanged += new OnEnabledStateChanged(GlobalProperties_InstrumentHeaderVisibleChanged);
            m_Owner.GlobalProperties.DisplayVariableInfoChanged += new OnEnabledStateChanged(GlobalProperties_DisplayVariableInfoChanged);
            m_Owner.NameChanged += new EventHandler(InstrumentNameChanged);
        }
        }

        #endregion Methods 
    }

}
