using System.Windows.Forms;
using torneTec.Visualization.Instruments.ArrayInstruments;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.Layouter;

namespace torneTec.Visualization.Instruments.Adapter
{
	/// <summary>
	/// This class provides all functionality to open a dialog to edit some lists.
	/// </summary>
	public class OpenDialogButtonCell : torneTec.Visualization.PropertyGrid.OwnerDrawButtonCell
	{
		#region event handlers

		/// <summary>
		/// Is called, if there is a key press.
		/// </summary>
		/// <param name="e">The event information for a key press event.</param>
		public override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			// Only Return opens the dialog; other keys are left to the base cell.
			if(e.KeyCode == Keys.Return)
			{
				OpenDialogHandler();
			}
		}

		/// <summary>
		/// Is called, if there is a mouse press.
		/// </summary>
		/// <param name="e">The event information for a mouse press event.</param>
		public override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			// Any mouse button opens the dialog, after the base handling has run.
			OpenDialogHandler();
		}
		#endregion

		/// <summary>
		/// Opens a dialog to edit all show signals and axes.
		/// </summary>
		private void OpenDialogHandler()
		{
			if(PropertyHolder != null)
			{
				if(PropertyHolder.PropertyDescriptor != null)
				{
					// opening the dialogs depends on the property name
					string propertyDescName = PropertyHolder.PropertyDescriptor.Name;

					object reflectedObject = null;
					// Walks the reflected objects and stops at the first instrument that is the
					// main item of its container; if none matches, reflectedObject is left as the last
					// element, which may be null.
					for(int i = 0; i < PropertyHolder.ReflectedObjects.Length; i++)
					{
						reflectedObject = PropertyHolder.ReflectedObjects[i];	
						
						if (reflectedObject != null)
						{
							if (reflectedObject is InstrumentCore)
							{
								if ((reflectedObject as InstrumentCore).InstrumentContainer.MainItem.UniqueID == (reflectedObject as InstrumentCore).UniqueID)
									break;
							}
						}
					}

					// For the axes dialog the chosen object is expected to be a YAxes; any other
					// type opens nothing.
					YAxes axes = reflectedObject as YAxes;
					Plotter2InstrumentAdapter plotter;
					switch (propertyDescName)
					{
						case "AxesDialog":
							if (axes != null)
								axes.Owner.ShowSignalsAxesDialog(false, true, false);
							break;
						case "BinarySignalsDialog":
							// An array of plotters is accepted as well, in which case the dialog
							// opens for its selected child.
							plotter = reflectedObject as Plotter2InstrumentAdapter;
							if (plotter == null)
							{
								// When the array has no selected child of this type, the cast
								// yields null and nothing is shown.
								IPlotterArray plotterArray = reflectedObject as IPlotterArray;
								if (plotterArray != null)
									plotter = plotterArray.SelectedChild as Plotter2InstrumentAdapter;
							}
									
							if (plotter != null)
								plotter.ShowSignalsAxesDialog(true, false, true);
							break;
						case "AnalogSignalsDialog":
							plotter = reflectedObject as Plotter2InstrumentAdapter;
							if (plotter == null)
							{
								IPlotterArray plotterArray = reflectedObject as IPlotterArray;
								if (plotterArray != null)
									plotter = plotterArray.SelectedChild as Plotter2InstrumentAdapter;
							}

							if (plotter != null)
								plotter.ShowSignalsAxesDialog(true, true, false);
							break;
					}
				}
			}
		}
	}
}
