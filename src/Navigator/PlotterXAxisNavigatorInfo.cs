using System;
using System.Windows.Forms;
using torneTec.Visualization.Instruments.Navigator.Commands;
using torneTec.Visualization.Instruments.Adapter.Properties;
using torneTec.Visualization.Layouter;
using torneTec.Visualization.Navigator;

namespace torneTec.Visualization.Instruments.Adapter.Navigator
{
	/// <summary>
	/// This class is used as general information for an navigator item of an x axis.
	/// </summary>
	public class PlotterXAxisNavigatorInfo : PlotterConnectableNaviInfoBase
	{
		private bool varMgrInitialized = false;
		private XAxis owner = null;
		private NavigatorItemImageElement iconElem = null;
		private NavigatorItemTextElement textElem = null;

		/// <summary>
		/// The base receives the axis owner, so ownerInit must not be null.
		/// </summary>
		public PlotterXAxisNavigatorInfo(XAxis ownerInit) : base(ownerInit.Owner)
		{
			owner = ownerInit;

			this.iconElem = new NavigatorItemImageElement();
			this.textElem = new NavigatorItemTextElement();

			this.iconElem.Image = Resources.XAxis;
			this.iconElem.EnableAlertOverlay = true;
			this.textElem.Text = Resources.NAVI_DISPLAYNAME_XAxis;

			this.textElem.ToolTipText = Resources.NAVI_DISPLAYNAME_XAxis;
			this.iconElem.ToolTipText = Resources.NAVI_DISPLAYNAME_XAxis;

			base.ElementsInternal.Add(this.iconElem);
			base.ElementsInternal.Add(this.textElem);

			// Cut, copy, paste and delete act on this axis within the plotter instrument.
			this.CommandsInternal.Add(new XYVariableCutCommand(this.owner, PlotterInstrument));
			this.CommandsInternal.Add(new XYVariableCopyCommand(this.owner, PlotterInstrument));
			this.CommandsInternal.Add(new XYVariablePasteCommand(this.owner, this.PlotterInstrument));
			this.CommandsInternal.Add(new XYVariableDeleteCommand(this.owner, this.PlotterInstrument));

			// add VariableProvider dependent instances
			this.CommandsInternal.Add(new SelectInVariableBrowserCommand(null));
			// The two browser commands start without a variable manager; InitializeVarManager
			// supplies it later.
			this.CommandsInternal.Add(new ShowVariableInfoCommand(null));

			// Set again here so the first InitializeVarManager call always performs the full
			// setup.
			this.varMgrInitialized = false;
		}

		/// <summary>
		/// Deselect this item.
		/// </summary>
		public override void DeselectInternal()
		{
		}

		/// <summary>
		/// Add this axis to the current selection.
		/// </summary>
		public override void AddToSelection()
		{
			((InstrumentCore)owner.Owner).Select(true);
		}

		/// <summary>
		/// Select the corresponding item.
		/// </summary>
		public override void Select()
		{
			((InstrumentCore)owner.Owner).Select(false);
		}

		/// <summary>
		/// The first call in XY mode wires the main variable manager into every variable command and
		/// the item; other calls only refresh the content. Both paths notify the sink when one is attached.
		/// </summary>
		internal void InitializeVarManager()
		{
			if (!varMgrInitialized && owner.XYSignal != null)
			{
				// The flag is set before the work, so a reentrant call takes the refresh path
				// instead of wiring twice.
				varMgrInitialized = true;

				foreach (INavigatorCommand cmd in CommandsInternal)
				{
					// One command can match more than one of these casts; each match gets the same
					// manager.
					Instruments.Navigator.Commands.VariableCommandBase varCmd = cmd as Instruments.Navigator.Commands.VariableCommandBase;
					if (varCmd != null)
						varCmd.VariableManager = owner.XYSignal.MainVariableManager;

					Instruments.Navigator.Commands.SelectInVariableBrowserCommand sel = cmd as Instruments.Navigator.Commands.SelectInVariableBrowserCommand;
					if (sel != null)
						sel.VariableManager = owner.XYSignal.MainVariableManager;

					Instruments.Navigator.Commands.ShowVariableInfoCommand sVI = cmd as Instruments.Navigator.Commands.ShowVariableInfoCommand;
					if (sVI != null)
						sVI.VariableManager = owner.XYSignal.MainVariableManager;
				}

				// Runs after the commands are wired, so the content update already sees a complete
				// command set.
				InitializeVarMgr(owner.XYSignal.MainVariableManager);
				if (NotificationSink != null)
					NotificationSink.OnContentChanged();
			}
			else
			{
				this.UpdateContent();
				if(NotificationSink != null)
					this.NotificationSink.OnContentChanged();
			}
		}

		/// <summary>
		/// Checks wether a command of the given command type exists.
		/// </summary>
		/// <param name="match">The command type to look for.</param>
		/// <returns>true if a command of the given type exists, otherwise false</returns>
		private bool ExistsCommandType(Type match)
		{
			// Returns false for every type.
			return false;
		}

		#region Drag and drop events

		/// <summary>
		/// Is called when a drag and drop action enters the window.
		/// </summary>
		/// <param name="e">Information about the occurred drag and drop event.</param>
		public override void OnDragEnter(DragEventArgs e)
		{
			// Every drag event runs the base first and is then forwarded with this axis to the
			// plotter's connection object; that cast fails if the instrument is not a
			// ConnectableInstrument with a PlotterConnectionObject.
			base.OnDragEnter (e);
			((PlotterConnectionObject)((ConnectableInstrument)this.PlotterInstrument).ConnectionObjectInternal).OnXAxisDragEnter(this.owner, e);
		}

		/// <summary>
		/// Is called when a drag and drop action is over the window.
		/// </summary>
		/// <param name="e">Information about the occurred drag and drop event.</param>
		public override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			((PlotterConnectionObject)((ConnectableInstrument)this.PlotterInstrument).ConnectionObjectInternal).OnXAxisDragOver(this.owner, e);
		}

		/// <summary>
		/// Is called when a drag and drop action dropped in the window.
		/// </summary>
		/// <param name="e">Information about the occurred drag and drop event.</param>
		public override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			((PlotterConnectionObject)((ConnectableInstrument)this.PlotterInstrument).ConnectionObjectInternal).OnXAxisDragDrop(this.owner, e);
		}

		/// <summary>
		/// Is called when a drag and drop action leaves the window.
		/// </summary>
		/// <param name="e">Information about the occurred drag and drop event.</param>
		public override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave(e);
			((PlotterConnectionObject)((ConnectableInstrument)this.PlotterInstrument).ConnectionObjectInternal).OnXAxisDragLeave(this.owner, e);
		}
		#endregion
	}
}
