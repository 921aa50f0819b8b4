/*
 * Handles drops onto a plotter's trigger areas. The base manager asks this subclass for the
 * clipboard format it accepts and for a drop target that matches the current drop region.
 */
using torneTec.Visualization.Instruments.Adapter.DragAndDrop;
using System.Windows.Forms;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    internal class DragDropManagerTrigger : DragDropManagerBase
    {
        public DragDropManagerTrigger(DragDropAccessManager owner)
            : base(owner)
        {
        }

        protected override string GetClipboardFormat()
        {
            return "torneTec.Common.MeasurementConfiguration.IMeasurementDataObject";
        }

        protected override BaseDDRegion CreateRelevantDropTarget(DragEventArgs e)
        {
            BaseDDRegion region = null;
            switch (CurrentDropRegion)
            {
                case PlotterDropRegions.TriggerStart:
                    region = new TriggerDDRegionStartTrigger(this);
                    break;
                case PlotterDropRegions.TriggerStop:
                    region = new TriggerDDRegionStopTrigger(this);
                    break;
            }
            // Only the start and stop trigger regions yield a target. Any other region, or data
            // that the new region says it cannot handle, gives null, so no target is offered.
            if (region != null && !region.CanHandleRelevantData(e))
            {
                region = null;
            }
            return region;
        }
    }
}
