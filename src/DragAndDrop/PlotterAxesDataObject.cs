/*
 * Carries the data for a drag or copy of plotter axes: where the drag came from, a map from
 * connection key pairs to their plotter variable managers, and a COM stream. Each is held in a
 * plain field with a getter and setter and no checks. Format returns the name of the clipboard
 * format for this object.
 */
using System.Collections.Generic;
using torneTec.Visualization.DragAndDrop;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    public class PlotterAxesDataObject : IClipboardDataBase
    {
        #region Fields (3) 

        DragDropInfo m_SourceInfo;
        /// <summary>
        /// The dictionary is stored by reference, so changes the caller makes to it after setting
        /// it are also seen here.
        /// </summary>
        Dictionary<PlotterConnectionObject.KeyPair, VariableManagerPlotter> m_VariableManagerList;
        System.Runtime.InteropServices.ComTypes.IStream m_UnmanagedStream;

        #endregion Fields 

        #region Properties (4) 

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
        public System.Runtime.InteropServices.ComTypes.IStream UnmanagedStream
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
        /// Returns the same fixed string on every call and has no setter.
        /// </summary>
        public string Format
        {
            get
            {
                return "Plotter_Axis_Format";
            }
        }
        #endregion Properties 
    }
}
