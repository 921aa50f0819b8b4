using System;
using torneTec.Common.PropertyGrid;

namespace torneTec.Visualization.Instruments.Adapter
{

	/// <summary>
	/// <c>ScalingModeConstants</c> defines values that are used for scaling modes.
	/// </summary>
	/// <remarks>
	/// The members are convertible from and to strings using the static Parse functions in class <see cref="System.Enum"/>.
	/// </remarks>
	public enum ScalingModeConstants
	{
		/// <summary>
		/// Floating scaling with minimum value - If you enable this scaling mode,
		/// the plotter determines the minimum and maximum value(s) of the signals
		/// that are currently displayed in each axis (or overall scaling or local scaling mode).
		/// Axis scaling is set using these values, as long as it does not have a range that is too small.
		/// It uses the minimum values combined with the available measurement range as a basis for axis scaling.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_ScalingModeConstants_smcFloating", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		smcFloating = 0,

		/// <summary>
		/// Extended scaling. For more details please refer to help.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_ScalingModeConstants_smcExtended", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		smcExtended = 1,

		/// <summary>
		/// Fixed scaling - If you select this scaling mode, the owerall scaling,
		/// local scaling or axis scaling is set to its current minimum and maximum values
		/// and retains these values until you specify new values (position of axis and axis scaling is not changed).
		/// Signals that lie outside these values are scaled in accordance with the <see cref="ScalingModeConstants.smcExtended"/> mode.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_ScalingModeConstants_smcFixed", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		smcFixed = 2,
	}

	/// <summary>
	/// <c>XYDisplayModeConstants</c> defines values for displaing control state in different manner.
	/// </summary>
	/// <remarks>
	/// The members are convertible from and to strings using the static Parse functions in class <see cref="System.Enum"/>.
	/// </remarks>
	public enum XYDisplayModeConstants
	{
		/// <summary>
		/// Last mode
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_XYDisplayModeConstants_xydmLast", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		xydmLast = 0,

		/// <summary>
		/// Mean mode.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_XYDisplayModeConstants_xydmMean", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		xydmMean = 1,

		/// <summary>
		/// Maximum mode
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_XYDisplayModeConstants_xydmMax", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		xydmMax = 2,

		/// <summary>
		/// Minimum mode
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_XYDisplayModeConstants_xydmMin", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		xydmMin = 3,
	}

	/// <summary>
	/// <c>TriggerModeAxisModeConstantsReDef</c> specifies constants to be displayd in triger dialog and property grid.
	/// </summary>
	/// <remarks>
	/// The members are convertible from and to strings using the static Parse functions in class <see cref="System.Enum"/>.
	/// </remarks>
	public enum TriggerModeAxisModeConstantsReDef
	{
		/// <summary>
		/// Fixed mode
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_TriggerAxisMode_Fixed", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		tamFixed = 0,

		/// <summary>
		/// Extended mode
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_TriggerAxisMode_Extended", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		tamExtend = 1,

		/// <summary>
		/// Extended and auto reset mode
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_TriggerAxisMode_AutoScale", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		tamExtendedAutoReset = 2,
	}

	/// <summary>
	/// Defines the temporal resolution of a (stored) measurement.
	/// The fewer samples are displayed in the plotter the higher the temporal resolution and vice versa.
	/// If a measurement is displayed that contains more samples than the maximal samples to be displayed,
	/// then downsamling will be applied. In this case you can select whether you are interested in the
	/// last value in an downsampling interval the minimum, the maximum, both (minimum and maximum) or the mean.
	/// For LastX and XY-Plot you can select between last, mean, maximum and minimum.
	/// </summary>
	/// <remarks>
	/// The members are convertible from and to strings using the static Parse functions in class <see cref="System.Enum"/>.
	/// </remarks>
	public enum DownsamplingDisplayModeConstants
	{
		/// <summary>
		/// Specifies that a downsampling should be performed using the last value of the corresponding downsampling interval.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmLastIntervalValue", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		ddmLastIntervalValue = 0,
		/// <summary>
		/// Defines that a downsampling should be performed using the mean of the corresponding downsampling interval.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMean", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		ddmMean = 1,
		/// <summary>
		/// Defines that a downsampling should be performed using the maximum of the corresponding downsampling interval.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMax", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		ddmMax = 2,
		/// <summary>
		/// Defines that a downsampling should be performed using the minimum of the corresponding downsampling interval.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMin", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		ddmMin = 3,
		/// <summary>
		/// Defines that a downsampling should be performed using the minimum and the maximum of the corresponding downsampling interval.<br />
		/// NOTE: For each downsampling interval two values are traced. The display is nearly the same than using <c>ddmLastIntervalValue</c> 
		/// but all signal changes are visible. This is useful e.g. to check whether you have to enlarge the message or shorten 
		/// the plotter update time.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmMinMax", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		ddmMinMax = 4,
		/// <summary>
		/// Specifies that a downsampling should be performed using the last value of the corresponding downsampling interval.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_DownsamplingDisplayModeConstants_ddmLast", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		ddmLast = 5
	}

	/// <summary>
	/// Change notifications identify axes and signals by their order index and name the property
	/// that changed as a string.
	/// </summary>
	public delegate void SignalPropertyChangedEventHandler(int orderIndexAxis, int orderIndexSignal, string propertyIdentification);
	public delegate void SignalsPropertyChangedEventHandler(int orderIndex, string propertyIdentification);
	public delegate void AxisPropertyChangedEventHandler(int orderIndexAxis, string propertyIdentification);
	public delegate void AxesPropertyChangedEventHandler(string propertyIdentification);
	/// <summary>
	/// Binary signal change event handler.
	/// </summary>
	public delegate void BinarySignalChangedEventHandler(int orderIndexSignal, string propertyIdentification);
	/// <summary>
	/// Collection of binary signals change event handler.
	/// </summary>
	public delegate void BinarySignalsChangedEventHandler(string propertyIdentification);


	/// <summary>
	/// Format used for the axis tick labels. The numeric values are part of the contract with the
	/// plotter and must not be renumbered.
	/// </summary>
	public enum TicFormatConstants
	{
		/// <summary>
		/// Every LocalizableEnumDescription key must exist in the named resource file, or the
		/// display name cannot be resolved.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_TicFormatConstants_tfcStandard", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		tfcStandard = 0,
		[LocalizableEnumDescription("ENUM_MEMBER_TicFormatConstants_tfcExponential", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		tfcExponential = 1,
		[LocalizableEnumDescription("ENUM_MEMBER_TicFormatConstants_tfcScientific", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		tfcScientific = 2,
		[LocalizableEnumDescription("ENUM_MEMBER_TicFormatConstants_tfcHours", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		tfcHours = 3
	}

	/// <summary>
	/// The same as TicFormatConstants without tfcHours. The values match, so a value can be cast
	/// between the two enums.
	/// </summary>
	public enum TicFormatConstants_Lite
	{
		[LocalizableEnumDescription("ENUM_MEMBER_TicFormatConstants_tfcStandard", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		tfcStandard = 0,
		[LocalizableEnumDescription("ENUM_MEMBER_TicFormatConstants_tfcExponential", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		tfcExponential = 1,
		[LocalizableEnumDescription("ENUM_MEMBER_TicFormatConstants_tfcScientific", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		tfcScientific = 2,
	}

	/// <summary>
	/// Defines the connection type of data points.
	/// </summary>
	/// <remarks> The members are convertible from and to strings using the static Parse functions in class <see cref="System.Enum"/>.</remarks>
	public enum PointConnectionTypeConstants
	{
		/// <summary>
		/// No connection: Data points are not connected.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_PointConnectionTypeConstants_pctNone", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		pctNone = 0,
		/// <summary>
		/// Direct connection: Data points are directly connected via lines.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_PointConnectionTypeConstants_pctDirect", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		pctDirect = 1,
		/// <summary>
		/// Forward (evaluation style) staircase connection: Data points are connected using a forward staircase (evaluation) style.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_PointConnectionTypeConstants_pctStaircaseForward", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		pctStaircaseForward = 2,
		/// <summary>
		/// Backward (recording style) Staircase (recording style) connection: ata points are connected using a backward staircase (recording) style.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_PointConnectionTypeConstants_pctStaircaseBackward", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		pctStaircaseBackward = 3,
		/// <summary>
		/// Last mode.
		/// </summary>
		[LocalizableEnumDescription("ENUM_MEMBER_PointConnectionTypeConstants_pctLast", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
		pctLast = 4
	}

	/// <summary> 
	/// <c>PlotterAxisConstants</c>> defines values that are used to to specify an axis like a children of a LineGroup.
	/// </summary>
	/// <remarks>
	/// The members are convertible from and to strings using the static Parse functions in class <see cref="System.Enum"/>.
	/// </remarks>
	public enum PlotterAxisConstants
	{
		///<summary>
		/// Id for a Signal for XY-Plot. This Axis Id indicates that we insert a signal that should determine the X-axis for an XY-Plot.
		/// That means if the axis Y Axis ID has the value AXISID_XY_XSIGNAL you can add the signal as Signal to your XY-Plot.
		///</summary>
		AXISID_XY_XSIGNAL = 32766,
		///<summary>
		/// Id for a Signal for a logic anaylsis. This Axis Id indicates a signal for a logic analysis. If a plotter is initialized for a logic analysis it's automatically use this 
		/// AxisId if you add a new signal you can use it or not. If you don't use it the Plotter will overwrite it automatically on the first insert and there are no axes with the id.
		///</summary>
		AXISID_LOGICANALYZER = 32767
	}
}
