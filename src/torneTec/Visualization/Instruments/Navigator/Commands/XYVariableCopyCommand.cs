using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.Navigator.Adapter;
using torneTec.Common.VariableAccessLib;

namespace torneTec.Visualization.Instruments.Navigator.Commands
{
	/// <summary>
	/// Used to copy variables from XY signals into the clipboard.
	/// </summary>
	public class XYVariableCopyCommand : VariableCopyCommand
	{
		/// <summary>
		/// The variable list is built from this axis's XY signal, not from the instrument's own
		/// connected variables.
		/// </summary>
		private XAxis xAxis; //this is for use in the protected ConnectedVariableInfos property

		/// <summary>
		/// Creates an instance of <see cref="XYVariableCopyCommand"/>.
		/// </summary>
		/// <param name="xAxis">The x-axis containing the XY signal.</param>
		/// <param name="instrument">Instrument</param>
		public XYVariableCopyCommand(XAxis xAxis, Visualization.Instruments.InstrumentRoot instrument)
			: base(instrument)
		{
			this.xAxis = xAxis;
		}

		/// <summary>
		/// Returns the connected variables.
		/// </summary>
		protected override IVaVariableInfos ConnectedVariableInfos
		{
			get
			{
				// Null is returned whenever the manager, axis, XY signal or its variable manager
				// is missing, so callers must handle a null list.
				if (this.VariableAccessManager != null && this.xAxis != null
					&& this.xAxis.XYSignal != null && this.xAxis.XYSignal.MainVariableManager != null)
				{
					IVaVariableInfos retval = this.VariableAccessManager.CreateInstance(typeof(IVaVariableInfos).GUID) as IVaVariableInfos;

					// Only the main variable of the XY signal is added, so the list always has
					// exactly one entry.
					retval.Add(this.xAxis.XYSignal.MainVariableManager.GetMainVariableInfo());

					return retval;
				}

				return null;
			}
		}


		/// <summary>
        /// Overrides public base implementation.
		/// </summary>
		/// <param name="command">Command to test</param>
		/// <returns>true, if compatible, otherwise false</returns>
		public override bool IsCompatible(INavigatorCommand command)
		{
            // Only commands of exactly the base copy type count as compatible; other subclasses,
            // including this one, do not.
            if (null != command)
            {
                return (command.GetType() == typeof(VariableCopyCommand));
            }
            else
            {
                return base.IsCompatible(command);
            }
			
		}
	}
}
