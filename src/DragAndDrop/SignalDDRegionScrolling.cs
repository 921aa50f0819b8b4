using System.Drawing;
using System.Windows.Forms;



using torneTec.Visualization.Instruments.Adapter;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
  /// <summary>
  /// Implements a drag and drop region for scrolling.
  /// </summary>
  /// <seealso cref="torneTec.Visualization.Instruments.Adapter.DragAndDrop.SignalDDRegion" />
  /// <satisfies>REQ-EIU_INSTR_DRAGDROP-3</satisfies>
  internal class SignalDDRegionScrolling : SignalDDRegion
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SignalDDRegionScrolling"/> class.
    /// </summary>
    /// <param name="owner">The drop target.</param>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-3</satisfies>
    public SignalDDRegionScrolling(DragDropManagerSignals owner)
      : base(owner)
    { }

    /// <summary>
    /// Called to check if the dragged data can possibly dropped into this instance of a drop target region.
    /// </summary>
    /// <returns>flag if the region can handle the current drag and drop data set</returns>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-3</satisfies>
    protected override bool CanHandleRelevantData()
    {
      // The scrolling region accepts any drag data, since it only scrolls and never inserts.
      return true;
    }

    /// <summary>
    /// Gets the visual representation of a drop.
    /// </summary>
    /// <param name="targetInfo">The information about the drop target to be used.</param>
    /// <returns>
    /// The calculated <see cref="Region"/> if applicable; otherwise: <c>null</c>.
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-3</satisfies>
    protected override Region GetHighlightRegion(DragDropInfo targetInfo)
    {
      // No highlight is drawn for scrolling.
      return null;
    }

    /// <summary>
    /// Gets the rectangle that represents the highlight area.
    /// </summary>
    /// <param name="targetInfo">The information about the drop target to be used.</param>
    /// <returns>
    /// The calculated <see cref="Rectangle"/> if the region can  
    /// be highlighted; otherwise: <see cref="Rectangle.Empty"/>.
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-3</satisfies>
    protected override Rectangle GetHighlightRectangle(DragDropInfo targetInfo)
    {
      return Rectangle.Empty;
    }

    #region Public Properties (2) 

    /// <summary>
    /// Gets the electronic dropregion.
    /// </summary>
    /// <value></value>
    /// <returns>The electronic drop region.</returns>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-3</satisfies>
    public override PlotterDropRegions DropRegion
    {
      get { return PlotterDropRegions.Scrolling; }
    }
    #endregion Public Properties

    #region Protected Methods (2) 

    /// <summary>
    /// Handles the dropping of data in form of <see cref="DragDropManagerBase.CopiedData"/>.
    /// </summary>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-3</satisfies>
    protected override void InsertClipboardElement()
    { }

    /// <summary>
    /// Sets the drop effect.
    /// </summary>
    /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-3</satisfies>
    protected override void SetDropEffect(DragEventArgs e)
    {
      // Signals scrolling instead of copy or move, so dropping here changes no data.
      e.Effect = DragDropEffects.Scroll;
    }
    #endregion Protected Methods

    #region Public Methods (1)

    /// <summary>
    /// Fills the context menu with commands matching this instance.
    /// </summary>
    /// <param name="toFill">The empty context menu to fill.</param>
    /// <param name="point">The mouse point that triggers the context menu.</param>
    /// <param name="e">The DragEventArgs of current drag operation for additional decisions.</param>
    /// <satisfies>REQ-EIU_INSTR_DRAGDROP-3</satisfies>
    public override void FillContextMenu(ref ContextMenuStrip toFill, Point point, DragEventArgs e)
    {}
    #endregion Public Methods
  }
}
