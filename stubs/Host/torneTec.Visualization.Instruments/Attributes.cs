// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Instruments types, only what the plug-in calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using torneTec.Common.VariableAccessLib;

namespace torneTec.Visualization.Instruments;

[AttributeUsage(AttributeTargets.Class)]
public class InstrumentAttributes : Attribute
{
    public InstrumentAttributes(Type instrumentType) { }
    public bool CanRead { get; set; }
    public bool CanWrite { get; set; }
    public int DefaultWidth { get; set; }
    public int DefaultHeight { get; set; }
    public int DefaultPositionX { get; set; }
    public int DefaultPositionY { get; set; }
    public string DisplayNameResourceKey { get; set; }
    public string DescriptionResourceKey { get; set; }
    public bool Hidden { get; set; }
    public Type Icon { get; set; }
    public int MaxConnections { get; set; }
    public string Name { get; set; }
    public bool NeedsOwnLayout { get; set; }
    public Type RequiredArrayInstrument { get; set; }
    public bool SupportsBitVariables { get; set; }
    public bool SupportsIncrements { get; set; }
    public string UniqName { get; set; }
    public string DisplayName => UniqName ?? Name;
}

[AttributeUsage(AttributeTargets.Class)]
public class SupportedDisplayFormatsAttribute : Attribute
{
    public bool SupportsDisplayFormats { get; set; }
    public bool SupportsBin { get; set; }
    public bool SupportsDec { get; set; }
    public bool SupportsHex { get; set; }
}

[AttributeUsage(AttributeTargets.Class)]
public class SupportedDataTypeAttribute : Attribute
{
    public SupportedDataTypeAttribute(params DSTEnumSupportedDataType[] types) { }
}

[AttributeUsage(AttributeTargets.Class)]
public class VariableCharacteristicAttribute : Attribute
{
    public VariableCharacteristicAttribute(params VaVariableCharacteristicsConstants[] characteristics) { }
}

[AttributeUsage(AttributeTargets.Class)]
public class RequiredUDOsAttribute : Attribute
{
    public RequiredUDOsAttribute(string[] udoGuids) { }
}

[AttributeUsage(AttributeTargets.Class)]
public class InstrumentSupportsConvertedAttribute : Attribute
{
    public bool SupportsConverted { get; set; }
    public bool SupportsConvertedForVerbalConversion { get; set; }
}

public class InstrumentRootConverter : ExpandableObjectConverter { }

public class OpenFileDialogUITypeEditor : UITypeEditor { }

// Base of the drop-down editor controls.
public class UITypeEditorControlBase : UserControl
{
    public UITypeEditorControlBase(IWindowsFormsEditorService service) { Service = service; }
    protected IWindowsFormsEditorService Service { get; }
    public object SelectedValue { get; set; }
    protected object BackupValue { get; set; }
}

public interface IAutomationMainVariableSupport
{
    void ConnectMainVariable(object variable, VariableManagerBase variableManager);
}

public interface ILocalInstrumentContextMenu
{
    ContextMenuStrip GetLocalContextMenuDragDrop(Point point, DragEventArgs dragEventArgs);
}

// Colours are R + G*256 + B*65536; fonts are handed through as managed fonts.
public static class ConversionHelper
{
    public static Color ConvertUintToColor(uint color) =>
        Color.FromArgb((int)(color & 0xFF), (int)((color >> 8) & 0xFF), (int)((color >> 16) & 0xFF));

    public static uint ConvertColorToUint(Color color) => (uint)(color.R | (color.G << 8) | (color.B << 16));

    public static Font ConvertNativeFontToManagedFont(object nativeFont) => nativeFont as Font;

    public static Font ConvertManagedFontToNativeIFontDisp(Font font) => font;
}
