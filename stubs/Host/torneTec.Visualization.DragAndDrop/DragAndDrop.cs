// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.DragAndDrop types, only what the plug-in calls.
using System.Collections.Generic;
using System.Windows.Forms;

namespace torneTec.Visualization.DragAndDrop;

public interface IDragDataProvider
{
    IDragDataMerger CreateDragDataMerger(string format);
    string[] GetSupportedDragFormats();
    void InsertDragData(IDragDataMerger data);
}

public interface IDragDataMerger
{
    string Format { get; }
    void Append(object data);
    void MergeIntoDataObject(DataObject target);
    int DataCount { get; }
}

public interface IClipboardDataBase
{
    string Format { get; }
}

public interface IClipboardDataContainer
{
    object GetData(string format);
    void SetData(IClipboardDataBase data);
    void RegisterDragSource(string format, IContainerDragSource dragSource);
    void SetUsedFormat(string format);
    void SetUsedFormat(string format, DragDropEffects effect);
}

public interface IContainerDragSource
{
    void NotifyDropEffect(DragDropEffects effect);
}

// The host's drag data object: a WinForms DataObject that keeps the objects by format and the drag sources.
public class ClipboardDataContainer : DataObject, IClipboardDataContainer
{
    private readonly Dictionary<string, IContainerDragSource> dragSources = new Dictionary<string, IContainerDragSource>();

    public string UsedFormat { get; private set; }
    public DragDropEffects UsedEffect { get; private set; }

    public void SetData(IClipboardDataBase data) => SetData(data.Format, data);
    public void RegisterDragSource(string format, IContainerDragSource dragSource) => dragSources[format] = dragSource;
    public void SetUsedFormat(string format) => UsedFormat = format;
    public void SetUsedFormat(string format, DragDropEffects effect) { UsedFormat = format; UsedEffect = effect; }

    // Called by the host after the drag ended: tells the drag source of the used format the final effect.
    public void NotifyDragSource(DragDropEffects effect)
    {
        if (UsedFormat != null && dragSources.TryGetValue(UsedFormat, out IContainerDragSource source))
            source.NotifyDropEffect(effect);
    }
}
