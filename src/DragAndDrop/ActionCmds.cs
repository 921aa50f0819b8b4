/*
 * Drag-and-drop commands for a plotter. Each signal command stores the target axis and signal ids,
 * plus a before/after flag for insertion, when it is built from a drop. On Execute it runs the
 * base step first and then passes those stored values to the handler it was given. AxisBaseCmd
 * only fixes the clipboard format string used for axis drags.
 */
using System.Windows.Forms;

using torneTec.Visualization.Instruments;
using torneTec.Visualization.DragAndDrop;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    public class ReplaceSignalCmd : SignalBaseCmd
    {
        private int m_AxisID;        
        private int m_SignalID;
        private ReplaceExistingSignalEventHandler m_FunctionToCall;
        
        public ReplaceSignalCmd(int axisID, int signalID, ReplaceExistingSignalEventHandler functionToCall, bool copy, DragEventArgs e)
            : base(copy,e)
        {
            this.m_AxisID = axisID;
            this.m_SignalID = signalID;
            this.m_FunctionToCall = functionToCall;
        }

        /// <summary>
        /// The base step runs before the handler; the handler is not checked for null, so a null
        /// one throws only here, when the command runs.
        /// </summary>
        public override void Execute()
        {
            base.Execute();
            this.m_FunctionToCall.Invoke(this.m_AxisID, this.m_SignalID);
        }
        
    }

    public abstract class AxisBaseCmd : BaseCmd
    {       
        public AxisBaseCmd(bool copy, DragEventArgs e)
            : base(copy, e)
        {

        }

        /// <summary>
        /// This is the same string DragDataProviderPlotter maps to DragDataMergerAxis, so the two
        /// must stay equal.
        /// </summary>
        protected override string GetClipboardFormat()
        {
            return "Plotter_Axis_Format";
        }
    }


    internal class AddSignalAtPositionCmd : SignalBaseCmd
    {
        private int m_AxisID;
        private int m_SignalID;
        private bool m_InsertBefore;
        private AddSignalAtPositionEventHandler m_FunctionToCall;

        public AddSignalAtPositionCmd(int axisID, int signalID, bool insertBefore, AddSignalAtPositionEventHandler functionToCall,  bool copy, DragEventArgs e)
            : base(copy,e)
        {          
            this.m_AxisID = axisID;            
            this.m_SignalID = signalID;
            this.m_InsertBefore = insertBefore;
            this.m_FunctionToCall = functionToCall;
        }

        /// <summary>
        /// The insertBefore flag is passed to the handler unchanged; this class gives it no meaning
        /// of its own.
        /// </summary>
        public override void Execute()
        {
           base.Execute();
           this.m_FunctionToCall.Invoke(this.m_AxisID,this.m_SignalID, this.m_InsertBefore);
        }


    }
}
