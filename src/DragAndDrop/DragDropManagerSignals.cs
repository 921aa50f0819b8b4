/*
 * Plotter signal drag-and-drop manager. As a drag source it packs the selected signals and their
 * connections into one memory stream inside a PlotterSignalsDataObject, and after a Move drop it
 * deletes those signals from the plotter. As a drop target it folds helper regions into real ones
 * and picks a region handler that accepts the data. GetDataObject stores the dragged variable
 * managers in VariableManagersDragSource, which NotifyDropEffect reads later, so it must run
 * first.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Win32;

using torneTec.Visualization.DragAndDrop;
using torneTec.Common.Interop.Win32Native;
using torneTec.Common.VariableAccessLib;
using torneTec.PlotterLib4;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// The plotter signal manager class.
    /// </summary>
    public class DragDropManagerSignals : DragDropManagerBase
    {
        #region Constructors

        public DragDropManagerSignals(DragDropAccessManager owner) : base(owner)
        {
        }

        #endregion

        public override IClipboardDataBase GetDataObject()
        {
            var dataObj = new PlotterSignalsDataObject();
            if (dataObj != null)
            {
                DropTarget = null;
                IStream stream;
                // Creates a growable memory stream on a new HGLOBAL; the true flag frees that
                // memory when the stream is released.
                Ole32.CreateStreamOnHGlobal(IntPtr.Zero, true, out stream);
                dataObj.SourceInfo = SourceInfo;
                VariableManagersDragSource = PlotterConnectionObject.SelectedVariableManagerList;
                dataObj.VariableManagerList = VariableManagersDragSource;
                // Each signal is written to the stream in the list's enumeration order, and the
                // connections follow after all signals, so a reader must consume them in that same
                // order.
                foreach (VariableManagerPlotter variableManager in dataObj.VariableManagerList.Values)
                {
                    Owner.DragDropComAccess.GetSignal(variableManager.AxisID, variableManager.SignalID, stream);
                }
                Owner.SaveConnectionsToStream(VariableManagersDragSource, stream);
                dataObj.UnmanagedStream = stream;
            }
            return dataObj;
        }

        /// <summary>
        /// Returns null when the current region has no handler case and also when the chosen
        /// handler rejects the dragged data, so callers get only targets that can take the drop.
        /// </summary>
        protected override BaseDDRegion CreateRelevantDropTarget(System.Windows.Forms.DragEventArgs e)
        {
            BaseDDRegion ddRegion = null;

            switch (CurrentDropRegion)
            {
                case PlotterDropRegions.AnalogSignal:
                    ddRegion = new SignalDDRegionAnalogSignal(this);
                    break;
                case PlotterDropRegions.BinarySignal:
                    ddRegion = new SignalDDRegionBinarySignal(this);
                    break;
                case PlotterDropRegions.BinarySignalInsertBefore:
                    ddRegion = new SignalDDRegionBinarySignalInsertBefore(this);
                    break;
                case PlotterDropRegions.BinarySignalInsertAfter:
                    ddRegion = new SignalDDRegionBinarySignalInsertAfter(this);
                    break;
                case PlotterDropRegions.YAxis:
                    ddRegion = new SignalDDRegionYAxis(this);
                    break;
                case PlotterDropRegions.Scrolling:
                    ddRegion = new SignalDDRegionScrolling(this);
                    break;
                case PlotterDropRegions.GeneralArea:
                    ddRegion = new SignalDDRegionGeneral(this);
                    break;
                case PlotterDropRegions.ListBox:
                    ddRegion = new SignalDDRegionListBox(this);
                    break;
                case PlotterDropRegions.BinaryArea:
                    ddRegion = new SignalDDRegionBinaryArea(this);
                    break;
            }

            if (ddRegion != null && ddRegion.CanHandleRelevantData(e) == false)
            {
                ddRegion = null;
            }

            return ddRegion;
        }

        protected override string GetClipboardFormat()
        {
            return "Plotter_Signals_Format";
        }

        /// <summary>
        /// The two cursor-data areas become GeneralArea and the label and ticks areas become YAxis;
        /// every other region passes through unchanged.
        /// </summary>
        protected override PlotterDropRegions CurrentDropRegion
        {
            get
            {
                if (TargetInfo.DropRegion == PlotterDropRegions.YAxisLeftCursorDataArea ||
                    TargetInfo.DropRegion == PlotterDropRegions.YAxisRightCursorDataArea)
                {
                    // Above regions are only defined to provide an appropriate cursor.
                    return PlotterDropRegions.GeneralArea;
                }

                if (TargetInfo.DropRegion == PlotterDropRegions.YAxisLabelArea ||
                    TargetInfo.DropRegion == PlotterDropRegions.YAxisTicksArea)
                {
                    // Treat as the non defined y-axis area 
                    return PlotterDropRegions.YAxis;
                }

                return TargetInfo.DropRegion;
            }
        }

        /// <summary>
        /// Returns the same format string as GetClipboardFormat, or an empty string when
        /// ExistRelevantData is false, meaning nothing can be dragged from the current source.
        /// </summary>
        public override string GetAvailableDragFormat()
        {
            string format = "";

            if (ExistRelevantData)
            {
                format = "Plotter_Signals_Format";
            }

            return format;
        }

        /// <summary>
        /// Only a Move removes the source signals, using the managers captured by GetDataObject;
        /// any other effect leaves the plotter unchanged.
        /// </summary>
        public override void NotifyDropEffect(System.Windows.Forms.DragDropEffects effects)
        {
            if (effects == System.Windows.Forms.DragDropEffects.Move)
            {
                // Remove signals from source.
                foreach (VariableManagerPlotter vm in VariableManagersDragSource.Values)
                {
                    DragDropComAccess.DeleteSignal(vm.AxisID, vm.SignalID);
                }
            }
        }

        /// <summary>
        /// True when SourceInfo exists, its SignalID is not 32766, and either both IDs are
        /// non-negative or the drag started in the list box. Example: AxisID 0 with SignalID 3
        /// gives true; AxisID -1 from the list box gives true, but from the y-axis gives false.
        /// </summary>
        private bool ExistRelevantData
        {
            get
            {
                if (SourceInfo != null && SourceInfo.SignalID != 32766)
                {
                    if ((SourceInfo.AxisID >= 0 && SourceInfo.SignalID >= 0) ||
                        (SourceInfo.DropRegion == PlotterDropRegions.ListBox))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
