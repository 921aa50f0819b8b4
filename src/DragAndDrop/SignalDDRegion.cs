/*
 * Shared logic for drop targets that take dragged plotter signals. The first
 * CanHandleRelevantData(e) call caches the dragged PlotterSignalsDataObject and derives its entry
 * count and analog/binary flags, which subclasses test in the parameterless overload. Each
 * insertion helper rewinds the payload's unmanaged stream, has the plotter connection object
 * create variable-manager entries for the target ids, hands the stream to the drag-drop interface
 * and then reloads connections from that same stream. IsSameInstrument, IsSameSignal and
 * IsSameAxis compare the cached source with TargetInfo so subclasses can choose drop effects.
 */
namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    using System.Windows.Forms;
    using System;
    using System.IO;
    public abstract class SignalDDRegion : BaseDDRegion
    {
        #region member variables
        /// <summary>
        /// Cached drop payload; it is read from the drag data only while null, so later drags reuse
        /// it until SignalsDataObject is set again.
        /// </summary>
        PlotterSignalsDataObject m_SignalsDataObject;
        /// <summary>
        /// Entry count of the payload's VariableManagerList; passed as the signal count wherever
        /// the whole payload is inserted in one call.
        /// </summary>
        int m_SourceSignalCount;
        /// <summary>
        /// True when any entry has a non-negative signal id on an axis id from 0 up to, but not
        /// including, AXISID_XY_XSIGNAL.
        /// </summary>
        bool m_SourceIncludesAnalogSignal;
        /// <summary>
        /// True when any entry is a binary signal; it switches AddSignalsToNewAxes to inserting
        /// entries one at a time.
        /// </summary>
        bool m_SourceIncludesBinarySignal;
        #endregion

        #region abstract methods
        /// <summary>
        /// Subclass test, run against the cached count and flags; the public
        /// CanHandleRelevantData(e) returns its result.
        /// </summary>
        protected abstract bool CanHandleRelevantData();
        #endregion


        #region construction
        /// <summary>
        /// Constructor of <see cref="SignalDDRegion"/>
        /// </summary>
        /// <param name="owner">Owner of the instance</param>
        public SignalDDRegion(DragDropManagerBase owner)
            : base(owner)
        {
        }
        #endregion

        #region protected methods
        protected int SourceSignalCount
        {
            get
            {
                return m_SourceSignalCount;
            }
            set
            {
                m_SourceSignalCount = value;
            }
        }

        protected bool SourceIncludesAnalogSignal
        {
            get
            {
                return m_SourceIncludesAnalogSignal;
            }
            set
            {
                m_SourceIncludesAnalogSignal = value;
            }
        }

        protected bool SourceIncludesBinarySignal
        {
            get
            {
                return m_SourceIncludesBinarySignal;
            }
            set
            {
                m_SourceIncludesBinarySignal = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="PlotterSignalsDataObject"/> instance.
        /// </summary>
        public PlotterSignalsDataObject SignalsDataObject
        {
            get
            {
                return m_SignalsDataObject;
            }
            set
            {
                m_SignalsDataObject = value;
            }
        }

        /// <summary>
        /// Only while no payload is cached is e read and the flags recomputed; later calls skip e
        /// and reuse the cached object and flags.
        /// </summary>
        public override bool CanHandleRelevantData(DragEventArgs e)
        {
            if (this.SignalsDataObject == null)
            {
                // If GetData returns null, the cast yields null and the flags keep their old
                // values, so the next call tries again.
                this.SignalsDataObject = (PlotterSignalsDataObject)(((torneTec.Visualization.DragAndDrop.IClipboardDataContainer)e.Data).GetData("Plotter_Signals_Format"));
                UpdateRelevantSourceInfos();
            }

            return this.CanHandleRelevantData();
        }

        /// <summary>
        /// Marks the signals format as the one used; an exception, such as a failed cast of e.Data,
        /// is swallowed so the drop sequence continues.
        /// </summary>
        protected override void SetUsedFormat(DragEventArgs e)
        {
            try
            {
                ((torneTec.Visualization.DragAndDrop.IClipboardDataContainer)e.Data).SetUsedFormat("Plotter_Signals_Format");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds the signals to a new axis.
        /// </summary>
        protected void AddSignalsToNewAxes()
        {
            if (m_SignalsDataObject == null)
                return;

            // Both keys are read before anything is inserted and handed to the connection object
            // as the first new axis id and the first signal id on AXISID_LOGICANALYZER.
            int newAxisID = this.DragDropComAccess.GetNextAxisKey();
            // AXISID_LOGICANALYZER is the axis id used throughout this class for binary signals.
            int firstSignalid = this.DragDropComAccess.GetNextSignalKey(DragDropAccessManager.AXISID_LOGICANALYZER);
            // Rewinds the payload stream so the plotter reads the serialized signals from the
            // start.
            m_SignalsDataObject.UnmanagedStream.Seek(0, (int)SeekOrigin.Begin, System.IntPtr.Zero);

            this.PlotterConnectionObject.CreateVariableManagerListForDragAndDropForNewAxes(m_SignalsDataObject.VariableManagerList, newAxisID, firstSignalid);
            if (SourceIncludesBinarySignal)
            {
                // With binary signals present, each entry is added one at a time: binary ones to
                // axis AXISID_LOGICANALYZER and the rest each to a new axis.
                foreach (torneTec.Visualization.Instruments.Adapter.VariableManagerPlotter vmp in m_SignalsDataObject.VariableManagerList.Values)
                {
                    // Each call passes a count of 1 and the same stream, in VariableManagerList's
                    // enumeration order; three entries therefore mean three calls.
                    if (vmp.AxisID == DragDropAccessManager.AXISID_LOGICANALYZER)
                    {
                        this.DragDropComAccess.AddSignalsToExistingAxis(DragDropAccessManager.AXISID_LOGICANALYZER, 1, m_SignalsDataObject.UnmanagedStream);
                    }
                    else
                    {
                        this.DragDropComAccess.AddSignalsToNewAxes(1, m_SignalsDataObject.UnmanagedStream);
                    }
                }

            }
            else
            {
                // add all as new axes
                this.DragDropComAccess.AddSignalsToNewAxes(SourceSignalCount, m_SignalsDataObject.UnmanagedStream);
            }

            // Connections are loaded against the connection object's full variable-manager list,
            // from the stream position the insert calls left.
            DragDropManager.LoadConnectionsFromStream(this.PlotterConnectionObject.GetVariableManagerList(), m_SignalsDataObject.UnmanagedStream);
        }

        /// <summary>
        /// Adds the signals to existing axis.
        /// </summary>
        protected void AddSignalsToExistingAxis(int axisID)
        {
            if (m_SignalsDataObject != null)
            {
                // Set the stream position to 0
                m_SignalsDataObject.UnmanagedStream.Seek(0, (int)SeekOrigin.Begin, System.IntPtr.Zero);

                // First increment our signal id by one
                int signalID = this.DragDropComAccess.GetNextSignalKey(axisID);

                // Entries are created for axisID starting at signalID before the plotter reads the
                // stream, then all SourceSignalCount signals are appended by one call.
                this.PlotterConnectionObject.CreateVariableManagerListForDragAndDropForExistingAxis(m_SignalsDataObject.VariableManagerList, axisID, signalID);

                this.DragDropComAccess.AddSignalsToExistingAxis(axisID, SourceSignalCount, m_SignalsDataObject.UnmanagedStream);
                DragDropManager.LoadConnectionsFromStream(this.PlotterConnectionObject.GetVariableManagerList(), m_SignalsDataObject.UnmanagedStream);
            }
        }

        /// <summary>
        /// Unlike the add helpers, no new key is fetched: entries are created with the target's own
        /// signalID and the plotter replaces that signal from the stream.
        /// </summary>
        protected void ReplaceExistingSignal(int axisID, int signalID)
        {
            if (m_SignalsDataObject != null)
            {
                // Set the stream position to 0
                m_SignalsDataObject.UnmanagedStream.Seek(0, (int)SeekOrigin.Begin, System.IntPtr.Zero);

                this.PlotterConnectionObject.CreateVariableManagerListForDragAndDropForExistingAxis(m_SignalsDataObject.VariableManagerList, axisID, signalID);

                this.DragDropComAccess.ReplaceSignal(axisID, signalID, m_SignalsDataObject.UnmanagedStream);
                DragDropManager.LoadConnectionsFromStream(this.PlotterConnectionObject.GetVariableManagerList(), m_SignalsDataObject.UnmanagedStream);
            }
        }

        protected void AddSignalAtPosition(int axisID, int signalIDInsertPos, bool insertBefore)
        {
            if (m_SignalsDataObject != null)
            {
                // Set the stream position to 0
                m_SignalsDataObject.UnmanagedStream.Seek(0, (int)SeekOrigin.Begin, System.IntPtr.Zero);

                // First increment our signal id by one
                int signalID = this.DragDropComAccess.GetNextSignalKey(axisID);

                this.PlotterConnectionObject.CreateVariableManagerListForDragAndDropForExistingAxis(m_SignalsDataObject.VariableManagerList, axisID, signalID);

                // signalID is the next free key given to the new signal, while signalIDInsertPos
                // and insertBefore go straight to the plotter to place it relative to
                // signalIDInsertPos.
                this.DragDropComAccess.AddSignalAtPosition(axisID, signalID, signalIDInsertPos, insertBefore, m_SignalsDataObject.UnmanagedStream);
                DragDropManager.LoadConnectionsFromStream(this.PlotterConnectionObject.GetVariableManagerList(), m_SignalsDataObject.UnmanagedStream);
            }
        }

        /// <summary>
        /// Returns the count of signals (analog and binary) for given axis.
        /// </summary>
        /// <param name="axisID">The axis id</param>
        protected int GetSignalCountForAxis(int axisID)
        {
            return DragDropComAccess.GetSignalCountForAxis(axisID);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Recomputes the count and flags from the cached payload; when the payload or its list is
        /// null, the previous values are kept.
        /// </summary>
        private void UpdateRelevantSourceInfos()
        {
            if (SignalsDataObject != null && SignalsDataObject.VariableManagerList != null)
            {
                m_SourceIncludesBinarySignal = false;
                m_SourceIncludesAnalogSignal = false;
                // Every entry counts, including one with a negative signal id, which sets neither
                // flag.
                m_SourceSignalCount = SignalsDataObject.VariableManagerList.Count;

                foreach (torneTec.Visualization.Instruments.Adapter.VariableManagerPlotter vmp in SignalsDataObject.VariableManagerList.Values)
                {
                    // Axis AXISID_LOGICANALYZER marks a binary signal; a negative signal id is ignored.
                    if (vmp.AxisID == DragDropAccessManager.AXISID_LOGICANALYZER && vmp.SignalID >= 0)
                    {
                        m_SourceIncludesBinarySignal = true;
                    }

                    // Axis ids below 0, or at or above AXISID_XY_XSIGNAL, set no analog flag.
                    if (vmp.AxisID >= 0 && vmp.AxisID < DragDropAccessManager.AXISID_XY_XSIGNAL && vmp.SignalID >= 0)
                    {
                        m_SourceIncludesAnalogSignal = true;
                    }
                }
            }
        }

        /// <summary>
        /// Check if the current Drop Target instance is the same as the source of the drop signals object.
        /// </summary>
        protected bool IsSameInstrument
        {
            get
            {
                // Reads m_SignalsDataObject.SourceInfo directly, so a payload must already be
                // cached when this is evaluated.
                if (TargetInfo.PlotterID == m_SignalsDataObject.SourceInfo.PlotterID)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Check if the current drop target signal equals the source signal of the drop signal object.
        /// </summary>
        protected bool IsSameSignal
        {
            get
            {
                bool res = false;

                // Only a single-entry payload can match; with two or more entries the result is
                // false even if one of them sits at the target.
                if (m_SignalsDataObject != null && m_SignalsDataObject.VariableManagerList != null && m_SignalsDataObject.VariableManagerList.Count == 1)
                {
                    foreach (torneTec.Visualization.Instruments.Adapter.VariableManagerPlotter vmp in m_SignalsDataObject.VariableManagerList.Values)
                    {
                        // The plotter id is not compared here, so the binary region's
                        // SetDropEffect checks IsSameInstrument first.
                        if (vmp.SignalID == TargetInfo.SignalID && vmp.AxisID == TargetInfo.AxisID)
                        {
                            res = true;
                        }
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Check if the current drop target axis equals the source axis of the drop signal object.
        /// </summary>
        protected bool IsSameAxis
        {
            get
            {
                bool res = false;
                // IsSameInstrument is evaluated only after the axis ids match; both read
                // SourceInfo, so a cached payload is required.
                if (TargetInfo.AxisID == m_SignalsDataObject.SourceInfo.AxisID && IsSameInstrument)
                {
                    res = true;
                }
                return res;
            }
        }

        #endregion
    }

}
