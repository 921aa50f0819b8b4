/*
 * Exposes a plotter's synchronization settings from its settings wrapper as an object the property
 * grid can expand. Every property reads or writes the wrapper directly, with no caching,
 * validation or thread dispatch. The three time properties carry dependency bindings to the
 * identifier that SynchronizedEnabled declares as master. FirstVisibleTimeValue has no setter.
 */
using System.ComponentModel;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Visualization.Instruments.Adapter
{
	/// <summary>
	/// ExpandableObjectConverter lets the property grid show these properties as children of the
	/// owning property.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Sync
	{
		/// <summary>
		/// The constructor stores it without a null check, so a null wrapper fails only on the
		/// first property access.
		/// </summary>
		private torneTec.PlotterLib4.PlotterSettings RCW;
		/// <summary>
		/// Creates an instance of Sync
		/// </summary>
		/// <param name="RCW">Runtime callable wrapper of PlotterSettings of the plotter.</param>
		public Sync(torneTec.PlotterLib4.PlotterSettings RCW)
		{
			this.RCW = RCW;
		}
		/// <summary>
		/// obsolete, only deserialization of older projects
		/// </summary>
		[DependencyBindings("73B34897-FA57-4ea0-AA7A-BA5A727CC1E8", false)]
		[PropertyIdentifier("96871D68-327C-4e82-AFB3-0000C6D78AB8")]
		[SortOrder(300)]
		[LocalizableDisplayName("DISPLAY_NAME_Sync_FirstVisibleTimeValue", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[LocalizableDescription("DESCRIPTION_Sync_FirstVisibleTimeValue", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[HelpID(503316548)]
		public double FirstVisibleTimeValue
		{
			// Get-only, so this value can be read but never changed through this class.
			get
			{
				return this.RCW.FirstVisibleTimeValue;
			}
		}

		/// <summary>
		/// obsolete, only deserialization of older projects
		/// </summary>
		[DependencyBindings("73B34897-FA57-4ea0-AA7A-BA5A727CC1E8", false)]
		[SpinButtonIncrement(0.1, "3FFE0D35-AF24-4c8e-AFF9-C2AD94AB24B2", -1e+300, 1e+300)]
		[PropertyIdentifier("3FFE0D35-AF24-4c8e-AFF9-C2AD94AB24B2")]
		[SortOrder(200)]
		[LocalizableDisplayName("DISPLAY_NAME_Sync_LastVisibleTimeValue", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[LocalizableDescription("DESCRIPTION_Sync_LastVisibleTimeValue", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[HelpID(503316549)]
		public double LastVisibleTimeValue
		{
			get
			{
				return this.RCW.LastVisibleTimeValue;
			}
			set
			{
				// The setter itself does not enforce the -1e+300 to 1e+300 bounds named in the
				// attribute. Any double reaches the wrapper.
				this.RCW.LastVisibleTimeValue = value;
			}
		}


		/// <summary>
		/// obsolete, only deserialization of older projects
		/// </summary>
		[DependencyBindings("73B34897-FA57-4ea0-AA7A-BA5A727CC1E8", false)]
		[SpinButtonIncrement("96871D68-327C-4e82-AFB3-0000C6D78AB8", "39BE75C2-F7D0-41e5-BC9E-A0D824D2CDF2", -1e+300, 1e+300)]
        [PropertyIdentifier("39BE75C2-F7D0-41e5-BC9E-A0D824D2CDF2")]
        [SortOrder(100)]
		[LocalizableDisplayName("DISPLAY_NAME_Sync_VisibleTimeRange", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[LocalizableDescription("DESCRIPTION_Sync_VisibleTimeRange", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[HelpID(503316550)]
		public double VisibleTimeRange
		{
			get
			{
				return this.RCW.VisibleTimeRange;
			}
			set
			{
				// Written straight to the wrapper, with no check against the attribute's bounds.
				this.RCW.VisibleTimeRange = value;
			}
		}

		/// <summary>
		/// obsolete, only deserialization of older projects
		/// </summary>
        [DependencyMaster("73B34897-FA57-4ea0-AA7A-BA5A727CC1E8")]
		[LocalizableDisplayName("DISPLAY_NAME_Sync_SynchronizedEnabled", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[LocalizableDescription("DESCRIPTION_Sync_SynchronizedEnabled", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		[HelpID(503316551)]
		[SortOrder(400)]
		public bool SynchronizedEnabled
		{
			get
			{
				return this.RCW.SynchronizedEnabled;
			}
			set
			{
				// Written straight to the wrapper. This is the master named by the dependency
				// bindings on the three time properties.
				this.RCW.SynchronizedEnabled = value;
			}
		}

		
	}
}
