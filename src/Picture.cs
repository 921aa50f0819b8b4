using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;

using torneTec.Common.Automation.Enums;
using torneTec.Common.Automation;

namespace torneTec.Visualization.Instruments.Adapter
{
  /// <summary>
  /// This object provides functionalities to accomodate a picture in a visualization window.
  /// </summary>
  /// <seealso cref="torneTec.Visualization.Instruments.Adapter.IPictureCOM" />
  /// <seealso cref="System.IDisposable" />
  /// <satisfies>REQ-EIU_INSTR-22</satisfies>
	[TypeConverter(typeof(ExpandableObjectConverter))]
  public class Picture : IPictureCOM, IDisposable
  {
    private PlotterLib4.Picture RCW;

    /// <summary>
    /// Initializes a new instance of the <see cref="Picture"/> class.
    /// </summary>
    /// <param name="RCW">The RCW.</param>
    /// <satisfies>REQ-EIU_INSTR-22</satisfies>
    public Picture(PlotterLib4.Picture RCW)
    {
      this.RCW = RCW;
    }
    
    /// <summary>
    /// Gets or sets #xdoc picture style.
    /// </summary>
    /// <value>#xdoc picture style.</value>
    /// <exception cref="System.COMException">Object is invalid.</exception>
    /// <satisfies>REQ-EIU_INSTR-22</satisfies>
    public PictureStyleConstants Style
    {
      get
      {
        // Styles without a mapping below are reported as pscLeftTop.
        PictureStyleConstants ret = PictureStyleConstants.pscLeftTop;
        switch (RCW.Style)
        {
          case PlotterLib4.PictureStyleConstants.pscCenter:
            ret = PictureStyleConstants.pscCenter;
            break;
          case PlotterLib4.PictureStyleConstants.pscLeftTop:
            ret = PictureStyleConstants.pscLeftTop;
            break;
          case PlotterLib4.PictureStyleConstants.pscStretch:
            ret = PictureStyleConstants.pscStretch;
            break;
          case PlotterLib4.PictureStyleConstants.pscZoom:
            ret = PictureStyleConstants.pscZoom;
            break;
        }
        return ret;
      }
      set
      {
        // Values without a mapping leave the COM style unchanged.
        switch (value)
        {
          case PictureStyleConstants.pscCenter:
            RCW.Style = PlotterLib4.PictureStyleConstants.pscCenter;
            break;
          case PictureStyleConstants.pscLeftTop:
            RCW.Style = PlotterLib4.PictureStyleConstants.pscLeftTop;
            break;
          case PictureStyleConstants.pscStretch:
            RCW.Style = PlotterLib4.PictureStyleConstants.pscStretch;
            break;
          case PictureStyleConstants.pscZoom:
            RCW.Style = PlotterLib4.PictureStyleConstants.pscZoom;
            break;
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [visible].
    /// </summary>
    /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
    /// <exception cref="System.COMException">Object is invalid.</exception>
    /// <satisfies>REQ-EIU_INSTR-22</satisfies>
    public bool Visible
    {
      get
      {
        return RCW.Visible;
      }
      set
      {
        RCW.Visible = value;
      }
    }

    /// <summary>
    /// Gets or sets the path.
    /// </summary>
    /// <value>The path to the picture.</value>
    /// <satisfies>REQ-EIU_INSTR-22</satisfies>
    [Editor(typeof(OpenFileDialogUITypeEditor), typeof(UITypeEditor))]
    public String Path
    {
      get
      {
        return RCW.Path;
      }
      set
      {
        RCW.Path = value;
      }
    }

    /// <summary>
    /// Performs finalization.
    /// </summary>
    /// <satisfies>REQ-EIU_INSTR-18</satisfies>
    public virtual void Dispose()
    {
      // Loop until the reference count is zero so the COM picture is fully released.
      int refCount = Marshal.IsComObject(RCW) ? Marshal.ReleaseComObject(RCW) : 0;
      while (refCount > 0)
        refCount = Marshal.ReleaseComObject(RCW);
    }
  }
}
