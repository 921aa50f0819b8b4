/*
 * Wraps a header object from the plotter library and exposes it in three ways: public properties
 * for the property grid, explicit internal-interface members for the rest of the adapter, and
 * explicit IViPlotterHeader members for COM automation. Twelve cursor and trajectory visibility
 * flags pass straight through to the wrapped object. The header visibility, custom-settings and
 * variable-info flags are instead stored on the owning Plotter2InstrumentAdapter. Each
 * IViPlotterHeader accessor first asks the shared invoker whether the call must be replayed
 * through it; otherwise it sets an automation flag, checks the owner's IsValid and then delegates
 * inward. Dispose releases the wrapped COM reference completely and clears the field.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.PlotterLib4;
using torneTec.Visualization.Instruments;
using torneTec.Visualization.Instruments.Adapter.TypeConverter;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Automation.Internal;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Visualization.Instruments.Adapter
{
   /// <summary>
   /// Implementation of IViPlotterHeader interface.
   /// </summary>
   [ClassInterface(ClassInterfaceType.None)]
   [ComVisible(true)]
   [ComDefaultInterface(typeof(IViPlotterHeader))]
   [System.ComponentModel.TypeConverter(typeof(PlotterHeaderExpandableObjectConverter))]
   public class PlotterHeader : IDisposable , IPlotterHeaderInternal, IHeaderBaseInternal, IHeaderWithVarInfoInternal, IViPlotterHeader
   {
      /// <summary>
      /// The owner of this object - a plotter adapter instance.
      /// </summary>
      private Plotter2InstrumentAdapter m_Owner = null;
      /// <summary>
      /// Wrapped object - a plotter instance.
      /// </summary>
      private torneTec.PlotterLib4.PlotterHeader RCW = null;

      /// <summary>
      /// One invoker per header instance, created together with the object and used only by the
      /// IViPlotterHeader members. Its InvokeRequired decides whether an automation call runs in
      /// place or is packed into a delegate and passed to Call.
      /// </summary>
      private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

      /// <summary>
      /// Gets the trajectory.
      /// </summary>
      /// <value>The trajectory.</value>
      [torneTec.Visualization.PropertyGrid.LocalizableDescriptionAttribute("DESCRIPTION_PlotterHeader_Trajectory", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
      [torneTec.Visualization.HelpIDAttribute(0x1E000023)]
      [torneTec.Visualization.PropertyGrid.SortOrder(100)]
      [torneTec.Visualization.PropertyGrid.LocalizableDisplayNameAttribute("DISPLAY_NAME_PlotterHeader_Trajectory", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
      public Trajectory Trajectory
      {
         // No validity check and no invoker are involved here, unlike the automation members
         // further down.
         get
         {
            // A new Trajectory is built around the wrapped object on every read. Two reads
            // therefore give two distinct instances over the same underlying header, so compare
            // them by content rather than by reference.
            return new Trajectory(RCW);
         }
      }

      /// <summary>
      /// Gets the XYCursor defining the properties of values presentation below a X-Y plot diagram.
      /// </summary>
      /// <value>The XYCursor.</value>
      [torneTec.Visualization.PropertyGrid.SortOrder(200)]
      [torneTec.Visualization.PropertyGrid.LocalizableDescriptionAttribute("DESCRIPTION_PlotterHeader_XYCursor", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
      [torneTec.Visualization.HelpIDAttribute(0x1E000022)]
      [torneTec.Visualization.PropertyGrid.LocalizableDisplayNameAttribute("DISPLAY_NAME_PlotterHeader_XYCursor", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
      public XYCursor XYCursor
      {
         // As with Trajectory, nothing is cached: each read builds a new wrapper.
         get
         {
            // The cursor gets both the wrapped object and this adapter header, so it can reach
            // back to this header, and through Owner to the plotter adapter, as well as to the
            // library object.
            return new XYCursor(RCW, this);
         }
      }

      /// <summary>
      /// Gets or sets the CursorDataX1 visibility.
      /// </summary>
      /// <value><c>true</c> if cursor X1 data are visible; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool CursorDataX1Visible
      {
         // Hidden from the property grid by Browsable(false); it stays reachable through code and
         // the interfaces below.
         get
         {
            // Reads straight from the wrapped library object with no invoker, automation flag or
            // IsValid check. The IViPlotterHeader member of the same name adds those steps and
            // then calls this property.
            return RCW.CursorDataX1Visible;
         }
         // The value is not cached on this class, so the wrapped object remains the only place the
         // flag is held.
         set
         {
            // Writes straight through. After Dispose has cleared RCW, this assignment, like every
            // other RCW access in these properties, throws NullReferenceException.
            RCW.CursorDataX1Visible = value;
         }
      }

      /// <summary>
      /// Gets or sets the CursorDataX2 visibility.
      /// </summary>
      /// <value><c>true</c> if cursor X2 data are visible; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool CursorDataX2Visible
      {
         get
         {
            // Same direct pass-through as CursorDataX1Visible, applied to the second X cursor.
            return RCW.CursorDataX2Visible;
         }
         set
         {
            // No range or consistency check against the X1 flag is made; each flag is set
            // independently on the wrapped object.
            RCW.CursorDataX2Visible = value;
         }
      }

      /// <summary>
      /// Gets or sets the CursorDataDeltaX visibility.
      /// </summary>
      /// <value><c>true</c> if cursor X1-X2 deltas are visible; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool CursorDataDeltaXVisible
      {
         get
         {
            // The delta flag is read independently of the X1 and X2 flags; this code does not
            // derive it from them.
            return RCW.CursorDataDeltaXVisible;
         }
         set
         {
            // Setting the delta flag does not change CursorDataX1Visible or CursorDataX2Visible
            // here. Any coupling between them would come from the wrapped object.
            RCW.CursorDataDeltaXVisible = value;
         }
      }

      /// <summary>
      /// Gets or sets the CursorDataY1 visibility.
      /// </summary>
      /// <value><c>true</c> if cursor Y1 data are visible; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool CursorDataY1Visible
      {
         get
         {
            // Direct read of the first Y cursor flag from the wrapped object.
            return RCW.CursorDataY1Visible;
         }
         set
         {
            // Direct write of the first Y cursor flag; nothing is stored locally.
            RCW.CursorDataY1Visible = value;
         }
      }

      /// <summary>
      /// Gets or sets the CursorDataY2 visibility.
      /// </summary>
      /// <value><c>true</c> if cursor Y2 data are visible; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool CursorDataY2Visible
      {
         get
         {
            // Direct read of the second Y cursor flag.
            return RCW.CursorDataY2Visible;
         }
         set
         {
            // Direct write of the second Y cursor flag.
            RCW.CursorDataY2Visible = value;
         }
      }

      /// <summary>
      /// Gets or sets the CursorDataDeltaY visibility.
      /// </summary>
      /// <value><c>true</c> if cursor Y1-Y2 deltas are visible; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool CursorDeltaYVisible
      {
         // The property is named CursorDeltaYVisible, without "Data", and the wrapped member has
         // the same name; the IPlotterHeaderInternal and IViPlotterHeader members use that
         // spelling too.
         get
         {
            return RCW.CursorDeltaYVisible;
         }
         set
         {
            // Written straight to the wrapped object, like the other flags.
            RCW.CursorDeltaYVisible = value;
         }
      }

      /// <summary>
      /// Gets or sets the CursorDataT1 visibility.
      /// </summary>
      /// <value><c>true</c> if cursor T1 data are visible; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool CursorDataT1Visible
      {
         get
         {
            // Direct read of the first T cursor flag.
            return RCW.CursorDataT1Visible;
         }
         set
         {
            // Direct write of the first T cursor flag.
            RCW.CursorDataT1Visible = value;
         }
      }

      /// <summary>
      /// Gets or sets the CursorDataT2 visibility.
      /// </summary>
      /// <value><c>true</c> if cursor T2 data are visible; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool CursorDataT2Visible
      {
         get
         {
            // Direct read of the second T cursor flag.
            return RCW.CursorDataT2Visible;
         }
         set
         {
            // Direct write of the second T cursor flag.
            RCW.CursorDataT2Visible = value;
         }
      }

      /// <summary>
      /// Gets or sets the CursorDataDeltaT visibility.
      /// </summary>
      /// <value><c>true</c> if cursor T1-T2 deltas are visible; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool CursorDeltaTVisible
      {
         get
         {
            // Like CursorDeltaYVisible, this name drops "Data" both here and on the wrapped
            // member.
            return RCW.CursorDeltaTVisible;
         }
         set
         {
            // Direct write of the T delta flag.
            RCW.CursorDeltaTVisible = value;
         }
      }

      /// <summary>
      /// Gets or sets the path trajectory minimum visibility.
      /// </summary>
      /// <value><c>true</c> if minimum trajectory data are visible; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool CursorDataTrajectoryMinVisible
      {
         get
         {
            // Trajectory minimum flag, read from the wrapped object rather than from the
            // Trajectory wrapper returned above.
            return RCW.CursorDataTrajectoryMinVisible;
         }
         set
         {
            // Written to the wrapped object; a Trajectory instance obtained earlier wraps the same
            // object, so it sees the change.
            RCW.CursorDataTrajectoryMinVisible = value;
         }
      }

      /// <summary>
      /// Gets or sets the path trajectory maximum visibility.
      /// </summary>
      /// <value><c>true</c> if maximum trajectory data are visible; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool CursorDataTrajectoryMaxVisible
      {
         get
         {
            // Trajectory maximum flag, read directly.
            return RCW.CursorDataTrajectoryMaxVisible;
         }
         set
         {
            // Trajectory maximum flag, written directly.
            RCW.CursorDataTrajectoryMaxVisible = value;
         }
      }

      /// <summary>
      /// Gets or sets the path trajectory difference visibility.
      /// </summary>
      /// <value><c>true</c> if trajectory distances are visible; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool CursorDataTrajectoryDeltaVisible
      {
         get
         {
            // Trajectory delta flag, read directly; it is the last of the twelve pass-through
            // flags.
            return RCW.CursorDataTrajectoryDeltaVisible;
         }
         set
         {
            // Trajectory delta flag, written directly.
            RCW.CursorDataTrajectoryDeltaVisible = value;
         }
      }

      /// <summary>
      /// Gets the owner.
      /// </summary>
      /// <value>The owner.</value>
      [System.ComponentModel.Browsable(false)]
      public Plotter2InstrumentAdapter Owner
      {
         // Returns the adapter passed to the constructor. The field is never reassigned after
         // construction.
         get { return m_Owner; }
      }

     /// <summary>
     /// Gets a value indicating whether this instance is valid.
     /// </summary>
     /// <value><c>true</c> if this instance is valid; else, <c>false</c>.</value>
      [System.ComponentModel.Browsable(false)]
      public bool IsValid
      {
         // Validity comes entirely from the owner, viewed through the cast as the layouter's
         // InstrumentCore; this header keeps no validity state of its own. A null owner makes this
         // read throw NullReferenceException, because casting null succeeds and the member access
         // then fails. Each IViPlotterHeader accessor relies on this check before touching any
         // state.
         get { return ((torneTec.Visualization.Layouter.InstrumentCore)m_Owner).IsValid; }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="PlotterHeader"/> class.
      /// </summary>
      /// <param name="RCW">The RCW.</param>
      /// <param name="owner">The owner.</param>
      public PlotterHeader(torneTec.PlotterLib4.PlotterHeader RCW, Plotter2InstrumentAdapter owner)
      {
         // Both references are stored exactly as given, with no null check. The parameter named
         // RCW shadows the field of the same name, which is why the assignment needs the this.
         // prefix.
         this.RCW = RCW;
         // The owner supplies IsValid and backs the three header-level flags exposed through
         // IHeaderBaseInternal and IHeaderWithVarInfoInternal.
         m_Owner = owner;
      }

      /// <summary>
      /// See <see cref="System.IDisposable.Dispose"/>
      /// </summary>
      public virtual void Dispose()
      {
         // Release the adapted instance itself via COM release.
         Int32 res = Marshal.IsComObject(RCW) ? Marshal.ReleaseComObject(RCW) : 0;
         // ReleaseComObject returns the reference count that remains, so releasing until it
         // reaches zero drops every reference this runtime wrapper holds. For example, a count of
         // 3 becomes 2 after the first call above, then 1 and 0 in this loop. An RCW that is not a
         // COM object yields 0 and skips the loop.
         while (res > 0)
         {
            // Each pass lowers the count by one; the loop ends as soon as a call returns zero.
            res = Marshal.ReleaseComObject(RCW);
         }
         // Clearing the field means later reads fail with NullReferenceException rather than
         // reaching a released wrapper. The owner reference is kept, so the owner-backed flags
         // still work after Dispose.
         RCW = null;
      }

      #region IPlotterHeaderInternal Members
      #region accessors directly delegated to LibLibrary

      /// <summary>
      /// Gets or sets the visibility state of the values of CursorDataDeltaX at a properties page.
      /// </summary>
      /// <value><c>true</c> for visible; else, <c>false</c>.</value>
      bool IPlotterHeaderInternal.CursorDataDeltaXVisible
      {
         // The explicit internal members forward to the public properties of the same name.
         // Internal callers therefore get the same direct, unchecked access to the wrapped object
         // as the property grid, with no invoker and no IsValid check.
         get
         {
            return CursorDataDeltaXVisible;
         }
         set
         {
            // Assigns through the public property, which in turn writes to the wrapped object.
            CursorDataDeltaXVisible = value;
         }
      }

      /// <summary>
      /// Gets or sets the visibility state of the values of CursorDataT1 at a properties page.
      /// </summary>
      /// <value><c>true</c> for visible; else, <c>false</c>.</value>
      bool IPlotterHeaderInternal.CursorDataT1Visible
      {
         get
         {
            // Forwards to the public T1 flag, which reads the wrapped object.
            return CursorDataT1Visible;
         }
         set
         {
            // Forwards to the public T1 flag setter.
            CursorDataT1Visible = value;
         }
      }

      /// <summary>
      /// Gets or sets the visibility state of the values of CursorDataT2 at a properties page.
      /// </summary>
      /// <value><c>true</c> for visible; else, <c>false</c>.</value>
      bool IPlotterHeaderInternal.CursorDataT2Visible
      {
         get
         {
            // Forwards to the public T2 flag.
            return CursorDataT2Visible;
         }
         set
         {
            // Forwards to the public T2 flag setter.
            CursorDataT2Visible = value;
         }
      }

      /// <summary>
      /// Gets or sets the visibility state of the values of CursorDataTrajectoryDelta at a properties page.
      /// </summary>
      /// <value><c>true</c> for visible; else, <c>false</c>.</value>
      bool IPlotterHeaderInternal.CursorDataTrajectoryDeltaVisible
      {
         get
         {
            // Forwards to the public trajectory delta flag.
            return CursorDataTrajectoryDeltaVisible;
         }
         set
         {
            // Forwards to the public trajectory delta setter.
            CursorDataTrajectoryDeltaVisible = value;
         }
      }

      /// <summary>
      /// Gets or sets the visibility state of the values of CursorDataTrajectoryMax at a properties page.
      /// </summary>
      /// <value><c>true</c> for visible; else, <c>false</c>.</value>
      bool IPlotterHeaderInternal.CursorDataTrajectoryMaxVisible
      {
         get
         {
            // Forwards to the public trajectory maximum flag.
            return CursorDataTrajectoryMaxVisible;
         }
         set
         {
            // Forwards to the public trajectory maximum setter.
            CursorDataTrajectoryMaxVisible = value;
         }
      }

      /// <summary>
      /// Gets or sets the visibility state of the values of CursorDataTrajectoryMin at a properties page.
      /// </summary>
      /// <value><c>true</c> for visible; else, <c>false</c>.</value>
      bool IPlotterHeaderInternal.CursorDataTrajectoryMinVisible
      {
         get
         {
            // Forwards to the public trajectory minimum flag.
            return CursorDataTrajectoryMinVisible;
         }
         set
         {
            // Forwards to the public trajectory minimum setter.
            CursorDataTrajectoryMinVisible = value;
         }
      }

      /// <summary>
      /// Gets or sets the visibility state of the values of CursorDataX1 at a properties page.
      /// </summary>
      /// <value><c>true</c> for visible; else, <c>false</c>.</value>
      bool IPlotterHeaderInternal.CursorDataX1Visible
      {
         get
         {
            // Forwards to the public X1 flag.
            return CursorDataX1Visible;
         }
         set
         {
            // Forwards to the public X1 setter.
            CursorDataX1Visible = value;
         }
      }

      /// <summary>
      /// Gets or sets the visibility state of the values of CursorDataX2 at a properties page.
      /// </summary>
      /// <value><c>true</c> for visible; else, <c>false</c>.</value>
      bool IPlotterHeaderInternal.CursorDataX2Visible
      {
         get
         {
            // Forwards to the public X2 flag.
            return CursorDataX2Visible;
         }
         set
         {
            // Forwards to the public X2 setter.
            CursorDataX2Visible = value;
         }
      }

      /// <summary>
      /// Gets or sets the visibility state of the values of CursorDataY1 at a properties page.
      /// </summary>
      /// <value><c>true</c> for visible; else, <c>false</c>.</value>
      bool IPlotterHeaderInternal.CursorDataY1Visible
      {
         get
         {
            // Forwards to the public Y1 flag.
            return CursorDataY1Visible;
         }
         set
         {
            // Forwards to the public Y1 setter.
            CursorDataY1Visible = value;
         }
      }

      /// <summary>
      /// Gets or sets the visibility state of the values of CursorDataY2 at a properties page.
      /// </summary>
      /// <value><c>true</c> for visible; else, <c>false</c>.</value>
      bool IPlotterHeaderInternal.CursorDataY2Visible
      {
         get
         {
            // Forwards to the public Y2 flag.
            return CursorDataY2Visible;
         }
         set
         {
            // Forwards to the public Y2 setter.
            CursorDataY2Visible = value;
         }
      }

      /// <summary>
      /// Gets or sets the visibility state of the values of CursorDeltaT at a properties page.
      /// </summary>
      /// <value><c>true</c> for visible; else, <c>false</c>.</value>
      bool IPlotterHeaderInternal.CursorDeltaTVisible
      {
         get
         {
            // Forwards to the public T delta flag, using the name without "Data".
            return CursorDeltaTVisible;
         }
         set
         {
            // Forwards to the public T delta setter.
            CursorDeltaTVisible = value;
         }
      }

      /// <summary>
      /// Gets or sets the visibility state of the values of CursorDeltaY at a properties page.
      /// </summary>
      /// <value><c>true</c> for visible; else, <c>false</c>.</value>
      bool IPlotterHeaderInternal.CursorDeltaYVisible
      {
         get
         {
            // Forwards to the public Y delta flag, using the name without "Data".
            return CursorDeltaYVisible;
         }
         set
         {
            // Forwards to the public Y delta setter.
            CursorDeltaYVisible = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [use custom header settings].
      /// </summary>
      /// <value><c>true</c> if [use custom header settings]; otherwise, <c>false</c>.</value>
      bool IHeaderBaseInternal.UseCustomHeaderSettings
      {
         // Unlike the cursor flags, this setting is not held by the wrapped header. It is read
         // from the owner's UseCustomHeaderVisibility, under a different name than this member's.
         get { return m_Owner.UseCustomHeaderVisibility; }
         // Writes to the owner, so Dispose, which only clears RCW, leaves the setting in place.
         set { m_Owner.UseCustomHeaderVisibility = value; }
      }

      /// <summary>
      /// Gets or sets a value indicating whether this <see cref="PlotterHeader"/> is visible.
      /// </summary>
      /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
      bool IHeaderBaseInternal.Visible
      {
         // Header visibility is the owner's HeaderVisible; this class keeps no copy.
         get { return m_Owner.HeaderVisible; }
         // Setting it changes the owner's property directly. A null owner throws
         // NullReferenceException here.
         set { m_Owner.HeaderVisible = value; }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [display variable info].
      /// </summary>
      /// <value><c>true</c> if [display variable info]; otherwise, <c>false</c>.</value>
      bool IHeaderWithVarInfoInternal.DisplayVariableInfo
      {
         // Maps to the owner's DisplayVarInfo, another owner-held flag under a different name.
         get { return m_Owner.DisplayVarInfo; }
         // Written to the owner, with no check of IsValid at this level.
         set { m_Owner.DisplayVarInfo = value; }
      }
      #endregion
      #endregion
      #region IViPlotterHeader Members

      /// <summary>
      /// Each automation accessor in this region follows the same order: first the invoker check
      /// and replay, then an automation flag scope, then the owner's IsValid, and only then the
      /// delegation to the public or internal member. Keeping that order in new members preserves
      /// the same behaviour for COM callers.
      /// </summary>
      bool IViPlotterHeader.CursorDataX1Visible
      {
         get
         {
            // When the invoker reports that it is required, the work is not done on the current
            // call; the accessor replays itself through the invoker instead.
            if (m_STAInvoker.InvokeRequired)
            {
               // The delegate re-enters this same explicit member through an IViPlotterHeader
               // cast, so the replayed call passes through the invoker check, the automation flag
               // and the validity check again.
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).CursorDataX1Visible);
               // The value produced by the replayed call is returned unchanged to the original
               // caller.
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            // The flag object is created with true and disposed when the using block ends,
            // including when the COMException below is thrown.
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               // An invalid owner turns the read into a COMException before the wrapped object is
               // touched.
               if (IsValid)
               {
                  // Reads the public property, which goes straight to the wrapped object.
                  return this.CursorDataX1Visible;
               }
               // Thrown inside the using block, so the automation flag is disposed before the
               // exception reaches the caller.
               throw new COMException("Object is invalid.");
            }
         }
         // The setter mirrors the getter, except that the new value travels through the invoker as
         // an argument.
         set
         {
            // Same invoker decision as the getter above.
            if (m_STAInvoker.InvokeRequired)
            {
               // The void wrapper takes the new value as its parameter v, and the lambda assigns v
               // back through this same explicit member rather than capturing value.
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).CursorDataX1Visible = v);
               // The value is passed to Call separately from the delegate, and the return value of
               // Call is discarded.
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               // Returning here keeps the assignment below from also running on the current path,
               // so the flag is written once per call.
               return;
            }
            // The automation flag scope covers both the write and the failure path.
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               // The value is written only for a valid owner.
               if (IsValid)
               {
                  // Goes through the public property to the wrapped object.
                  this.CursorDataX1Visible = value;
               }
               else
               {
                  // On an invalid owner the flag stays unchanged and the caller receives a
                  // COMException.
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// Second X cursor flag, following the same invoker, flag and validity pattern as X1.
      /// </summary>
      bool IViPlotterHeader.CursorDataX2Visible
      {
         get
         {
            // Replays through the invoker when it is required.
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).CursorDataX2Visible);
               // The replayed getter's result is returned directly.
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  return this.CursorDataX2Visible;
               }
               // Invalid owner: the read fails rather than returning a value.
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               // The value is forwarded as the argument v into a re-entry of this setter.
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).CursorDataX2Visible = v);
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               // Skips the local write after the replay.
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  this.CursorDataX2Visible = value;
               }
               else
               {
                  // The write is refused and nothing changes.
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// X delta flag for automation; the pattern and its order are the same as above.
      /// </summary>
      bool IViPlotterHeader.CursorDataDeltaXVisible
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).CursorDataDeltaXVisible);
               // Result of the replayed call.
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Local path: reads the public delta flag.
                  return this.CursorDataDeltaXVisible;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).CursorDataDeltaXVisible = v);
               // Replay with the new value.
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Local path: writes the public delta flag.
                  this.CursorDataDeltaXVisible = value;
               }
               else
               {
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// First Y cursor flag for automation.
      /// </summary>
      bool IViPlotterHeader.CursorDataY1Visible
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).CursorDataY1Visible);
               // Returns the value from the replayed getter.
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Reads the public Y1 flag.
                  return this.CursorDataY1Visible;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).CursorDataY1Visible = v);
               // Replays the setter with the new value.
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Writes the public Y1 flag.
                  this.CursorDataY1Visible = value;
               }
               else
               {
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// Second Y cursor flag for automation.
      /// </summary>
      bool IViPlotterHeader.CursorDataY2Visible
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).CursorDataY2Visible);
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Reads the public Y2 flag.
                  return this.CursorDataY2Visible;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).CursorDataY2Visible = v);
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Writes the public Y2 flag.
                  this.CursorDataY2Visible = value;
               }
               else
               {
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// Y delta flag for automation, named without "Data" to match the public and internal
      /// members.
      /// </summary>
      bool IViPlotterHeader.CursorDeltaYVisible
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).CursorDeltaYVisible);
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Reads the public Y delta flag.
                  return this.CursorDeltaYVisible;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).CursorDeltaYVisible = v);
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Writes the public Y delta flag.
                  this.CursorDeltaYVisible = value;
               }
               else
               {
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// First T cursor flag for automation.
      /// </summary>
      bool IViPlotterHeader.CursorDataT1Visible
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).CursorDataT1Visible);
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Reads the public T1 flag.
                  return this.CursorDataT1Visible;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).CursorDataT1Visible = v);
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Writes the public T1 flag; the block structure matches the other setters.
                  this.CursorDataT1Visible = value;
               }
               else
               {
                  throw new COMException("Object is invalid.");
               }
            }

         }
      }

      /// <summary>
      /// Second T cursor flag for automation.
      /// </summary>
      bool IViPlotterHeader.CursorDataT2Visible
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).CursorDataT2Visible);
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Reads the public T2 flag.
                  return this.CursorDataT2Visible;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).CursorDataT2Visible = v);
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Writes the public T2 flag.
                  this.CursorDataT2Visible = value;
               }
               else
               {
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// T delta flag for automation, named without "Data".
      /// </summary>
      bool IViPlotterHeader.CursorDeltaTVisible
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).CursorDeltaTVisible);
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Reads the public T delta flag.
                  return this.CursorDeltaTVisible;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).CursorDeltaTVisible = v);
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Writes the public T delta flag.
                  this.CursorDeltaTVisible = value;
               }
               else
               {
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// Trajectory minimum flag for automation.
      /// </summary>
      bool IViPlotterHeader.CursorDataTrajectoryMinVisible
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).CursorDataTrajectoryMinVisible);
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Reads the public trajectory minimum flag.
                  return this.CursorDataTrajectoryMinVisible;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).CursorDataTrajectoryMinVisible = v);
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Writes the public trajectory minimum flag.
                  this.CursorDataTrajectoryMinVisible = value;
               }
               else
               {
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// Trajectory maximum flag for automation.
      /// </summary>
      bool IViPlotterHeader.CursorDataTrajectoryMaxVisible
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).CursorDataTrajectoryMaxVisible);
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Reads the public trajectory maximum flag.
                  return this.CursorDataTrajectoryMaxVisible;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).CursorDataTrajectoryMaxVisible = v);
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Writes the public trajectory maximum flag.
                  this.CursorDataTrajectoryMaxVisible = value;
               }
               else
               {
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// Trajectory delta flag for automation; it is the last of the twelve members that end at the
      /// wrapped object.
      /// </summary>
      bool IViPlotterHeader.CursorDataTrajectoryDeltaVisible
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).CursorDataTrajectoryDeltaVisible);
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Reads the public trajectory delta flag.
                  return this.CursorDataTrajectoryDeltaVisible;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).CursorDataTrajectoryDeltaVisible = v);
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Writes the public trajectory delta flag.
                  this.CursorDataTrajectoryDeltaVisible = value;
               }
               else
               {
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// From here on, the automation members end at the owner rather than at the wrapped object.
      /// The invoker, automation flag and IsValid steps are the same.
      /// </summary>
      bool IViPlotterHeader.DisplayVariableInfo
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).DisplayVariableInfo);
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Goes through the IHeaderWithVarInfoInternal member to the owner's
                  // DisplayVarInfo, so an automation read reports the owner's setting.
                  return ((IHeaderWithVarInfoInternal)this).DisplayVariableInfo;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).DisplayVariableInfo = v);
               // Replays the setter through the invoker with the new value.
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            // On the local path, the write below changes the owner's DisplayVarInfo, not the
            // wrapped header.
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  ((IHeaderWithVarInfoInternal)this).DisplayVariableInfo = value;
               }
               else
               {
                  // Invalid owner: DisplayVarInfo is left as it was.
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// Custom header settings for automation, backed by the owner's UseCustomHeaderVisibility
      /// through IHeaderBaseInternal.
      /// </summary>
      bool IViPlotterHeader.UseCustomHeaderSettings
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).UseCustomHeaderSettings);
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Reads through the internal interface and so from the owner. After Dispose this
                  // member still works, as long as the owner remains valid.
                  return ((IHeaderBaseInternal)this).UseCustomHeaderSettings;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).UseCustomHeaderSettings = v);
               // Replays the setter through the invoker with the new value.
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               // Only a valid owner accepts the new setting.
               if (IsValid)
               {
                  ((IHeaderBaseInternal)this).UseCustomHeaderSettings = value;
               }
               else
               {
                  // The setting on the owner stays unchanged.
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// Header visibility for automation, backed by the owner's HeaderVisible through
      /// IHeaderBaseInternal.
      /// </summary>
      bool IViPlotterHeader.Visible
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((IViPlotterHeader)this).Visible);
               return m_STAInvoker.Call<bool>(STAMarshaller);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Reads the owner's HeaderVisible through the internal interface.
                  return ((IHeaderBaseInternal)this).Visible;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> STAMarshaller = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((IViPlotterHeader)this).Visible = v);
               // Replays the setter through the invoker with the new value.
               m_STAInvoker.Call<bool>(STAMarshaller, value);
               return;
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
               // On a valid owner, the assignment below updates HeaderVisible.
               if (IsValid)
               {
                  ((IHeaderBaseInternal)this).Visible = value;
               }
               else
               {
                  // An invalid owner refuses the change, and visibility stays as it was.
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }
      #endregion
   }
}
