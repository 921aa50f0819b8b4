namespace torneTec.Visualization.Instruments.Adapter {
	using System.ComponentModel;
   using torneTec.Visualization.PropertyGrid;


	/// <summary>
	/// The SignalXYMode class is not supported yet.
	/// </summary>
   [TypeConverter(typeof(ExpandableObjectConverter))]
	public class SignalXYMode {

		/// <summary>
		/// Creates an instance of the SignalXYMode class.
		/// </summary>
		public SignalXYMode() {
		}
	}
}
