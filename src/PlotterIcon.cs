using System;

using System.Drawing;
using System.ComponentModel;
using torneTec.Visualization.Instruments;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Instruments.Adapter.Properties;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.Navigator.Adapter;

namespace torneTec.Visualization.Instruments.Adapter
{
	/// <summary>
	/// Instrument icon for the Plotter COM Interface.
	/// </summary>
	public class PlotterIcon : IInstrumentIcon, IDisposable
	{
		private Icon m_Icon;

		/// <summary>
		/// Initializes an instance of <see cref="PlotterIcon"/>
		/// </summary>
		public PlotterIcon()
		{
			// The icon comes from the resource accessor; Dispose destroys its handle, so it should
			// not be shared with other owners.
			this.m_Icon = Resources.PlotterInstrumentIcon_16;
		}

		#region IInstrumentIcon Members

		/// <summary>
		/// Get the instrument icon.
		/// </summary>
		[Browsable(false)]
		public System.Drawing.Icon Icon
		{
			get
			{
				return this.m_Icon;
			}
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Releases all resources associated with <see cref="Icon"/>
		/// </summary>
		public void Dispose()
		{
			// The native handle is destroyed before Dispose; a second call throws because m_Icon
			// is then null.
			Common.Interop.Win32Native.User32.DestroyIcon(m_Icon.Handle);
			m_Icon.Dispose();
			m_Icon = null;
		}

		#endregion

	}
}
