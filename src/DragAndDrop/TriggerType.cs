using System;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Layouter;
using System.Windows.Forms;
using torneTec.Visualization.Instruments.Adapter.DragAndDrop;


namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
	/// <summary>
	/// Type of a trigger added by dragging and dropping.
	/// </summary>
	public enum TriggerType
	{
		/// <summary>
		/// The values are fixed so they match the trigger region handling. Keep them stable.
		/// </summary>
		StartTrigger = 0,
		StopTrigger = 1
	}




}
