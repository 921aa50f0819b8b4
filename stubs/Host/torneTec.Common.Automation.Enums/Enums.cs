// Host stand-in: plain replacement of the absent host program's torneTec.Common.Automation.Enums types, only what the plug-in calls.
namespace torneTec.Common.Automation.Enums;

// Member names from Signal.cs (vaLinear ... vaStepRight).
public enum PointConnectionTypeConstants { vaLinear, vaCubic, vaNoConnection, vaStepLeft, vaStepRight }

// No member is named by the plug-in; values come from the plotter control.
public enum PointStyleConstants { }

// No member is named by the plug-in; values are cast to and from VariableAccessLib's ValueConversionMode.
public enum SourceConvertedModeConstants { }

// No member is named by the plug-in; values pass through unchanged.
public enum SelectionBorderStyle { }

// The next four keep the numbering of the plug-in's own enums of the same names (Enums.cs); values are cast between them.
public enum XYDisplayModeConstants { xydmLast = 0, xydmMean = 1, xydmMax = 2, xydmMin = 3 }

public enum TicFormatConstants { tfcStandard = 0, tfcExponential = 1, tfcScientific = 2, tfcHours = 3 }

public enum ScalingModeConstants { smcFloating = 0, smcExtended = 1, smcFixed = 2 }

public enum DownsamplingDisplayModeConstants { ddmLastIntervalValue = 0, ddmMean = 1, ddmMax = 2, ddmMin = 3, ddmMinMax = 4, ddmLast = 5 }

// Member names from Picture.cs.
public enum PictureStyleConstants { pscLeftTop, pscCenter, pscStretch, pscZoom }
