using System.Collections.Generic;
using torneTec.Visualization.Instruments.Header;

namespace torneTec.Visualization.Instruments.Adapter
{
    public partial class InstrumentHeaderPlotter
    {
        /// <summary>
        /// Versions of the serialized header. Version 1 has no entry of its own.
        /// </summary>
        private enum PlotterInstrumentHeaderVersion
        {
            PlotterHeaderVersion2 = 2,
            PlotterHeaderVersion3 = 3,
            PlotterHeaderVersion4 = 4
        }

        /// <summary>
        /// Cells of the first header line: sync icon, trigger icon, instrument name, variable info.
        /// </summary>
        private void InitializeHeader()
        {
            AreaLine line = m_InstrumentHeader.Lines.Item(0).Areas.Item(0).Lines.Item(0) as AreaLine;
            IList<CellBase> cells = line.Cells as IList<CellBase>;
            cells.Add(new PictureCell());
            cells.Add(new PictureCell());
            cells.Add(new TextCell());
            cells.Add(new TextCell());
            ReplaceHeaderIcons();
            OnDeserialization(this);
        }

        /// <summary>
        /// Headers up to version 3 have no trigger icon; version 4 holds it as the second cell.
        /// </summary>
        private void InsertCellIntoHeader(AreaLine line, IList<CellBase> cells)
        {
            cells.Insert(1, new PictureCell());
        }

        /// <summary>
        /// The cells after the instrument name show the variable info.
        /// </summary>
        private void ShowVariableInfo(bool visible)
        {
            IList<CellBase> cells = m_InstrumentHeader.Lines.Item(0).Areas.Item(0).Lines.Item(0).Cells as IList<CellBase>;
            for (int i = 3; i < cells.Count; i++)
            {
                cells[i].Visible = visible;
            }
        }

        void GlobalProperties_GlobalTextFontChanged(object newValue)
        {
            UpdateHeaderDisplay();
        }
    }
}
