using System.Windows.Forms;

using torneTec.Visualization.DragAndDrop;
using System.ComponentModel;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
  /// <summary>
  /// Implements a base for data mergers for plotter drag and drop
  /// </summary>
  /// <seealso cref="torneTec.Visualization.DragAndDrop.IDragDataMerger" />
  /// <satisfies>REQ-EIU_INSTR_DRAGDROP-4</satisfies>
  public abstract class DragDataMergerPlotterBase : IDragDataMerger
  {
    /// <summary>
    /// Defines the format of the drag and drop data.
    /// </summary>
    /// <value>The format.</value>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-4</satisfies>
    public abstract string Format
    { get; }

    private DragDropManagerBase manager;

    /// <summary>
    /// Saves a data object which represents the to be dragged data.
    /// </summary>
    /// <param name="data">The to be dragged data.</param>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-4</satisfies>
    public void Append(object data)
    {
      // Any object that is not a DragDropManagerBase clears the stored manager, so only the last
      // call counts.
      manager = data as DragDropManagerBase;
    }

    /// <summary>
    /// Puts the previously saved dragged data into a new drag and drop data object.
    /// </summary>
    /// <param name="target">The drag and drop data object that is used to perform the drag and drop operation.</param>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-4</satisfies>
    public void MergeIntoDataObject(DataObject target)
    {
      IClipboardDataContainer dataContainer = target as IClipboardDataContainer;
      
      if (dataContainer != null)
      {
        // Assumes Append stored a manager; with none, GetDataObject is called on null.
        dataContainer.SetData(manager.GetDataObject());
        dataContainer.RegisterDragSource(Format, manager);
      }
    }

    /// <summary>
    /// Gets count of mergend data objects.
    /// </summary>
    /// <value>The data count.</value>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-4</satisfies>
    public int DataCount
    {
      get
      {
        // At most one object is merged, so the count is only 0 or 1.
        if (manager == null)
          return 0;
        return 1;
      }
    }
  }

  /// <summary>
  /// Implements a data Merger for Plotter Signal dragging
  /// </summary>
  /// <seealso cref="torneTec.Visualization.Instruments.Adapter.DragAndDrop.DragDataMergerPlotterBase" />
  /// <satisfies>REQ-EIU_INSTR_DRAGDROP-4</satisfies>
  internal class DragDataMergerSignal : DragDataMergerPlotterBase
  {
    /// <summary>
    /// Defines the format of the drag and drop data.
    /// </summary>
    /// <value>The format.</value>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-4</satisfies>
    public override string Format
    {
      // Format key under which the drag source is registered in the data object.
      get { return "Plotter_Signals_Format"; }
    }
  }




}
