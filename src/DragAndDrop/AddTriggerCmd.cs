/*
 * Defers adding a trigger of a stored type. It reports its own clipboard format for trigger data,
 * and Execute hands the stored type to the callback.
 */
using torneTec.Visualization.Instruments.Adapter.DragAndDrop;
using System.Windows.Forms;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    class AddTriggerCmd : BaseCmd
    {
        private AddTriggerEventHandler m_FunctionToCall;
        private TriggerType m_TriggerType;

        public AddTriggerCmd(AddTriggerEventHandler functionToCall, TriggerType triggerType, bool copy, DragEventArgs e) : base(copy, e)
        {
            m_FunctionToCall = functionToCall;
            m_TriggerType = triggerType;
        }
        protected override string GetClipboardFormat()
        {
            return "XDesk_Trigger_Format";
        }
        public override void Execute()
        {
            // Unlike the axis and signal commands, this Execute does not call the base Execute;
            // only the callback runs.
            m_FunctionToCall(m_TriggerType);
        }
    }
}
