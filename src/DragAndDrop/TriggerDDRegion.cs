using System.Collections.Generic;
using torneTec.Visualization.Instruments.Adapter.DragAndDrop;
using torneTec.Visualization.Instruments.Adapter.Navigator.Elements;
using torneTec.Visualization.Instruments.DragAndDrop;
using MeasurementConfiguration = torneTec.Common.MeasurementConfiguration;
using System;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Base class containing trigger specific functionality
    /// </summary>
    public abstract class TriggerDDRegion : BaseDDRegion
    {
        /// <summary>
        /// Filled lazily from the first trigger of the dragged measurement object and kept for
        /// later drag events of the same region.
        /// </summary>
        private List<MeasurementConfiguration.ITrigger> m_DataObjectTriggers;
        protected abstract bool CanHandleRelevantData();

        /// <summary>Constructor</summary>
        public TriggerDDRegion(DragDropManagerBase owner)
            : base(owner)
        { }

        /// <summary>
        /// Returns the Measurement triggers
        /// </summary>
        public List<MeasurementConfiguration.ITrigger> DataObjectTriggers
        {
            get { return m_DataObjectTriggers; }
            set { m_DataObjectTriggers = value; }
        }

        /// <summary>Set Copy as effect</summary>
        /// <param name="e">Drag event</param>
        protected override void SetDropEffect(System.Windows.Forms.DragEventArgs e)
        {
            SetModifiedEffect(e, System.Windows.Forms.DragDropEffects.Copy, false, false);
        }

        /// <summary>
        /// Does not have to be implemented for trigger.
        /// </summary>
        /// <param name="e">Drag event</param>
        protected override void SetUsedFormat(System.Windows.Forms.DragEventArgs e)
        {
        }

        /// <summary>
        /// Returns true if the conditions for triggers were met. 
        /// Intended for Header Information in Chart/Layouter.
        /// </summary>
        /// <param name="e">Drag event</param>
        /// <returns>True or false</returns>
        public override bool CanHandleRelevantData(System.Windows.Forms.DragEventArgs e)
        {
            // Triggers are read only once, when the list is still null. If the object has no
            // triggers, the list stays null and the next drag event tries again.
            if (this.DataObjectTriggers == null)
            {
                if (this.DragDropManager.MeasurementAccess.SupportsClipboardObject(e))
                {
                    MeasurementConfiguration.ITriggers triggers = this.DragDropManager.MeasurementAccess.GetMeasurementDataObject(e).Triggers;
                    if (triggers != null && triggers.Count > 0)
                    {
                        this.DataObjectTriggers = new List<MeasurementConfiguration.ITrigger>();
                        this.DataObjectTriggers.Add(triggers.Item(0));
                    }
                }
            }
            return CanHandleRelevantData();
        }

        /// <summary>
        /// Does not use the standard highlight region
        /// </summary>
        /// <returns>False</returns>
        protected override bool UseStandardHighlightRegion()
        {
            return false;
        }

        /// <summary>
        /// Add trigger via drag and drop
        /// </summary>
        /// <param name="type">Trigger type to be added</param>
        public void AddTrigger(TriggerType type)
        {
            // Only the first dragged trigger is applied. Any exception is swallowed, including the
            // one thrown when DataObjectTriggers is null.
            try
            {
                if (type == TriggerType.StartTrigger)
                {
                    DragDropManager.DragDropComAccess.SetStartTrigger(DataObjectTriggers[0]);
                }
                else if (type == TriggerType.StopTrigger)
                {
                    DragDropManager.DragDropComAccess.SetStopTrigger(DataObjectTriggers[0]);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
