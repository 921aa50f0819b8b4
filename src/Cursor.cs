using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Visualization.Automation;
using torneTec.Visualization.Automation.Internal;

using torneTec.Common.Automation;


namespace torneTec.Visualization.Instruments.Adapter
{
  /// <summary>
  /// Availabel <see cref="PointConnectionType"/>s and 
  /// specifies if the point connection type is applied in XY mode or not.
  /// </summary>
  /// <satisfies>REQ-EIU_INSTR-1</satisfies>
  public struct PCT
  {
    /// <summary>
    /// Value type: copies are independent, so changing PointConnectionType on a copy does not
    /// affect the original.
    /// </summary>
    private bool m_XYMode;
    private PointConnectionTypeConstants m_Pct;

    /// <summary>
    /// Initializes a new instance of the <see cref="PCT"/> struct.
    /// </summary>
    /// <param name="pct">The <see cref="PointConnectionType"/></param>
    /// <param name="xyMode">if set to <c>true</c> [xy mode].</param>
    /// <satisfies>REQ-EIU_INSTR-1</satisfies>
    public PCT(PointConnectionTypeConstants pct, bool xyMode)
    {
      m_Pct = pct;
      m_XYMode = xyMode;
    }

    /// <summary>
    /// Gets the PointConnectionType.
    /// </summary>
    /// <value>The <see cref="PointConnectionTypeConstants"/>.</value>
    /// <satisfies>REQ-EIU_INSTR-1</satisfies>
    public PointConnectionTypeConstants PointConnectionType
    {
      get
      {
        return m_Pct;
      }
      set
      {
        m_Pct = value;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the point connection type is applied in XY mode
    /// </summary>
    /// <value>
    ///   <c>true</c> if [XY mode enabled]; otherwise, <c>false</c>.
    /// </value>
    /// <satisfies>REQ-EIU_INSTR-1</satisfies>
    public bool XYModeEnabled
    {
      get
      {
        return m_XYMode;
      }
    }

    /// <summary>
    /// The plotter's value for a connection type, in the order both enums list them.
    /// </summary>
    public static PlotterLib4.PointConnectionTypeConstants ToPlotter(PointConnectionTypeConstants pct)
    {
      switch (pct)
      {
        case PointConnectionTypeConstants.pctNone:
          return PlotterLib4.PointConnectionTypeConstants.vaNoConnection;
        case PointConnectionTypeConstants.pctStaircaseForward:
          return PlotterLib4.PointConnectionTypeConstants.vaStepLeft;
        case PointConnectionTypeConstants.pctStaircaseBackward:
          return PlotterLib4.PointConnectionTypeConstants.vaStepRight;
        default:
          return PlotterLib4.PointConnectionTypeConstants.vaLinear;
      }
    }

    /// <summary>
    /// Returns the <see cref="String"/> value as formatted output.
    /// </summary>
    /// <returns>
    /// a <see cref="String"/> value like in dataset file,...
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_CURSOR-3</satisfies>
    public override String ToString()
    {
      // A member not listed below yields an empty string rather than throwing.
      String pctValue = String.Empty;
      switch (m_Pct)
      {
        case PointConnectionTypeConstants.pctDirect:
          pctValue = Properties.Resources.ENUM_MEMBER_PointConnectionTypeConstants_pctDirect;
          break;
        case PointConnectionTypeConstants.pctStaircaseForward:
          pctValue = Properties.Resources.ENUM_MEMBER_PointConnectionTypeConstants_pctStaircaseForward;
          break;
        case PointConnectionTypeConstants.pctStaircaseBackward:
          pctValue = Properties.Resources.ENUM_MEMBER_PointConnectionTypeConstants_pctStaircaseBackward;
          break;
        case PointConnectionTypeConstants.pctNone:
          pctValue = Properties.Resources.ENUM_MEMBER_PointConnectionTypeConstants_pctNone;
          break;
      }

      return pctValue;
    }
  }

  /// <summary>
  /// Indexed properties
  /// </summary>
  /// <seealso cref="System.IDisposable" />
  /// <satisfies>REQ-EIU_INSTR_INDICEDPROPERTIES-5</satisfies>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class IndicedProperty : IDisposable
  {
    /// <summary>
    /// Wrapper of the COM indexed property; Dispose releases it completely, so this instance must
    /// not be used afterwards.
    /// </summary>
    private PlotterLib4.IndicedProperty RCW;

    /// <summary>
    /// Initializes a new instance of the <see cref="IndicedProperty"/> class.
    /// </summary>
    /// <param name="RCW">The COM Object</param>
    /// <satisfies>REQ-EIU_INSTR_INDICEDPROPERTIES-2</satisfies>
    public IndicedProperty(PlotterLib4.IndicedProperty RCW)
    {
      this.RCW = RCW;
    }
    
		/// <summary>
		/// Returns information about an indexed property by index.
    /// </summary>
    /// <param name="Dispid">The memeber ID.</param>
    /// <param name="IndexCount">The index count.</param>
    /// <param name="Indices">The indices.</param>
    /// <returns>
    /// Information about an indexed property by index
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_INDICEDPROPERTIES-2</satisfies>
    public int GetElementCountByOrderIndex(int Dispid, int IndexCount, ref int Indices)
    {
      // Passed straight through; Indices is by reference so the COM side can read the index array
      // starting at this element and may write back into it.
      return RCW.GetElementCountByOrderIndex(Dispid, IndexCount, ref Indices);
    }
    
		/// <summary>
		/// Returns information about an indexed property by index.
    /// </summary>
    /// <param name="Dispid">The memeber ID.</param>
    /// <param name="IndexCount">The index count.</param>
    /// <param name="Indices">The indices.</param>
    /// <returns>
    /// Information about an indexed property by index
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_INDICEDPROPERTIES-2</satisfies>
    public int GetKeyByOrderIndex(int Dispid, int IndexCount, ref int Indices)
    {
      return RCW.GetKeyByOrderIndex(Dispid, IndexCount, ref Indices);
    }

		/// <summary>
    /// Returns information about an indexed property by index.
    /// </summary>
    /// <param name="Dispid">The memeber ID.</param>
    /// <param name="IndexCount">The index count.</param>
    /// <param name="Indices">The indices.</param>
    /// <returns>
    /// Information about an indexed property by index
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_INDICEDPROPERTIES-2</satisfies>
    public String GetUniqueNameByOrderIndex(int Dispid, int IndexCount, ref int Indices)
    {
      return RCW.GetUniqueNameByOrderIndex(Dispid, IndexCount, ref Indices);
    }

		/// <summary>
    /// Returns information about an indexed property by index.
    /// </summary>
    /// <param name="Dispid">The memeber ID.</param>
    /// <param name="IndexCount">The index count.</param>
    /// <param name="Indices">The indices.</param>
    /// <returns>
    /// Information about an indexed property by index
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_INDICEDPROPERTIES-2</satisfies>
    public String GetUniqueNameByKey(int Dispid, int IndexCount, ref int Indices)
    {
      return RCW.GetUniqueNameByKey(Dispid, IndexCount, ref Indices);
    }

		/// <summary>
    /// Gets the key by unique name.
    /// </summary>
    /// <param name="Dispid">The memeber ID.</param>
    /// <param name="IndexCount">The index count.</param>
    /// <param name="Indices">The indices.</param>
    /// <param name="UniqueName">Name of the unique.</param>
    /// <returns>
    /// Information about an indexed property by index
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_INDICEDPROPERTIES-2</satisfies>
    public int GetKeyByUniqueName(int Dispid, int IndexCount, ref int Indices, String UniqueName)
    {
      return RCW.GetKeyByUniqueName(Dispid, IndexCount, ref Indices, UniqueName);
    }
    
    /// <summary>
    /// Performs finalization.
    /// </summary>
    /// <satisfies>REQ-EIU_INSTR-18</satisfies>
    public virtual void Dispose()
    {
      // ReleaseComObject returns the remaining count of the wrapper, so loop until it reaches zero
      // to drop every reference this process holds, not just one.
      int refCount = Marshal.IsComObject(RCW) ? Marshal.ReleaseComObject(RCW) : 0;
      while (refCount > 0)
        refCount = Marshal.ReleaseComObject(RCW);
    }
  }

  #region Cursor
  /// <summary>
  /// This class holds all specific information concerning the cursor functionality. 
  /// </summary>
  /// <remarks>
  /// <para>They can be calculated fixed or be assigned individually.
  /// </para>
  /// <para>
  /// Remember: Calculated cursor values are based on variable pairs only!
  /// (Except of XY-Diagrams)
  /// </para>
  /// </remarks>
  /// <seealso cref="torneTec.Visualization.Automation.IViCursor" />
  /// <seealso cref="torneTec.Visualization.Automation.Internal.ICursorInternal" />
  /// <satisfies>
  /// REQ-EIU_INSTR_CURSOR-2
  /// REQ-EIU_INSTR_CURSOR-3
  /// REQ-EIU_INSTR_CURSOR-4
  /// REQ-EIU_INSTR_CURSOR-5
  /// REQ-EIU_INSTR_CURSOR-7
  /// REQ-EIU_INSTR_CURSOR-8
  /// REQ-EIU_INSTR_CURSOR-9
  /// REQ-EIU_INSTR_CURSOR-10
  /// REQ-EIU_INSTR_CURSOR-12
  /// REQ-EIU_INSTR_CURSOR-13
  /// REQ-EIU_INSTR_CURSOR-14
  /// </satisfies>
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(IViCursor))]
  [ComVisible(true)]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class Cursor : IDisposable, ICursorInternal, IViCursor
  {
    #region Fields (4) 

    private CursorPoint m_CursorPointX1;
    private CursorPoint m_CursorPointX2;
    /// <summary>
    /// Shared with the two cursor points through this instance; released in Dispose.
    /// </summary>
    private PlotterLib4.Cursor RCW;
    /// <summary>
    /// Decides per call whether automation access must be marshalled onto the STA thread that owns
    /// the COM plotter.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();
    private Plotter2InstrumentAdapter m_Owner;

    #endregion Fields 

    #region Constructors (1) 

    /// <summary>
    /// Initializes a new instance of the <see cref="Cursor"/> class.
    /// </summary>
    /// <param name="RCW">The RCW.</param>
    /// <param name="owner">The owner.</param>
    /// <satisfies>REQ-EIU_INSTR-18</satisfies>
    public Cursor(PlotterLib4.Cursor RCW, Plotter2InstrumentAdapter owner)
    {
      m_Owner = owner;
      this.RCW = RCW;
      // The flag selects X1 (true) or X2 (false); both points keep a back reference to this
      // cursor.
      m_CursorPointX1 = new CursorPoint(this, true);
      m_CursorPointX2 = new CursorPoint(this, false);
    }

    #endregion Constructors 

    #region Properties (8) 

    /// <summary>
    /// Gets or sets a value indicating whether the cursor is enabled.
    /// </summary>
    /// <value><c>true</c> if cursor is enabled; otherwise, <c>false</c>.</value>
    /// <exception cref="System.COMException">Object is invalid.</exception>
    /// <satisfies>REQ-EIU_INSTR_CURSOR-3</satisfies>
		[Browsable(false)]
    public bool CursorEnabled
    {
      get
      {
        return RCW.CursorEnabled;
      }
      set
      {
        RCW.CursorEnabled = value;
      }
    }

    /// <summary>
    /// Gets or sets the X1-Value (Time)
    /// </summary>
    /// <value>The x1-value.</value>
    /// <exception cref="System.COMException">Object is invalid.</exception>
    /// <satisfies>REQ-EIU_INSTR_CURSOR-12</satisfies>
		[Browsable(false)]
    public double XValueT1
    {
      get
      {
        return RCW.XValueT1;
      }
      set
      {
        RCW.XValueT1 = value;
      }
    }

    /// <summary>
    /// Gets or sets the X2-Value (Time)
    /// </summary>
    /// <value>The x2-value.</value>
    /// <exception cref="System.COMException">Object is invalid.</exception>
    /// <satisfies>REQ-EIU_INSTR_CURSOR-13</satisfies>
		[Browsable(false)]
    public double XValueT2
    {
      get
      {
        return RCW.XValueT2;
      }
      set
      {
        RCW.XValueT2 = value;
      }
    }
    
    /// <summary>
    /// Gets the y-value T1.
    /// </summary>
    /// <value>The y-value T1.</value>
    /// <exception cref="System.COMException">Object is invalid.</exception>
    /// <satisfies>REQ-EIU_INSTR_CURSOR-15</satisfies>
		[Browsable(false)]
    public double YValueT1
    {
      get
      {
        return RCW.YValueT1;
      }
    }

    /// <summary>
    /// Gets the y-value T2.
    /// </summary>
    /// <value>The y-value T2.</value>
    /// <exception cref="System.COMException">Object is invalid.</exception>
    /// <satisfies>REQ-EIU_INSTR_CURSOR-15</satisfies>
		[Browsable(false)]
    public double YValueT2
    {
      get
      {
        return RCW.YValueT2;
      }
    }

    /// <summary>
    /// Selects the next sample point of T cursor 1.
    /// </summary>
    /// <returns>
    /// Returns the value of next sample point in X-direction. 
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_CURSOR-8</satisfies>
		[Browsable(false)]
    public double SelectNextValueT1()
    {
      return RCW.SelectNextValueT1();
    }

    /// <summary>
    /// Selects the next sample point of T cursor 2.
    /// </summary>
    /// <returns>
    /// Returns the value of next sample point in X-direction. 
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_CURSOR-9</satisfies>
		[Browsable(false)]
    public double SelectNextValueT2()
    {
      return RCW.SelectNextValueT2();
    }

    /// <summary>
    /// Selects the previous sample point of T cursor 1.
    /// </summary>
    /// <returns>
    /// Returns the value of previous sample point in X-direction. 
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_CURSOR-8</satisfies>
		[Browsable(false)]
    public double SelectPreviousValueT1()
    {
      return RCW.SelectPreviousValueT1();
    }

    /// <summary>
    /// Selects the previous sample point of T cursor 2.
    /// </summary>
    /// <returns>
    /// Returns the value of previous sample point in X-direction. 
    /// </returns>
    /// <satisfies>REQ-EIU_INSTR_CURSOR-9</satisfies>
		[Browsable(false)]
    public double SelectPreviousValueT2()
    {
      return RCW.SelectPreviousValueT2();
    }

    /// <summary>
    /// Gets a value indicating whether this instance is valid.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
    /// </value>
    /// <remarks>If the object is valid then windows forms visualization is active.
    /// If the object is not valid all interface functionalities will throw a COM exception.</remarks>
    /// <satisfies>REQ-EIU_INSTR_CURSOR-5</satisfies>
    [Browsable(false)]
    public bool IsValid
    {
      get
      {
        // Validity follows the owning adapter, so the cursor becomes invalid together with its
        // plotter.
        return m_Owner.IsValid;
      }
    }

    #endregion Properties 

    #region Methods (6) 

    #region Public Methods (1) 
    
    /// <summary>
    /// Performs finalization.
    /// </summary>
    /// <satisfies>REQ-EIU_INSTR-18</satisfies>
    public virtual void Dispose()
    {
      // Release every reference of the wrapper; afterwards all RCW-based members of this cursor
      // fail.
      int refCount = Marshal.IsComObject(RCW) ? Marshal.ReleaseComObject(RCW) : 0;
      while (refCount > 0)
        refCount = Marshal.ReleaseComObject(RCW);

      // Clearing the points makes the ICursorInternal X1/X2 getters return null after disposal.
      m_CursorPointX1 = null;
      m_CursorPointX2 = null;
    }


    #endregion Public Methods 

    #region Private Methods (5) 

    /// <summary>
    /// Internal access without thread marshalling or validity checks; callers must already be on
    /// the right thread.
    /// </summary>
    bool ICursorInternal.Enabled
    {
      get
      {
        return CursorEnabled;
      }
      set
      {
        CursorEnabled = value;
      }
    }

    IViCursorPoint ICursorInternal.X1
    {
      get
      {
        return m_CursorPointX1;
      }
    }

    IViCursorPoint ICursorInternal.X2
    {
      get
      {
        return m_CursorPointX2;
      }
    }

    #endregion Private Methods 
    #region Explicit IViCursor-Interface implementation (2) 

    bool IViCursor.Enabled
    {
      get
      {
        // Calls from another thread are re-entered through the STA invoker, so the body below
        // always runs on the owning thread.
        if(m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<bool> wrapper = new STAInvoker.STACallWrapper<bool>(() => ((IViCursor)this).Enabled);
          return m_STAInvoker.Call(wrapper);
        }
        // The automation flag stays set only for the duration of the call and is reset by the
        // using block even when the exception is thrown.
        using (new AutomationFlag(true))
        {
          // An invalid owner is reported to automation clients as a COMException instead of
          // touching the COM object.
          if (IsValid)
            return ((ICursorInternal)this).Enabled;
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // The value is handed to the wrapper as an argument, so the setter runs again on the STA
          // thread with the same value.
          STAInvoker.STACallWrapperVoid<bool> wrapper = new STAInvoker.STACallWrapperVoid<bool>(enabled => ((IViCursor)this).Enabled = enabled);
          m_STAInvoker.Call(wrapper, value);
          return;
        }
        using (new AutomationFlag(true))
        {
          if (IsValid)
            ((ICursorInternal)this).Enabled = value;
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    IViCursorPoint IViCursor.X1
    {
      get
      {
        // Same marshalling and validity pattern as Enabled; the returned point object is created
        // once in the constructor.
        if(m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IViCursorPoint> wrapper = new STAInvoker.STACallWrapper<IViCursorPoint>(() => ((IViCursor)this).X1);
          return m_STAInvoker.Call(wrapper);
        }
        using (new AutomationFlag(true))
        {
          if (IsValid)
            return ((ICursorInternal)this).X1;
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    IViCursorPoint IViCursor.X2
    {
      get
      {
        if(m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IViCursorPoint> wrapper = new STAInvoker.STACallWrapper<IViCursorPoint>(() => ((IViCursor)this).X2);
          return m_STAInvoker.Call(wrapper);
        }
        using (new AutomationFlag(true))
        {
          if (IsValid)
            return ((ICursorInternal)this).X2;
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }
    #endregion Explicit IViCursor-Interface implementation 

    #endregion Methods 
  }

  #endregion Cursor
}
