using System;
using torneTec.Common.PropertyGrid;

namespace torneTec.Visualization.Instruments.Adapter
{
	/// <summary>
	/// Specifies constants to be used to describe cursor grabbed state. 
	/// </summary>
	/// <remarks> The members are convertible from and to strings using the static Parse functions in class <see cref="System.Enum"/>.</remarks>
	public enum CursorGrabbedConstants
	{
		/// <summary>
		/// The grab state is a set of bit flags: left 1, top 2, right 4, bottom 8. Corners are the
		/// sums, for example top-left 3 and bottom-right 12.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_CursorGrabbedConstants_cgNone", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		cgNone = 0,
		[LocalizableEnumDescription("ENUM_MEMBER_CursorGrabbedConstants_cgLeft", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		cgLeft = 1,
		[LocalizableEnumDescription("ENUM_MEMBER_CursorGrabbedConstants_cgTop", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		cgTop = 2,
		[LocalizableEnumDescription("ENUM_MEMBER_CursorGrabbedConstants_cgTopLeft", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		cgTopLeft = 3,
		[LocalizableEnumDescription("ENUM_MEMBER_CursorGrabbedConstants_cgRight", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		cgRight = 4,
		/// <summary>
		/// The value 6 is top 2 plus right 4, so the numbers must stay as they are.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_CursorGrabbedConstants_cgTopRight", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		cgTopRight = 6,
		[LocalizableEnumDescription("ENUM_MEMBER_CursorGrabbedConstants_cgBottom", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		cgBottom = 8,
		[LocalizableEnumDescription("ENUM_MEMBER_CursorGrabbedConstants_cgBottomLeft", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		cgBottomLeft = 9,
		[LocalizableEnumDescription("ENUM_MEMBER_CursorGrabbedConstants_cgBottomRight", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		cgBottomRight = 12
	}

	/// <summary>
	/// Specifies constants to be used to describe cursor style.
	/// </summary>
	/// <remarks> The members are convertible from and to strings using the static Parse functions in class <see cref="System.Enum"/>.</remarks>
	public enum CursorStyleConstants
	{
		/// <summary>
		/// The values are passed through to the plotter, so do not renumber them.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_CursorStyleConstants_csNone", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		csNone = 0,
		[LocalizableEnumDescription("ENUM_MEMBER_CursorStyleConstants_csCrosshair", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		csCrosshair = 1,
		[LocalizableEnumDescription("ENUM_MEMBER_CursorStyleConstants_csDeltaX", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		csDeltaX = 2,
		[LocalizableEnumDescription("ENUM_MEMBER_CursorStyleConstants_csDeltaY", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		csDeltaY = 3,
		[LocalizableEnumDescription("ENUM_MEMBER_CursorStyleConstants_csDeltaXY", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		csDeltaXY = 4,
	}

	/// <summary>
	/// Describes cursor zoom state.
	/// </summary>
	/// <remarks> The members are convertible from and to strings using the static Parse functions in class <see cref="System.Enum"/>.</remarks>
	public enum ZoomStateConstants
	{
		/// <summary>
		/// The zoom states follow a two-click sequence: first point, then second point, and it ends
		/// accepted, cancelled or rejected.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_ZoomStateConstants_zscNone", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		zscNone = 0,
		[LocalizableEnumDescription("ENUM_MEMBER_ZoomStateConstants_zscGet1stPoint", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		zscGet1stPoint = 1,
		[LocalizableEnumDescription("ENUM_MEMBER_ZoomStateConstants_zscGet2ndPoint", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		zscGet2ndPoint = 2,
		[LocalizableEnumDescription("ENUM_MEMBER_ZoomStateConstants_zscAccepted", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		zscAccepted = 3,
		[LocalizableEnumDescription("ENUM_MEMBER_ZoomStateConstants_zscCancelled", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		zscCancelled = 4,
		[LocalizableEnumDescription("ENUM_MEMBER_ZoomStateConstants_zscRejected", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		zscRejected = 5
	}
}
