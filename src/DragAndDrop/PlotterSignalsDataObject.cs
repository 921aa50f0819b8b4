/*
 * Holds the data for a plotter-signal clipboard or drag-and-drop transfer: a source description,
 * plotter variable managers keyed by connection key pairs, and a COM stream, each stored and
 * returned as given.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    public class PlotterSignalsDataObject : torneTec.Visualization.DragAndDrop.IClipboardDataBase
    {
        private DragDropInfo m_SourceInfo;
        /// <summary>
        /// Keyed by PlotterConnectionObject.KeyPair, so each key maps to at most one
        /// VariableManagerPlotter; null until assigned.
        /// </summary>
        private Dictionary<PlotterConnectionObject.KeyPair, VariableManagerPlotter> m_VariableManagerList;


        /// <summary>
        /// Held by reference only; this class neither opens nor releases the stream.
        /// </summary>
        private IStream m_UnmanagedStream;

        #region Interface
        public DragDropInfo SourceInfo
        {
            get
            {
                return m_SourceInfo;
            }
            set
            {
                m_SourceInfo = value;
            }
        }

        public Dictionary<PlotterConnectionObject.KeyPair, VariableManagerPlotter> VariableManagerList
        {
            get
            {
                return m_VariableManagerList;
            }
            set
            {
                m_VariableManagerList = value;
            }
        }

        public IStream UnmanagedStream
        {
            get
            {
                return m_UnmanagedStream;
            }
            set
            {
                m_UnmanagedStream = value;
            }
        }

        /// <summary>
        /// Constant format name, the same for every instance whatever data it holds.
        /// </summary>
        public string Format
        {
            get
            {
                return "Plotter_Signals_Format";
            }
        }

        #endregion Interface

    }
}
