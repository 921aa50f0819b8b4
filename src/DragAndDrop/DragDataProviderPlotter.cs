/*
 * Answers a drag source's questions for a plotter: which formats it can offer at the current
 * Position, which merger object to use for a chosen format, and which data to put into that
 * merger. Variable-information data is handled entirely by the owning adapter, while signal and
 * axis data come from the objects that DragDropAccessMgr reports. Both Position and
 * DragDropAccessMgr must be set before GetSupportedDragFormats, or the object path of
 * InsertDragData, is called.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using torneTec.Visualization.Layouter;
using torneTec.Visualization.DragAndDrop;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    internal class DragDataProviderPlotter : IDragDataProvider
    {
        private InstrumentCOMAdapterPlotter owner;

        private Point position;

        private DragDropAccessManager ddAccMgr;

        public DragDataProviderPlotter(InstrumentCOMAdapterPlotter ownerInit)
        {
            this.owner = ownerInit;
        }

        public Point Position
        {
            get { return this.position; }
            set { this.position = value; }
        }

        public DragDropAccessManager DragDropAccessMgr
        {
            get { return this.ddAccMgr; }
            set { this.ddAccMgr = value; }
        }


        #region IDragDataProvider Members

        /// <summary>
        /// Any format other than the three known strings yields null.
        /// </summary>
        public torneTec.Visualization.DragAndDrop.IDragDataMerger CreateDragDataMerger(string format)
        {
            IDragDataMerger result = null;

            if (format == "torneTec Variable Information")
            {
                result = this.owner.CreateDragDataMerger(format);
            }
            else if (format == "Plotter_Signals_Format")
            {
                result = new DragDataMergerSignal();
            }
            else if (format == "Plotter_Axis_Format")
            {
                result = new DragDataMergerAxis();
            }
            return result;
        }

        public string[] GetSupportedDragFormats()
        {
            List<string> supportedFormats = new List<string>();

            supportedFormats.Add("torneTec Variable Information");
            // The manager is queried at Position before its DragDropObjects are read;
            // InsertDragData reads that collection without making this call itself.
            this.DragDropAccessMgr.GetSourceInfo(this.Position);

            foreach (IPlotterDragDropObject obj in this.DragDropAccessMgr.DragDropObjects)
            {
                string format = obj.GetAvailableDragFormat();

                // Objects reporting an empty string offer nothing and are skipped; equal formats
                // from several objects are each added, so the array can hold duplicates.
                if (format != "")
                {
                    supportedFormats.Add(format);
                }
            }

            return supportedFormats.ToArray();
        }

        public void InsertDragData(IDragDataMerger data)
        {
            if( data.Format == "torneTec Variable Information")
            {
                this.owner.FillDataMerger(data);
            }
            else
            {
                // Every object whose format matches is appended, so several signals dragged
                // together accumulate in one merger.
                foreach (IPlotterDragDropObject obj in this.DragDropAccessMgr.DragDropObjects)
                {
                    string format = obj.GetAvailableDragFormat();
                    if (format == data.Format)
                    {
                        data.Append(obj);
                    }
                }
            }
        }

        #endregion
    }

}
