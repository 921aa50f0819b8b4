/*
 * Stores a target axis ID, drop region and callback so an axis insertion can be kept, for example
 * in a menu item's Tag, and run later by Execute.
 */
using System.Windows.Forms;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Command to add an axis.
    /// </summary>
    public class AddAxisCmd : AxisBaseCmd
    {
        private int m_AxisID;
        private PlotterDropRegions m_Region;
        private AddNewAxisEventHandler m_FunctionToCall;

        public AddAxisCmd(int axisID, PlotterDropRegions region, AddNewAxisEventHandler functionToCall, bool copy, DragEventArgs e) : base(copy, e)
        {
            m_AxisID = axisID;
            m_Region = region;
            m_FunctionToCall = functionToCall;
        }

        public override void Execute()
        {
            // The base step runs first, and the callback is reached only if it returns without
            // throwing.
            base.Execute();
            m_FunctionToCall(m_AxisID, m_Region);
        }
    }
}
