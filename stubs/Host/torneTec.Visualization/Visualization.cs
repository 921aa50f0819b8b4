// Host stand-in: plain replacement of the absent host program's torneTec.Visualization types, only what the plug-in calls.
using System;
using System.Linq;
using System.Windows.Forms;

namespace torneTec.Visualization;

public static class ContextMenuStripMerger
{
    // A new menu with the items of first, a separator if asked for, then the items of second.
    public static ContextMenuStrip Merge(ContextMenuStrip first, ContextMenuStrip second, bool separator)
    {
        if (first == null) return second;
        if (second == null) return first;
        ContextMenuStrip result = new ContextMenuStrip();
        result.Items.AddRange(first.Items.Cast<ToolStripItem>().ToArray());
        if (separator && result.Items.Count > 0 && second.Items.Count > 0)
            result.Items.Add(new ToolStripSeparator());
        result.Items.AddRange(second.Items.Cast<ToolStripItem>().ToArray());
        return result;
    }
}

[AttributeUsage(AttributeTargets.All)]
public class HelpIDAttribute : Attribute
{
    public HelpIDAttribute(int helpID) { HelpID = helpID; }
    public int HelpID { get; }
}

public class PropertyValueChangedEventArgs : EventArgs
{
    public PropertyValueChangedEventArgs(string propertyName) { PropertyName = propertyName; }
    public string PropertyName { get; }
}

public static class VisualizationFeatures
{
    // A full (editing) host, not a viewer.
    public static bool Full { get; set; } = true;
}
