using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.Visualization.Instruments.Adapter
{
	/// <summary>
	/// Internal helper object that provides some not really important properties.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class PlotterInternals : IDisposable
	{
		#region members - initialised
		private torneTec.PlotterLib4.PlotterInternals RCW;
		#endregion
		
		
		#region ctor, dtor, dispose
		/// <summary>
		/// Initializes a new instance of the <see cref="PlotterInternals"/> class.
		/// </summary>
		/// <param name="RCW">A native RCW (runtime callables wrapper).</param>
		public PlotterInternals(torneTec.PlotterLib4.PlotterInternals RCW)
		{
			// The wrapper is kept as given and this object takes over its release in Dispose, so
			// the caller should not release it as well.
			this.RCW = RCW;
		}


		// Teardown an object made accessible via COM Interop
		// by releasing its runtime callable wrapper at the reference count level ..
		public virtual void Dispose()
		{
			// ReleaseComObject returns the remaining reference count of the wrapper, so the loop
			// repeats until it reaches zero and the native object is freed however many times the
			// wrapper was handed out.
			int count = Marshal.IsComObject(RCW) ? Marshal.ReleaseComObject(RCW) : 0;
			while (count > 0)
			{
				count = Marshal.ReleaseComObject(RCW);
			}
		}
		#endregion


		#region properties - not initialised
		/// <summary>
		/// Property LastVisibleValueEditable
		/// </summary>
		[Browsable(false)]
		public bool LastVisibleValueEditable
		{
			get
			{
				// Read straight through to the native object on every access, so the value always
				// reflects the plotter's current state.
				return RCW.LastVisibleValueEditable;
			}
			// No Setter required!
		}
		#endregion

    }
}
