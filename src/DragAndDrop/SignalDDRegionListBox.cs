/*
 * List box drop target for signals: it keeps all handling of the general signal region and reports
 * only ListBox as its region.
 */
namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    using torneTec.Visualization.DragAndDrop;

    internal class SignalDDRegionListBox : SignalDDRegionGeneral
    {
        public SignalDDRegionListBox(DragDropManagerSignals owner)
            : base(owner)
        {
        }

        public override PlotterDropRegions DropRegion
        {
            get { return PlotterDropRegions.ListBox; }
        }
    }
}
