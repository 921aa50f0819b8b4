
/*
 * Identifies dragged plotter axis data by returning a fixed format name to the shared merger base.
 */
namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    internal class DragDataMergerAxis : DragDataMergerPlotterBase
    {
        public override string Format
        {
            get
            {
                return "Plotter_Axis_Format";
            }
        }
    }
}
