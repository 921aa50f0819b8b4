/*
 * Represents one plotter signal as a navigator item, and a plotter instrument as its own navigator
 * entry. The signal entry shows a colored icon and a fixed label, offers a delete command and
 * variable commands bound to the signal's variable manager, maps navigator selection onto the
 * signal's Selected flag and the plotter's selection, and forwards drag events to the plotter's
 * connection object with the signal attached. For multiple deletes, Deleting locks the plotter's
 * property change events and Deleted unlocks them and reinitializes the signal collection, so the
 * two calls must come as a pair. The plotter entry builds its child collection once and hands
 * selection to the instrument.
 */
using System;
using System.Windows.Forms;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.Instruments.Adapter.Navigator.Elements;
using torneTec.Visualization.Instruments.Navigator.Commands;

namespace torneTec.Visualization.Instruments.Adapter.Navigator
{
	public class PlotterSignalNavigatorInfo : PlotterConnectableNaviInfoBase, INavigatorDeleteSupport, INavigatorMultipleDeleteSupport
	{
		#region members - initialised
		private Signal owner;

		private SignalImageElement iconElem;
		private NavigatorItemTextElement textElem;
		#endregion


		#region ctor
		public PlotterSignalNavigatorInfo(Signal ownerInit, Plotter2InstrumentAdapter instrInit) : base(instrInit)
		{
			this.owner = ownerInit;

			// The icon starts in the signal's current color; later color changes reach the icon
			// only when ColorChanged copies them into FillColor.
			iconElem = new SignalImageElement(owner.Color);
			textElem = new NavigatorItemTextElement();

			textElem.Text = Properties.Resources.NAVI_DISPLAYNAME_Signal;
			textElem.ToolTipText = Properties.Resources.NAVI_DISPLAYNAME_Signal;
			iconElem.ToolTipText = Properties.Resources.NAVI_DISPLAYNAME_Signal;

			this.ElementsInternal.Add(iconElem);
			this.ElementsInternal.Add(textElem);

			
			// The delete command acts through this object's INavigatorDeleteSupport. The other
			// commands work on the signal's variable manager, and the paste command also receives
			// the signal itself.
			CommandsInternal.Add(new torneTec.Visualization.Instruments.Navigator.Commands.DeleteCommand(this));
			this.CommandsInternal.Add(new torneTec.Visualization.Instruments.Navigator.Commands.VariableCutCommand(owner.VariableManager));
			this.CommandsInternal.Add(new torneTec.Visualization.Instruments.Navigator.Commands.VariableCopyCommand(owner.VariableManager));

			CommandsInternal.Add(new torneTec.Visualization.Instruments.Navigator.Commands.SignalVariablePasteCommand(owner, owner.VariableManager));
			CommandsInternal.Add(new torneTec.Visualization.Instruments.Navigator.Commands.VariableDeleteCommand(owner.VariableManager));


			CommandsInternal.Add(new torneTec.Visualization.Instruments.Navigator.Commands.SelectInVariableBrowserCommand(owner.VariableManager));
			CommandsInternal.Add(new torneTec.Visualization.Instruments.Navigator.Commands.ShowVariableInfoCommand(owner.VariableManager));

			this.InitializeVarMgr(ownerInit.VariableManager);
		}
		#endregion


		#region NaviInfoBase Members
		public override bool IsHighlighted
		{
			get
			{
				// Highlighted only while the plotter instrument is selected and this signal is
				// marked selected.
				return PlotterInstrument.IsSelected() && (owner.Selected);
			}
		}

		public override void DeselectInternal()
		{
			owner.Selected = false;
		}

		public override void AddToSelection()
		{
			owner.Selected = true;
			PlotterInstrument.Select(true);
		}

		/// <summary>
		/// Select makes this the only selected signal and calls the plotter's Select with false,
		/// while AddToSelection only marks the signal and calls Select with true.
		/// </summary>
		public override void Select()
		{
			owner.SingleSelectSignal();
			PlotterInstrument.Select(false);
		}

		internal void ColorChanged()
		{
			iconElem.FillColor = owner.Color;

			// With no NotificationSink set, only the icon color changes and no navigator refresh
			// is requested.
			if (NotificationSink != null)
				this.NotificationSink.OnContentChanged();	// updates the navigator
		}
		#endregion


		#region DragDrop
		// this makes Drag and Drop for signals possible
		public override void OnDragEnter(DragEventArgs e)
		{
			// Each drag handler runs the base behavior first and then passes the event and this
			// signal on. ConnectionObjectInternal must be a PlotterConnectionObject, or the cast
			// throws.
			base.OnDragEnter(e);
			((PlotterConnectionObject)PlotterInstrument.ConnectionObjectInternal).OnSignalDragEnter(owner, e);
		}

		public override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			((PlotterConnectionObject)PlotterInstrument.ConnectionObjectInternal).OnSignalDragOver(owner, e);
		}

		/// <summary>
		/// Called when [drag drop].
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
		public override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			((PlotterConnectionObject)PlotterInstrument.ConnectionObjectInternal).OnSignalDragDrop(owner, e);
		}

		public override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave(e);
			((PlotterConnectionObject)PlotterInstrument.ConnectionObjectInternal).OnSignalDragLeave(owner, e);
		}
		#endregion


		#region INavigatorDeleteSupport Members
		void INavigatorDeleteSupport.Delete()
		{
			if (owner != null && owner.Signals != null)
			{
				// The signal is removed only when its collection's owner is valid. Otherwise
				// nothing is removed, and the plotter entry's child collection is just told to
				// refresh.
				if (owner.Signals.Owner.IsValid)
				{
					owner.Signals.Remove(owner);
				}
				else
				{
					// This ownership chain is the same one the Instrument property follows from
					// the signal collection up to the plotter adapter.
					INavigatorInfoAccess parent = owner.Signals.Owner.Owner.Owner;
					if (parent != null)
					{
						PlotterNavigatorInfo parentNaviInfo = parent.NavigatorInfo as PlotterNavigatorInfo;
						if ((parentNaviInfo != null) && (parentNaviInfo.ChildrenInternal != null) && (parentNaviInfo.ChildrenInternal.NotificationSink != null))
						{
							parentNaviInfo.ChildrenInternal.NotificationSink.OnCollectionChanged();
						}
					}
				}
			}
		}

		void INavigatorDeleteSupport.Deleted()
		{
		}

		void INavigatorDeleteSupport.Deleting()
		{
		}

		bool INavigatorDeleteSupport.IsDeletingPossible
		{
			get { return true; }
		}
		#endregion


		#region helper functions
		private Plotter2InstrumentAdapter Instrument
		{
			get
			{
				return owner.Signals.Owner.Owner.Owner;
			}
		}
		#endregion

		#region INavigatorMultipleDelete Members

		void INavigatorMultipleDeleteSupport.Deleted()
		{
			
				PlotterInstrument.LockPropertyChangeEvents = false;
				owner.Signals.ReInitCollection();            
		}

		void INavigatorMultipleDeleteSupport.Deleting()
		{
			
				PlotterInstrument.LockPropertyChangeEvents = true;
		 
		}

		#endregion
	}
	/// <summary>
	/// Navigator information of a plotter instrument.
	/// </summary>
	public class PlotterNavigatorInfo : torneTec.Visualization.Instruments.Navigator.ConnectableInstrumentNavigatorInfo
	{
		/// <param name="plotter"></param>
		public PlotterNavigatorInfo(Plotter2InstrumentAdapter plotter)
			: base(plotter)
		{
			// The collection is also kept in a field so that ChildrenInternal can reach its
			// NotificationSink, as the signal delete path does.
			childColl = new PlotterChildNaviInfoCollection(plotter);
			base.Children = childColl;
		}

		internal PlotterChildNaviInfoCollection ChildrenInternal
		{
			get
			{
				return childColl;
			}
		}

		#region members - initialised
		PlotterChildNaviInfoCollection childColl = null;
		#endregion

		#region overwritten  NaviInfoBase
		public override bool IsHighlighted
		{
			get
			{
				bool result = false;
				Plotter2InstrumentAdapter plotter = base.Instrument as Plotter2InstrumentAdapter;
				if (plotter != null)
				{
					// Inside a plotter array, the entry is highlighted only when the plotter's
					// InternalSelection is set and its parent is a selected InstrumentCore;
					// otherwise the base rule applies. A null or non-plotter instrument gives
					// false.
					result = (plotter.Parent is torneTec.Visualization.Instruments.ArrayInstruments.IPlotterArray) ? plotter.InternalSelection && (((plotter.Parent as torneTec.Visualization.Layouter.InstrumentCore) != null) && ((plotter.Parent as torneTec.Visualization.Layouter.InstrumentCore).IsSelected())) : base.IsHighlighted;
				}
				return result;
			}
		}

		/// <summary>
		/// Selection is passed to the instrument: Select(false) for a plain select, Select(true) to
		/// add, and Deselect to clear.
		/// </summary>
		public override void Select()
		{
			base.Instrument.Select(false);
		}

		public override void AddToSelection()
		{
			base.Instrument.Select(true);
		}

		public override void DeselectInternal()
		{
			base.Instrument.Deselect();
		}
		#endregion
	}
}
