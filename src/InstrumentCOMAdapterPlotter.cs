/*
 * Adapts a COM plotter control to the instrument framework. Variable connection, stream loading,
 * highlighting and drag and drop are passed to the COM instrument, mostly with exceptions
 * swallowed so that a failure returns a default. Header settings live in an
 * InstrumentHeaderPlotter. Inside a plotter array with header synchronization, they are pushed to
 * and pulled from the array's synchronization manager, and a lock flag keeps a pull from being
 * pushed straight back. While inactive, the plotter is drawn as a bordered box with its header and
 * a cross. Right-clicking a header icon opens a triggered-raster menu whose hover changes are
 * undone on close unless an entry is clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using torneTec.Common.Keyboard;
using torneTec.Common.MeasurementConfiguration;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Automation;
using torneTec.Visualization.DragAndDrop;
using torneTec.Visualization.Instruments.Adapter.DragAndDrop;
using torneTec.Visualization.Instruments.Adapter.Navigator;
using torneTec.Visualization.Instruments.ArrayInstruments;
using torneTec.Visualization.Instruments.COMInterfaces;
using torneTec.Visualization.Instruments.Header;
using torneTec.Visualization.Layouter;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Visualization.Instruments.Adapter;

/// <summary>
/// This is the adapter class for plotter controls.
/// </summary>
[Serializable]
public abstract class InstrumentCOMAdapterPlotter : InstrumentCOMAdapter, IVariableManagerAccessPlotter, IHeaderAccess, ISubInstrument
{
    /// <summary>
    /// Command IDs handled by HandleCommandMessage. The two signal IDs open the signals and axes
    /// dialog on signals, and the two axis IDs open it on axes.
    /// </summary>
    private const int ID_PLOTTER_SIGNALS_PROPERTIES = 36894;

    private const int ID_PLOTTER_AXES_PROPERTIES = 36895;

    private const int ID_PLOTTER_SIGNALS_DIALOG = 36896;

    private const int ID_PLOTTER_AXES_DIALOG = 36897;

    /// <summary>
    /// Bounds of the header icon area in pixels, relative to the instrument's top-left corner. A
    /// right-click counts when 18 &lt; x &lt; 40 and y &lt; 20, so (25, 10) hits and (40, 10) does
    /// not.
    /// </summary>
    private const int HEADER_ICON_TRIGGER_LEFT = 18;

    private const int HEADER_ICON_TRIGGER_RIGHT = 40;

    private const int HEADER_ICON_TRIGGER_BOTTOM = 20;

    /// <summary>
    /// Holds the header object, its visibility and the variable info display. Every header property
    /// of this adapter reads and writes through it, and it is serialized with the adapter.
    /// </summary>
    private InstrumentHeaderPlotter m_InstrumentHeaderPlotter;

    /// <summary>
    /// Created in OnEndCreating from the COM instrument, the connection object, the sensitive
    /// region and the layered window. Drag and drop calls that use it need OnEndCreating to have
    /// run first.
    /// </summary>
    private DragDropAccessManager m_PlotterDragAndDropManager;

    private string m_SubInstrumentName;

    /// <summary>
    /// Whether the plotter is shown as selected inside its array. It is serialized and read back
    /// only from stream version 2 on.
    /// </summary>
    private bool m_InternalSelection;

    /// <summary>
    /// Set while settings are pulled from the array, so that the property setters do not push the
    /// same values back to the synchronization manager.
    /// </summary>
    private bool m_LockArrayInstrumentSynchronization;

    /// <summary>
    /// Chooses how drop highlights are shown. True uses the sensitive region returned by the COM
    /// instrument; false moves the layered window over the rectangle the plotter reports.
    /// </summary>
    private bool m_UseStandardHighlightRegion = true;

    /// <summary>
    /// Exists only while the instrument is inactive. SetExtent and Draw use its presence to lay out
    /// and paint the inactive look.
    /// </summary>
    private Border m_Border;

    /// <summary>
    /// Created in InitMembers from both constructors, since it is not part of the serialized state.
    /// </summary>
    private LayeredWindow m_LayeredWindow;

    /// <summary>
    /// One provider reused for every drag. Its position and manager are reset on each call to
    /// GetContextRelatedDragDataProvider.
    /// </summary>
    private DragDataProviderPlotter m_DataProvider;

    /// <summary>
    /// True from the moment the raster menu opens until a committing click or the close. While
    /// true, CancelContextMenuSettingsIfNecessary restores the snapshot held in the m_Cancel fields
    /// below.
    /// </summary>
    private bool m_RasterContextMenuCancelSetting;

    /// <summary>
    /// Snapshot of the trigger settings, taken when the raster menu opens and used to undo the live
    /// changes made by hovering. The trigger and raster references are cleared when the menu
    /// closes.
    /// </summary>
    private ITrigger m_CancelStartTrigger;

    private ITrigger m_CancelStopTrigger;

    private bool m_CancelTriggeredMode;

    private IRaster m_CancelLeadingRaster;

    private bool m_CancelLeadingRasterEnabled;

    /// <summary>
    /// When true, the raster entries go into the drop-down of one trigger item, whose image shows
    /// the trigger mode. When false, they are listed directly in the menu.
    /// </summary>
    private bool m_ShowTriggerMenuAsSubItems;

    /// <summary>
    /// Gets the trigger settings of the plotter.
    /// </summary>
    public abstract TriggerSettings TriggerSettings { get; }

    /// <summary>
    /// Access to the back ground interface.
    /// </summary>
    protected abstract IBackgroundCOM BackgroundInternal { get; }

    /// <summary>
    /// Initializes a new instance of the InstrumentCOMAdapterPlotter class.
    /// </summary>
    public InstrumentCOMAdapterPlotter()
    {
        // Both constructors create the data provider and a header and finish with InitMembers. The
        // deserialization constructor reads the header from the stream instead of creating one.
        m_DataProvider = new DragDataProviderPlotter(this);
        m_InstrumentHeaderPlotter = new InstrumentHeaderPlotter(this);
        InitMembers();
    }

    /// <summary>
    /// Supply a constructor explicitly to take care of the deserialization.  
    /// </summary>
    /// <param name="info">Serialization Info</param>
    /// <param name="context">Serialization Context</param>
    protected InstrumentCOMAdapterPlotter(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // This is the version written by GetObjectData. Streams older than version 2 carry no
        // InternalSelection value, so the flag stays false for them.
        int version = info.GetInt32("InstrumentCOMAdapterPlotterVersion");
        m_DataProvider = new DragDataProviderPlotter(this);
        // The header's owner reference is set again in OnDeserialization, after the whole object
        // graph has been read.
        m_InstrumentHeaderPlotter = (InstrumentHeaderPlotter)info.GetValue("InstrumentHeaderPlotter", typeof(InstrumentHeaderPlotter));
        if (version >= 2)
        {
            m_InternalSelection = info.GetBoolean("InternalSelection");
        }
        InitMembers();
    }

    private void InitMembers()
    {
        m_LayeredWindow = new LayeredWindow(this);
    }

    /// <summary>
    /// Implementation of ISerializable to serialize automation object data.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Writes version 2 together with the header and the selection flag. The deserialization
        // constructor reads InternalSelection only when the version is at least 2, so a value
        // added later needs a higher version and a matching check there.
        base.GetObjectData(info, context);
        info.AddValue("InstrumentCOMAdapterPlotterVersion", 2, typeof(int));
        info.AddValue("InstrumentHeaderPlotter", m_InstrumentHeaderPlotter);
        info.AddValue("InternalSelection", m_InternalSelection, typeof(bool));
    }

    /// <summary>
    /// Initialize new instances.
    /// </summary>
    protected override void InitNew()
    {
    }

    /// <summary>
    /// Loads an instrument from a open instrument-stream.
    /// </summary>
    /// <param name="instrumentType">The type of the instrument to load</param>
    /// <param name="instrumentName">The name of the instrument to load</param>
    /// <param name="instrumentStream">The instrument stream to load from</param>
    /// <param name="documentPath">obsolete.</param>
    /// <param name="top">obsolete.</param>
    /// <param name="left">obsolete.</param>
    /// <param name="height">obsolete.</param>
    /// <param name="width">obsolete.</param>
    public override void Load(Guid instrumentType, string instrumentName, int left, int top, int width, int height, System.Runtime.InteropServices.ComTypes.IStream instrumentStream, string documentPath)
    {
        try
        {
            // The plotter type is passed to the COM instrument before it reads the stream. A GUID
            // other than the three known ones gives PLOTTERTYPE_UNDEFINED. The same three GUIDs
            // mark a ControlDesk layout, in which the header is hidden and custom header
            // visibility is switched on. Any exception, including a failed cast of the RCW, is
            // swallowed and leaves the instrument as far as it got.
            SetPlotterType(GUIDToPlotterTypeConstant(instrumentType));
            if (IsControlDeskLayout(instrumentType))
            {
                base.GlobalProperties.UseCustomHeaderVisibility = true;
                HeaderVisible = false;
            }
            IPersistStreamInit iPersistStreamInit = (IPersistStreamInit)GetRCW();
            iPersistStreamInit.Load(instrumentStream);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Deserializes a child instrument for a ControlDesk layout file.
    /// </summary>
    public void DeserializeChildInstrumentControlDesk(PlotterTypeConstants plotterType, System.Runtime.InteropServices.ComTypes.IStream stream)
    {
        // Unlike Load, this path catches no exceptions, so a failed cast or stream load reaches
        // the caller. SetPlotterType still swallows its own errors.
        SetPlotterType(plotterType);
        IPersistStreamInit iPersistStreamInit = (IPersistStreamInit)GetRCW();
        iPersistStreamInit.Load(stream);
    }

    /// <summary>
    /// Sets the plotter type.
    /// </summary>
    /// <param name="plotterType">The plotter type.</param>
    public void SetPlotterType(PlotterTypeConstants plotterType)
    {
        try
        {
            // A COM instrument that does not implement IDeserializePlotter is left unchanged.
            if (GetComInstrument() is IDeserializePlotter deserializePlotter)
            {
                deserializePlotter.SetPlotterType(plotterType);
            }
        }
        catch (Exception)
        {
        }
    }

    private PlotterTypeConstants GUIDToPlotterTypeConstant(Guid guid)
    {
        // Maps each of three GUIDs to its plotter type; any other GUID yields
        // PLOTTERTYPE_UNDEFINED.
        PlotterTypeConstants result = PlotterTypeConstants.PLOTTERTYPE_UNDEFINED;
        if (guid == new Guid("1652A0F1-6A69-11d1-B1B5-006097771B65"))
        {
            result = PlotterTypeConstants.PLOTTERTYPE_CD_54;
        }
        else if (guid == new Guid("77FAAFAF-59FD-11d2-B2EA-006097771B65"))
        {
            result = PlotterTypeConstants.PLOTTERTYPE_CD_53;
        }
        else if (guid == new Guid("82178C50-6D67-11d1-B1BB-006097771B65"))
        {
            result = PlotterTypeConstants.PLOTTERTYPE_DEFAULT;
        }
        return result;
    }

    private bool IsControlDeskLayout(Guid guid)
    {
        bool result = false;
        // True for exactly the three GUIDs that GUIDToPlotterTypeConstant maps to a defined type,
        // so in Load a defined type and a ControlDesk layout always go together.
        if (guid == new Guid("1652A0F1-6A69-11d1-B1B5-006097771B65") || guid == new Guid("77FAAFAF-59FD-11d2-B2EA-006097771B65") || guid == new Guid("82178C50-6D67-11d1-B1BB-006097771B65"))
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// See CLR reference.
    /// </summary>
    public override void OnDeserialization(object sender)
    {
        // The header was read in the deserialization constructor. Making this adapter its owner
        // again ties it back to the instance that holds it.
        if (m_InstrumentHeaderPlotter != null)
        {
            m_InstrumentHeaderPlotter.SetOwner(this);
        }
    }

    /// <summary>
    /// Creates the connection object for the instrument
    /// </summary>
    /// <returns>The ConnectionObject</returns>
    protected override ConnectionObject CreateConnectionObject()
    {
        // OnEndCreating and GetVariableManager(axisID, signalID) look for this
        // PlotterConnectionObject type. If the connection object is of another type, they fall
        // back to null.
        return new PlotterConnectionObject(this);
    }

    /// <summary>
    /// Check if content of the given IVaVariableInfos is accepted.
    /// </summary>
    /// <param name="keyState">Current key state</param>
    /// <param name="xCoord">Actual x coordinate on screen</param>
    /// <param name="yCoord">Actual y coordinate on screen</param>
    /// <param name="variables">The VriableInfos to show.</param>
    /// <returns>
    /// true:	if source accepts <br/>
    /// false:	otherwise.	
    /// </returns>
    public bool AcceptVariableInfoItems(int keyState, int xCoord, int yCoord, IVaVariableInfos variables)
    {
        // Returns false when the COM instrument lacks the connection interface or throws, so a
        // failure looks the same as a refused drop.
        bool result = false;
        try
        {
            IDSComInstrumentConnection dSComInstrument = (IDSComInstrumentConnection)GetComInstrument();
            result = dSComInstrument.AcceptVariableInfoItems(keyState, xCoord, yCoord, variables);
        }
        catch (Exception)
        {
        }
        return result;
    }

    /// <summary>
    /// Connect the values of the given IVaVariableInfos with instrument.
    /// </summary>
    /// <param name="keyState">Current key state</param>
    /// <param name="xCoord">Actual x coordinate on screen</param>
    /// <param name="yCoord">Actual y coordinate on screen</param>
    /// <param name="variables">The VariableInfos to connect.</param>
    public void ConnectWithVariables(int keyState, int xCoord, int yCoord, IVaVariableInfos variables)
    {
        // This call and the following connection calls pass straight to the COM instrument and
        // swallow any exception, so a failed connect gives the caller no sign.
        try
        {
            IDSComInstrumentConnection dSComInstrument = (IDSComInstrumentConnection)GetComInstrument();
            dSComInstrument.ConnectWithVariables(keyState, xCoord, yCoord, variables);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Connects variable(s) to the instrument with some instrument specific default properties.
    /// </summary>
    /// <param name="variables">Information about variable(s)</param>
    public void ConnectWithDefaultVariables(IVaVariableInfos variables)
    {
        try
        {
            IDSComInstrumentConnection dSComInstrument = (IDSComInstrumentConnection)GetComInstrument();
            dSComInstrument.ConnectWithDefaultVariables(variables);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Connects a so-called Read Variable (variable info with input access) to an specified instrument property.
    /// </summary>
    /// <param name="variableInfo">Variable info</param>
    /// <param name="InstrumentProperty">Instrument property</param>
    public void ConnectReadVariable(IVaVariableInfo variableInfo, string InstrumentProperty)
    {
        try
        {
            IDSComInstrumentConnection dSComInstrument = (IDSComInstrumentConnection)GetComInstrument();
            dSComInstrument.ConnectReadVariable(variableInfo, InstrumentProperty);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Called when a variable is connected to replace another one.
    /// </summary>
    public void BeforeSwitchVariables()
    {
        try
        {
            IDSComInstrumentConnection dSComInstrument = (IDSComInstrumentConnection)GetComInstrument();
            dSComInstrument.BeforeSwitchVariables();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Called when a variable is replaced by a new one.
    /// </summary>
    public void AfterSwitchVariables()
    {
        try
        {
            IDSComInstrumentConnection dSComInstrument = (IDSComInstrumentConnection)GetComInstrument();
            dSComInstrument.AfterSwitchVariables();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns a variable manager
    /// </summary>
    /// <returns>Returns a variable manager.</returns>
    public override IVariableManager GetVariableManager()
    {
        // Always null here. Per-signal managers come from GetVariableManager(axisID, signalID) or
        // from the collection methods below.
        return null;
    }

    /// <summary>
    /// Returns a list with the selected variable managers.
    /// </summary>
    /// <returns>A collection with IVariableManager objects.</returns>	
    public VariableManagerCollection GetSelectedVariableManagers()
    {
        // The empty collection is created here and filled by the COM instrument. On any failure
        // the caller gets it empty or partly filled, never null.
        VariableManagerCollection variableManagerCollection = new VariableManagerCollection();
        try
        {
            IDSComInstrumentConnection dSComInstrument = (IDSComInstrumentConnection)GetComInstrument();
            dSComInstrument.GetSelectedVariableManagers(variableManagerCollection);
        }
        catch
        {
        }
        return variableManagerCollection;
    }

    /// <summary>
    /// Returns a list with the variable managers for the given axes.
    /// </summary>
    /// <param name="axisID">ID of the axis</param>
    /// <returns>A collection with IVariableManager objects.</returns>	
    public VariableManagerCollection GetVariableManagersForAxis(int axisID)
    {
        // Same pattern as GetSelectedVariableManagers: the COM instrument fills the new collection
        // for the given axis, and errors leave it as far as it got.
        VariableManagerCollection variableManagerCollection = new VariableManagerCollection();
        try
        {
            IDSComInstrumentConnection dSComInstrument = (IDSComInstrumentConnection)GetComInstrument();
            dSComInstrument.GetVariableManagersForAxis(axisID, variableManagerCollection);
        }
        catch
        {
        }
        return variableManagerCollection;
    }

    /// <summary>
    /// Returns all existing variable managers
    /// </summary>
    /// <returns>Returns a list of variable managers.</returns>
    public VariableManagerCollection GetAllVariableManagers()
    {
        // ShowLeadingRasterContextMenu builds its raster list from this collection; an empty
        // result there means no menu is shown.
        VariableManagerCollection variableManagerCollection = new VariableManagerCollection();
        try
        {
            IDSComInstrumentConnection dSComInstrument = (IDSComInstrumentConnection)GetComInstrument();
            dSComInstrument.GetAllVariableManagers(variableManagerCollection);
        }
        catch
        {
        }
        return variableManagerCollection;
    }

    /// <summary>
    /// implementation from template method
    /// </summary>
    protected override void OnEndCreating()
    {
        if (!IsActive)
        {
            IsActive = false;
        }
        base.OnEndCreating();
        // The connection object may not be a PlotterConnectionObject. In that case it gets no
        // OnEndCreating call, and the drag and drop manager receives null for it.
        PlotterConnectionObject plotterConnectionObject = base.ConnectionObjectInternal as PlotterConnectionObject;
        if (plotterConnectionObject != null)
        {
            plotterConnectionObject.OnEndCreating();
        }
        IMeasurementDragDropServices clientComponent = GetClientComponent<IMeasurementDragDropServices>();
        // The drag and drop manager is built only here. GetRelevantDropTarget,
        // GetContextMenuDragDrop and the drag data provider therefore rely on creation having
        // ended.
        m_PlotterDragAndDropManager = new DragDropAccessManager((IDragDropPlotter)GetComInstrument(), plotterConnectionObject, base.SensitiveRegion, m_LayeredWindow, clientComponent);
        // Inside an array, header settings follow the array's synchronization events, and
        // DetachParent removes this handler again. Outside an array, layout settings that do not
        // use the global header settings switch on custom visibility and take the variable
        // information flag from the layout.
        if (Parent is IArrayInstrument)
        {
            if (((IArrayInstrument)Parent).SynchronizationManager is ISynchronizationManagerEvents synchronizationManagerEvents)
            {
                synchronizationManagerEvents.SynchronizationInfoChanged += syncManager_SynchronizationInfoChanged;
            }
        }
        else if (GetClientComponent<ILayoutSettingsCalPre20>() is ILayoutSettingsCalPre20 layoutSettingsCalPre && !layoutSettingsCalPre.UseGlobalHeaderSettings)
        {
            UseCustomHeaderVisibility = true;
            DisplayVarInfo = layoutSettingsCalPre.ShowVariableInformation;
        }
    }

    public override void UpdateRedBorderState()
    {
        // Inside an array, the array updates the red border state instead, and CreateRedBorder
        // gives this plotter no red border of its own.
        if (Parent is IArrayInstrument)
        {
            ((ConnectableInstrument)Parent).UpdateRedBorderState();
        }
        else
        {
            base.UpdateRedBorderState();
        }
    }

    protected override RedBorder CreateRedBorder()
    {
        if (Parent is IArrayInstrument)
        {
            return null;
        }
        return base.CreateRedBorder();
    }

    public override void AttachParent(InstrumentCore parent)
    {
        // When attached to an array, the plotter takes over the array's shared header settings at
        // once instead of waiting for the next synchronization event.
        base.AttachParent(parent);
        if (parent is IArrayInstrument)
        {
            SynchronizeFromPlotterArrayIfNecessary();
        }
    }

    private void syncManager_SynchronizationInfoChanged(object sender, SynchronizationEventInfo e)
    {
        // Reacts only to the plotter header synchronization entry. Only values that differ are
        // assigned, so an event carrying this plotter's own settings changes nothing.
        if (e.ID == PlotterHeaderSynchronizationGuid.Guid && e.Info.GetSubInstrumentInfo() is IHeaderSynchronization headerSynchronization)
        {
            if (HeaderVisible != headerSynchronization.HeaderVisible)
            {
                HeaderVisible = headerSynchronization.HeaderVisible;
            }
            if (DisplayVarInfo != headerSynchronization.VariableInfoVisible)
            {
                DisplayVarInfo = headerSynchronization.VariableInfoVisible;
            }
            if (UseCustomHeaderVisibility != headerSynchronization.UseCustomSettings)
            {
                UseCustomHeaderVisibility = headerSynchronization.UseCustomSettings;
            }
        }
    }

    public override void DetachParent()
    {
        // The handler is removed while Parent still refers to the array, before the base call
        // detaches it.
        if (Parent is IArrayInstrument && ((IArrayInstrument)Parent).SynchronizationManager is ISynchronizationManagerEvents synchronizationManagerEvents)
        {
            synchronizationManagerEvents.SynchronizationInfoChanged -= syncManager_SynchronizationInfoChanged;
        }
        base.DetachParent();
    }

    protected override void OnStartDeleting()
    {
        // The header is deleted before the base deletion runs.
        m_InstrumentHeaderPlotter.Delete();
        base.OnStartDeleting();
    }

    public IVariableManager GetVariableManager(int axisID, int signalID)
    {
        IVariableManager result = null;
        // Returns null when the connection object is not a PlotterConnectionObject.
        if (base.ConnectionObjectInternal is PlotterConnectionObject plotterConnectionObject)
        {
            result = plotterConnectionObject.GetVariableManager(axisID, signalID);
        }
        return result;
    }

    /// <summary>
    /// InternalSelection casts this header to InstrumentHeader directly. The layout and paint code
    /// uses it only when that cast succeeds.
    /// </summary>
    public IInstrumentHeader Header => m_InstrumentHeaderPlotter.Header;

    /// <summary>
    /// Does nothing here. HandleCommandMessage calls it for the dialog commands, so a derived
    /// plotter that has the dialog overrides it.
    /// </summary>
    public virtual void ShowSignalsAxesDialog(bool selectSignals, bool forceAnalogSignals, bool forceBinarySignals)
    {
    }

    protected override bool HandleCommandMessage(uint message)
    {
        // The base result is kept for any other message, while the four plotter IDs always report
        // the message as handled.
        bool result = base.HandleCommandMessage(message);
        switch (message)
        {
            // Signal entries open the dialog on signals; axis entries open it on axes with analog
            // signals forced.
            case ID_PLOTTER_SIGNALS_PROPERTIES:
            case ID_PLOTTER_SIGNALS_DIALOG:
                ShowSignalsAxesDialog(selectSignals: true, forceAnalogSignals: false, forceBinarySignals: false);
                result = true;
                break;
            case ID_PLOTTER_AXES_PROPERTIES:
            case ID_PLOTTER_AXES_DIALOG:
                ShowSignalsAxesDialog(selectSignals: false, forceAnalogSignals: true, forceBinarySignals: false);
                result = true;
                break;
        }
        return result;
    }

    /// <summary>
    /// Gets or sets whether custom header visibility settings are used for the instrument or not.
    /// </summary>
    [DependencyMaster("F3D9CFA7-7AE7-4eee-88EE-7DCACD9FCE6D")]
    [LocalizableCategory("CATEGORY_INSTRUMENTHEADER", "torneTec.Visualization.Instruments.Properties.Resources", "InstrumentFundamentals", 1000)]
    [LocalizableDisplayName("DISPLAY_NAME_InstrumentCOMAdapterPlotter_UseCustomHeaderVisibility", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
    [LocalizableDescription("DESCRIPTION_InstrumentCOMAdapterPlotter_UseCustomHeaderVisibility", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
    [HelpID(503316564)]
    [SortOrder(100)]
    public bool UseCustomHeaderVisibility
    {
        get
        {
            return base.GlobalProperties.UseCustomHeaderVisibility;
        }
        set
        {
            // Changing the value refreshes the header display and then shares the new value with a
            // synchronizing array. Setting the same value does nothing.
            if (base.GlobalProperties.UseCustomHeaderVisibility != value)
            {
                base.GlobalProperties.UseCustomHeaderVisibility = value;
                m_InstrumentHeaderPlotter.UpdateHeaderDisplay();
                SynchronizePlotterArrayIfNecessary();
            }
        }
    }

    /// <summary>
    /// Gets or sets whether the header should be visible.
    /// </summary>
    [DependencyMaster("04A694B8-EC0C-4b2b-8972-28A6831F936C")]
    [SortOrder(50)]
    [DependencyBindings("F3D9CFA7-7AE7-4eee-88EE-7DCACD9FCE6D", true)]
    [LocalizableCategory("CATEGORY_INSTRUMENTHEADER", "torneTec.Visualization.Instruments.Properties.Resources", "InstrumentFundamentals", 1000)]
    [LocalizableDisplayName("DISPLAY_NAME_InstrumentCOMAdapterPlotter_HeaderVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
    [LocalizableDescription("DESCRIPTION_InstrumentCOMAdapterPlotter_HeaderVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
    [HelpID(503316565)]
    public bool HeaderVisible
    {
        get
        {
            return m_InstrumentHeaderPlotter.HeaderVisible;
        }
        set
        {
            // After the header and array are updated, the selection coloring is redone while
            // selected. UpdateSelectionColor picks the array's selection color only while the
            // header is hidden.
            if (m_InstrumentHeaderPlotter.HeaderVisible != value)
            {
                m_InstrumentHeaderPlotter.HeaderVisible = value;
                SynchronizePlotterArrayIfNecessary();
                if (InternalSelection)
                {
                    UpdateSelectionColor();
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets whether the variable info should be visible or not.
    /// </summary>
    [DependencyBindings("04A694B8-EC0C-4b2b-8972-28A6831F936C", true)]
    [DependencyBindings("F3D9CFA7-7AE7-4eee-88EE-7DCACD9FCE6D", true)]
    [LocalizableCategory("CATEGORY_INSTRUMENTHEADER", "torneTec.Visualization.Instruments.Properties.Resources", "InstrumentFundamentals", 1000)]
    [LocalizableDisplayName("DISPLAY_NAME_InstrumentCOMAdapterPlotter_DisplayVarInfo", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
    [LocalizableDescription("DESCRIPTION_InstrumentCOMAdapterPlotter_DisplayVarInfo", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
    [HelpID(503316566)]
    [SortOrder(10)]
    public bool DisplayVarInfo
    {
        get
        {
            return m_InstrumentHeaderPlotter.DisplayVarInfo;
        }
        set
        {
            // Unlike HeaderVisible, this setter leaves the selection color alone, since
            // UpdateSelectionColor does not read this value.
            if (m_InstrumentHeaderPlotter.DisplayVarInfo != value)
            {
                m_InstrumentHeaderPlotter.DisplayVarInfo = value;
                SynchronizePlotterArrayIfNecessary();
            }
        }
    }

    public override IDragDataProvider[] GetContextRelatedDragDataProvider(Point p)
    {
        // Returns a single provider. Its position is converted to screen coordinates and its
        // manager refreshed on every call, so the shared instance always reflects the latest
        // request.
        IDragDataProvider[] providers = new IDragDataProvider[1];
        m_DataProvider.Position = PointToScreen(p);
        m_DataProvider.DragDropAccessMgr = m_PlotterDragAndDropManager;
        providers[0] = m_DataProvider;
        return providers;
    }

    public override IDropTarget GetRelevantDropTarget(DragEventArgs e)
    {
        // The plotter's own drop targets take precedence, and the base target is used only when
        // the manager finds none. The manager exists only after OnEndCreating.
        IDropTarget dropTarget = m_PlotterDragAndDropManager.GetRelevantDropTarget(e);
        if (dropTarget == null)
        {
            dropTarget = base.GetRelevantDropTarget(e);
        }
        return dropTarget;
    }

    /// <summary>
    /// Clones an object by using the serialization mechanism.
    /// </summary>
    /// <returns>A copy of the object</returns>
    public static T CloneObject<T>(T obj)
    {
        using MemoryStream memoryStream = new MemoryStream(1000);
        // The Clone streaming context tells serialization callbacks that a copy is being made. The
        // object graph must be serializable, or Serialize throws. The buffer starts at 1000 bytes
        // and grows as needed, and the stream is rewound before the copy is read back.
        BinaryFormatter binaryFormatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
        binaryFormatter.Serialize(memoryStream, obj);
        memoryStream.Seek(0L, SeekOrigin.Begin);
        return (T)binaryFormatter.Deserialize(memoryStream);
    }

    public override ContextMenuStrip GetContextMenuDragDrop(Point point, DragEventArgs dragEventArgs)
    {
        // The plotter manager may add to or replace the base menu through the ref parameter. A
        // parent with a local menu then has its menu merged with the result.
        ContextMenuStrip result = base.GetContextMenuDragDrop(point, dragEventArgs);
        m_PlotterDragAndDropManager.FillContextMenuDragDrop(ref result, point, dragEventArgs);
        if (Parent is ILocalInstrumentContextMenu localInstrumentContextMenu)
        {
            ContextMenuStrip localContextMenuDragDrop = localInstrumentContextMenu.GetLocalContextMenuDragDrop(point, dragEventArgs);
            result = ContextMenuStripMerger.Merge(localContextMenuDragDrop, result, false);
        }
        return result;
    }

    public override ContextMenuStrip GetContextMenu(Point point)
    {
        return base.GetContextMenu(point);
    }

    [Browsable(false)]
    public ISynchronizationInfo GetSynchronizationInfo(out Guid ID)
    {
        // Plotters provide no synchronization info of their own: ID is set to its default value
        // and the result is null.
        ID = default(Guid);
        return null;
    }

    [Browsable(false)]
    void ISubInstrument.PreFilterMessage(Message msg, ref bool terminate)
    {
        // The explicit interface member forwards to the instrument's own PreFilterMessage.
        this.PreFilterMessage(msg, ref terminate);
    }

    [Browsable(false)]
    public string SubInstrumentDisplayName
    {
        // Both sub-instrument names are read from the instrument's Name.
        get
        {
            return base.Name;
        }
        set
        {
            m_SubInstrumentName = value;
        }
    }

    [Browsable(false)]
    public IKeyboardContext SubInstrumentKeyboardContext
    {
        get
        {
            // Null when the override interface is not an IBaseControlOverrides.
            IKeyboardContext result = null;
            if (GetOverrideInterface() is IBaseControlOverrides baseControlOverrides)
            {
                result = baseControlOverrides.GetActiveKeyboardContext();
            }
            return result;
        }
    }

    [Browsable(false)]
    public string SubInstrumentName
    {
        get
        {
            return base.Name;
        }
        set
        {
            m_SubInstrumentName = value;
        }
    }

    [Browsable(false)]
    public void UpdateSelectionColor()
    {
        // Colored selection applies only inside an IPlotterArray that enables it and is not
        // maximized, and only while the header is hidden locally or globally. Example: with
        // colored selection on, not maximized and HeaderVisible false, the axes take the plotter
        // foreground color and the background takes the array's selection color. With the header
        // visible both locally and globally, the else branch restores the default background.
        // InternalSelection is not checked here.
        if (Parent is IPlotterArray { ColoredSelectionEnabled: not false } plotterArray && !plotterArray.MaximizeState && (!HeaderVisible || !base.GlobalProperties.InstrumentHeaderVisible))
        {
            UseCustomColors = true;
            // These casts assume this adapter is a Plotter2InstrumentAdapter; for any other
            // derived type they throw InvalidCastException.
            YAxes yAxes = ((Plotter2InstrumentAdapter)this).YAxes;
            for (int i = 0; i < yAxes.Count; i++)
            {
                YAxis yAxis = yAxes.Item(i);
                yAxis.Color = base.GlobalProperties.PlotterForegroundColor;
            }
            ((Plotter2InstrumentAdapter)this).XAxis.Color = base.GlobalProperties.PlotterForegroundColor;
            BackgroundInternal.Color = plotterArray.SelectionColor;
        }
        else
        {
            UseCustomColors = false;
            BackgroundInternal.Color = base.GlobalProperties.PlotterBackgroundColor;
        }
    }

    [Browsable(false)]
    public bool InternalSelection
    {
        get
        {
            return m_InternalSelection;
        }
        set
        {
            // Colors change only when the value changes, but the navigator below is notified on
            // every set.
            if (value != m_InternalSelection)
            {
                m_InternalSelection = value;
                // When selected inside a plotter array, the header takes the selected colors at
                // once. The plot area is recolored too, but only when the header is hidden and the
                // array allows colored selection while not maximized, the same test
                // UpdateSelectionColor uses.
                if (value && Parent is IPlotterArray)
                {
                    ((InstrumentHeader)Header).SetBackgroundColor(base.ColorProvider.BackgroundSelected);
                    ((InstrumentHeader)Header).Design.Foreground = base.ColorProvider.ForegroundSelected;
                    if (!HeaderVisible || !base.GlobalProperties.InstrumentHeaderVisible)
                    {
                        if (Parent is IPlotterArray plotterArray && plotterArray.ColoredSelectionEnabled && !plotterArray.MaximizeState)
                        {
                            UseCustomColors = true;
                            YAxes yAxes = ((Plotter2InstrumentAdapter)this).YAxes;
                            for (int i = 0; i < yAxes.Count; i++)
                            {
                                YAxis yAxis = yAxes.Item(i);
                                yAxis.Color = base.GlobalProperties.PlotterForegroundColor;
                            }
                            XAxis xAxis = ((Plotter2InstrumentAdapter)this).XAxis;
                            xAxis.Color = base.GlobalProperties.PlotterForegroundColor;
                            BackgroundInternal.Color = plotterArray.SelectionColor;
                        }
                    }
                }
                else
                {
                    ((InstrumentHeader)Header).SetBackgroundColor(Color.White);
                    ((InstrumentHeader)Header).Design.Foreground = Color.Black;
                    // Deselecting, or selecting outside a plotter array, resets the header to
                    // white and black and the plot to the global background color.
                    UseCustomColors = false;
                    BackgroundInternal.Color = base.GlobalProperties.PlotterBackgroundColor;
                }
            }
            // This sits outside the change check. A navigator with a notification sink therefore
            // hears about selection and content on every assignment, even of the same value.
            if (base.NavigatorInfo is PlotterNavigatorInfo plotterNavigatorInfo && ((NavigatorInfoBase)plotterNavigatorInfo).NotificationSink != null)
            {
                ((NavigatorInfoBase)plotterNavigatorInfo).NotificationSink.OnSelectionStateChanged();
                ((NavigatorInfoBase)plotterNavigatorInfo).NotificationSink.OnContentChanged();
            }
        }
    }

    private void SynchronizePlotterArrayIfNecessary()
    {
        // Runs only when the lock is clear and the parent is a plotter array with header
        // synchronization enabled whose manager has a header entry; if any test fails, it does
        // nothing. All three values are written together, and the info is stored back under the
        // same GUID.
        if (!m_LockArrayInstrumentSynchronization && Parent is IArrayInstrument arrayInstrument && arrayInstrument is IPlotterArray { HeaderSynchronizationEnabled: not false } && arrayInstrument.SynchronizationManager is ISynchronizationManager synchronizationManager && synchronizationManager.GetSynchronizationInfo(PlotterHeaderSynchronizationGuid.Guid) is ISynchronizationInfo synchronizationInfo && synchronizationInfo.GetSubInstrumentInfo() is IHeaderSynchronization headerSynchronization)
        {
            headerSynchronization.UseCustomSettings = UseCustomHeaderVisibility;
            headerSynchronization.VariableInfoVisible = DisplayVarInfo;
            headerSynchronization.HeaderVisible = HeaderVisible;
            synchronizationManager.SetSynchronizationInfo(PlotterHeaderSynchronizationGuid.Guid, synchronizationInfo);
        }
    }

    private void SynchronizeFromPlotterArrayIfNecessary()
    {
        // Uses the same test as SynchronizePlotterArrayIfNecessary, without the lock check. The
        // lock is held while the three setters run, so each change updates the header locally
        // without writing back to the array. UseCustomHeaderVisibility is applied first, and its
        // setter also refreshes the header display.
        if (Parent is IArrayInstrument arrayInstrument && arrayInstrument is IPlotterArray { HeaderSynchronizationEnabled: not false } && arrayInstrument.SynchronizationManager is ISynchronizationManager synchronizationManager && synchronizationManager.GetSynchronizationInfo(PlotterHeaderSynchronizationGuid.Guid) is ISynchronizationInfo synchronizationInfo && synchronizationInfo.GetSubInstrumentInfo() is IHeaderSynchronization headerSynchronization)
        {
            m_LockArrayInstrumentSynchronization = true;
            UseCustomHeaderVisibility = headerSynchronization.UseCustomSettings;
            HeaderVisible = headerSynchronization.HeaderVisible;
            DisplayVarInfo = headerSynchronization.VariableInfoVisible;
            m_LockArrayInstrumentSynchronization = false;
        }
    }

    /// <summary>
    /// Sets the extent of the release behavior of the instrument.
    /// </summary>
    /// <param name="position">New position and size of the instrument</param>
    /// <returns>Size of the container window</returns>
    protected override Rectangle SetExtent(Rectangle position)
    {
        // While inactive, the base extent is still set but its result is replaced. The border and
        // then the header take their share, and the remaining rectangle is returned as the
        // container window size. Without a border, the full position is returned.
        if (!IsActive)
        {
            base.SetExtent(position);
            Rectangle result = position;
            if (m_Border != null)
            {
                result = m_Border.SetExtent(position);
                if (m_InstrumentHeaderPlotter.Header is InstrumentHeader instrumentHeader)
                {
                    result = instrumentHeader.SetExtent(result);
                }
            }
            return result;
        }
        return base.SetExtent(position);
    }

    /// <summary>
    /// Draws the instrument representation.
    /// </summary>
    /// <param name="e">Parameters concerning the pain event.</param>
    protected override void Draw(PaintEventArgs e)
    {
        base.Draw(e);
        // The inactive look is drawn only when a border exists, which OnActiveStateChanged ensures
        // while inactive. Position is shifted by the scroll offset into visible coordinates before
        // painting.
        if (!IsActive && m_InstrumentHeaderPlotter.Header is InstrumentHeader instrumentHeader && m_Border != null)
        {
            Rectangle position = Position;
            Point scrollOffset = base.ScrollOffset;
            position.Offset(-scrollOffset.X, -base.ScrollOffset.Y);
            using (SolidBrush brush = new SolidBrush(base.ColorProvider.BackgroundDisabledUnsel)) e.Graphics.FillRectangle(brush, position);
            m_Border.Draw(e);
            instrumentHeader.Paint(e.Graphics);
            // Example: a header height of 20 gives crossTop 25, and a bevel width of 2 with a
            // border width of 3 gives an inset of 5. For a position of (0, 0, 200, 100), the lines
            // run from (5, 25) to (195, 95) and from (195, 25) to (5, 95).
            int crossTop = instrumentHeader.Bounds.Height + 5;
            int crossInset = m_Border.BevelWidth + m_Border.Width;
            using Pen leftUpPen = new Pen(base.ColorProvider.ForegroundDisabledLeftUpUnSelected);
            using Pen rightDownPen = new Pen(base.ColorProvider.ForegroundDisabledRightDown);
            // Anti-aliasing is switched on for the diagonal lines.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(rightDownPen, position.X + crossInset, position.Y + crossTop, position.Right - crossInset, position.Bottom - crossInset);
            e.Graphics.DrawLine(rightDownPen, position.Right - crossInset, position.Y + crossTop, position.Left + crossInset, position.Bottom - crossInset);
            // The cross is drawn again one pixel up and to the left with the left-up pen, which gives
            // it a raised look.
            position.Offset(-1, -1);
            e.Graphics.DrawLine(leftUpPen, position.X + crossInset, position.Y + crossTop, position.Right - crossInset, position.Bottom - crossInset);
            e.Graphics.DrawLine(leftUpPen, position.Right - crossInset, position.Y + crossTop, position.Left + crossInset, position.Bottom - crossInset);
        }
    }

    /// <summary>
    /// Called when active-state has been changed
    /// </summary>
    /// <param name="sender">who sent this message</param>
    /// <param name="e">see <see cref="P:torneTec.Visualization.PropertyGrid.ActiveStateChangedEventArgs.IsActive" />.</param>
    protected override void OnActiveStateChanged(object sender, ActiveStateChangedEventArgs e)
    {
        // Nothing changes unless the header is an InstrumentHeader. Going inactive creates the
        // border once and lays out border and header over the visible position. Going active
        // reactivates the header, refreshes its display and disposes the border, so m_Border is
        // non-null only while inactive.
        if (m_InstrumentHeaderPlotter.Header is InstrumentHeader instrumentHeader)
        {
            if (!e.IsActive)
            {
                if (m_Border == null)
                {
                    m_Border = new Border(this);
                }
                Rectangle position = Position;
                Point scrollOffset = base.ScrollOffset;
                position.Offset(-scrollOffset.X, -base.ScrollOffset.Y);
                position = m_Border.SetExtent(position);
                instrumentHeader.HeaderActive = false;
                position = instrumentHeader.SetExtent(position);
            }
            else
            {
                instrumentHeader.HeaderActive = true;
                m_InstrumentHeaderPlotter.UpdateHeaderDisplay();
                if (m_Border != null)
                {
                    ((RootMember)m_Border).Dispose();
                    m_Border = null;
                }
            }
        }
        base.OnActiveStateChanged(sender, e);
    }

    /// <summary>
    /// Highlights the plotter ActiveX region for the planned drag and drop operation.
    /// </summary>
    public void HighlightSensitiveRegions(int keyState, int xCoord, int yCoord, IVaVariableInfos variables)
    {
        try
        {
            // The COM instrument fills in the highlight rectangle through the ref arguments, which
            // start at zero.
            int left = 0;
            int top = 0;
            int width = 0;
            int height = 0;
            IDragDropPlotter dragDropPlotter = (IDragDropPlotter)GetComInstrument();
            dragDropPlotter.GetHighlightRectange(ref left, ref top, ref width, ref height, PlotterDropRegions.PlotterDropRegions_None, -77);
            // In layered-window mode, the rectangle is moved into coordinates relative to the
            // instrument's position and handed to the layered window. The sensitive region is left
            // alone.
            if (!m_UseStandardHighlightRegion)
            {
                if (m_LayeredWindow is ILayeredWindow layeredWindow)
                {
                    Rectangle rectangle = new Rectangle(left, top, width, height);
                    rectangle.Offset(-Position.X, -Position.Y);
                    layeredWindow.Rectangle = rectangle;
                }
                return;
            }
            ISensitiveRegion sensitiveRegion = base.SensitiveRegion;
            IDSComInstrumentConnection dSComInstrument = (IDSComInstrumentConnection)GetComInstrument();
            // A zero region handle disables the sensitive region. A non-zero one becomes its
            // region, enabling it if needed. Any exception leaves the highlight as it was.
            IntPtr regionHandle = dSComInstrument.GetSensitiveRegion(keyState, xCoord, yCoord, variables);
            if (sensitiveRegion != null)
            {
                if (regionHandle.ToInt32() != 0)
                {
                    Region region = Region.FromHrgn(regionHandle);
                    sensitiveRegion.Region = region;
                    if (!sensitiveRegion.Enabled)
                    {
                        sensitiveRegion.Enabled = true;
                    }
                }
                else
                {
                    sensitiveRegion.Enabled = false;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Removes drop highlights.
    /// </summary>
    public void RemoveSensitiveRegions()
    {
        // Undoes HighlightSensitiveRegions in the same mode: either the layered window is hidden,
        // or the sensitive region is cleared and disabled. Unlike that method, this one catches no
        // exceptions.
        if (!m_UseStandardHighlightRegion)
        {
            if (m_LayeredWindow is ILayeredWindow layeredWindow)
            {
                layeredWindow.Show = false;
            }
            return;
        }
        base.SensitiveRegion.Region = null;
        base.SensitiveRegion.Enabled = false;
    }

    /// <summary>
    /// Called when the window receives a message.
    /// </summary>
    /// <param name="message">The message.</param>
    protected override void OnWindowMessage(Message message)
    {
        // Handles messages 516 and 517 only while a header is visible, locally or globally. The
        // mouse position is made relative to the instrument, corrected for scrolling, and tested
        // against the header icon area.
        if ((message.Msg == 517 || message.Msg == 516) && m_InstrumentHeaderPlotter != null && (m_InstrumentHeaderPlotter.HeaderVisible || base.GlobalProperties.InstrumentHeaderVisible))
        {
            Point pt = PointToClient(Control.MousePosition);
            Rectangle position = Position;
            Point location = position.Location;
            pt.Offset(-location.X + base.ScrollOffset.X, -Position.Location.Y + base.ScrollOffset.Y);
            if (pt.X > HEADER_ICON_TRIGGER_LEFT && pt.X < HEADER_ICON_TRIGGER_RIGHT && pt.Y < HEADER_ICON_TRIGGER_BOTTOM)
            {
                // Message 517 opens the raster menu. Message 516 stops the container from showing
                // its own context menu; menuStrip_Closed or the early return in
                // ShowLeadingRasterContextMenu allows it again.
                if (message.Msg == 517)
                {
                    ShowLeadingRasterContextMenu();
                }
                else
                {
                    base.InstrumentContainer.AllowContextMenu = false;
                }
            }
        }
        // The base handler always runs as well, including for the message that opened the menu.
        base.OnWindowMessage(message);
    }

    private void ShowLeadingRasterContextMenu()
    {
        bool untriggeredManagerTaken = true;
        // The snapshot is taken first, because hovering over entries changes the trigger settings
        // live and the close handler restores from this snapshot.
        StoreCurrentLeadingRasterStateForCancellation(TriggerSettings.TriggerModeEnabled, TriggerSettings.StartTrigger, TriggerSettings.StopTrigger, TriggerSettings.LeadingRasterEnabled, TriggerSettings.LeadingRaster);
        string activeRaster = "";
        // Label of the current leading raster, in the form name (platform name); the entry with
        // the same text gets the trigger-enabled image. Example: raster R1 on platform P gives "R1
        // (P)".
        if (m_CancelLeadingRaster != null)
        {
            activeRaster = m_CancelLeadingRaster.Name + " (" + m_CancelLeadingRaster.Platform.Name + ")";
        }
        VariableManagerCollection allVariableManagers = GetAllVariableManagers();
        // Without any connected signal there is nothing to offer, and no menu is shown.
        // AllowContextMenu was already set to false on the button-down message; the close handler
        // that restores it does not run in this case, so it is restored here.
        if (allVariableManagers == null || ((List<VariableManagerBase>)(object)allVariableManagers).Count <= 0)
        {
            base.InstrumentContainer.AllowContextMenu = true;
            return;
        }
        ToolStripMenuItem toolStripMenuItem = null;
        // The close handler re-enables the container menu and undoes any hovered settings that no
        // click committed.
        ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
        contextMenuStrip.Closed += menuStrip_Closed;
        contextMenuStrip.TopLevel = true;
        if (m_ShowTriggerMenuAsSubItems)
        {
            toolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem.Text = Properties.Resources.CONTEXT_MENU_TRIGGER_DISCRIPTION;
            toolStripMenuItem.Image = TriggerSettings.TriggerModeEnabled ? Properties.Resources.TriggerEnabled : Properties.Resources.TriggerDisabled;
            contextMenuStrip.Items.Add(toolStripMenuItem);
        }
        ToolStripItem toolStripItem = null;
        VariableManagerBase variableManagerBase = null;
        foreach (VariableManagerBase item in (List<VariableManagerBase>)(object)GetAllVariableManagers())
        {
            string rasterText = string.Empty;
            // Only managers whose signal lies on a triggered raster produce an entry; the others
            // are skipped by the continue statements. Each entry's tag is the first manager seen
            // for that raster text.
            if (IsTriggeredRaster(item))
            {
                if (item.GetVariableInfo() is IVaBufferVariableInfo { Signal: not null } vaBufferVariableInfo && vaBufferVariableInfo.Signal.Raster is ITriggeredRaster triggeredRaster)
                {
                    rasterText = triggeredRaster.Name + " (" + triggeredRaster.Platform.Name + ")";
                }
            }
            else
            {
                if (untriggeredManagerTaken)
                {
                    continue;
                }
                untriggeredManagerTaken = true;
                variableManagerBase = item;
                continue;
            }
            // In the flat layout, a raster text already in the strip is not added again, so
            // several signals on one raster give a single entry.
            if (!EntryExists(contextMenuStrip, rasterText))
            {
                toolStripItem = new ToolStripMenuItem();
                toolStripItem.Text = rasterText;
                toolStripItem.Tag = item;
                toolStripItem.Click += RasterContextMenu_Click;
                toolStripItem.MouseHover += RasterContextMenu_MouseHover;
                if (activeRaster == rasterText)
                {
                    toolStripItem.Image = Properties.Resources.TriggerEnabled;
                }
                if (m_ShowTriggerMenuAsSubItems)
                {
                    toolStripMenuItem.DropDownItems.Add(toolStripItem);
                }
                else
                {
                    contextMenuStrip.Items.Add(toolStripItem);
                }
            }
        }
        // The no-trigger entry is always added. When its tag holds no manager, clicking or
        // hovering it clears the leading raster and switches trigger mode off.
        toolStripItem = new ToolStripMenuItem();
        toolStripItem.Text = Properties.Resources.CONTEXTMENU_TRIGGER_NoTrigger;
        toolStripItem.Tag = variableManagerBase;
        toolStripItem.Click += RasterContextMenu_Click;
        toolStripItem.MouseHover += RasterContextMenu_MouseHover;
        if (m_ShowTriggerMenuAsSubItems)
        {
            toolStripMenuItem.DropDownItems.Add(toolStripItem);
        }
        else
        {
            contextMenuStrip.Items.Add(toolStripItem);
        }
        // The current-settings entry is added only when the list holds more than the no-trigger
        // entry, that is, when at least one raster entry exists. Example: two rasters give three
        // items, followed by a separator and the current-settings entry.
        if (m_ShowTriggerMenuAsSubItems)
        {
            if (toolStripMenuItem.DropDownItems.Count > 1)
            {
                toolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
                toolStripItem = new ToolStripMenuItem();
                toolStripItem.Text = Properties.Resources.CONTEXTMENU_TRIGGER_CurrentSettings;
                toolStripItem.Click += RasterContextMenu_Click;
                toolStripItem.MouseHover += RasterContextMenu_MouseHover;
                toolStripMenuItem.DropDownItems.Add(toolStripItem);
            }
        }
        else if (contextMenuStrip.Items.Count > 1)
        {
            contextMenuStrip.Items.Add(new ToolStripSeparator());
            toolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem.Text = Properties.Resources.CONTEXTMENU_TRIGGER_CurrentSettings;
            toolStripMenuItem.Click += RasterContextMenu_Click;
            toolStripMenuItem.MouseHover += RasterContextMenu_MouseHover;
            contextMenuStrip.Items.Add(toolStripMenuItem);
        }
        // The menu is shown on the container window, at the mouse position converted by this
        // instrument's PointToClient.
        contextMenuStrip.Show((Control)base.InstrumentContainer.ContainerWindow, PointToClient(Control.MousePosition));
    }

    private void menuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
        // Runs on every close, whether or not an entry was clicked.
        base.InstrumentContainer.AllowContextMenu = true;
        // The cancel check must run before the stored triggers and raster are cleared below,
        // because it reads them. Clearing afterwards keeps the references and the flag from
        // outliving the menu, so a click that comes after the close restores nothing.
        CancelContextMenuSettingsIfNecessary();
        m_RasterContextMenuCancelSetting = false;
        m_CancelStartTrigger = null;
        m_CancelStopTrigger = null;
        m_CancelLeadingRaster = null;
    }

    private void RasterContextMenu_Click(object sender, EventArgs e)
    {
        // Any click but "current settings" commits the selection, so the close handler must not undo it.
        m_RasterContextMenuCancelSetting &= sender is ToolStripItem clickedItem && clickedItem.Text == Properties.Resources.CONTEXTMENU_TRIGGER_CurrentSettings;
        // Only menu items are handled further. Their siblings lose the trigger image before the
        // chosen setting is applied.
        if (!(sender is ToolStripMenuItem toolStripMenuItem))
        {
            return;
        }
        for (int i = 0; i < toolStripMenuItem.Owner.Items.Count; i++)
        {
            if (toolStripMenuItem.Owner.Items[i] is ToolStripMenuItem siblingItem)
            {
                siblingItem.Image = null;
            }
        }
        // A tagged entry makes its signal's raster the leading raster, or none if that raster is
        // not triggered, and trigger mode follows the raster's stop trigger. An untagged entry
        // other than current settings clears the raster and turns trigger mode off. Current
        // settings restores the snapshot, since the flag is still true after such a click.
        if (toolStripMenuItem.Tag is VariableManagerBase variableManagerBase)
        {
            if (variableManagerBase.GetVariableInfo() is IVaBufferVariableInfo vaBufferVariableInfo)
            {
                if (vaBufferVariableInfo.Signal.Raster is ITriggeredRaster leadingRaster)
                {
                    TriggerSettings.LeadingRaster = leadingRaster;
                }
                else
                {
                    TriggerSettings.LeadingRaster = null;
                }
            }
            SwitchTriggeredModeIfNecessary(variableManagerBase);
        }
        else if (sender is ToolStripMenuItem untaggedItem)
        {
            if (untaggedItem.Text != Properties.Resources.CONTEXTMENU_TRIGGER_CurrentSettings)
            {
                TriggerSettings.LeadingRaster = null;
                SwitchTriggeredModeIfNecessary(null);
            }
            else
            {
                CancelContextMenuSettingsIfNecessary();
            }
        }
    }

    private void RasterContextMenu_MouseHover(object sender, EventArgs e)
    {
        // Hovering previews an entry by applying the same settings as a click and marks a hovered
        // triggered-raster entry with the trigger image. The settings stay only if an entry is
        // then clicked; otherwise the close handler restores the snapshot.
        if (!(sender is ToolStripMenuItem toolStripMenuItem))
        {
            return;
        }
        for (int i = 0; i < toolStripMenuItem.Owner.Items.Count; i++)
        {
            if (toolStripMenuItem.Owner.Items[i] is ToolStripMenuItem siblingItem)
            {
                siblingItem.Image = null;
            }
        }
        if (toolStripMenuItem.Tag is VariableManagerBase varManager)
        {
            varManager = toolStripMenuItem.Tag as VariableManagerBase;
            if (varManager != null && varManager.GetVariableInfo() is IVaBufferVariableInfo vaBufferVariableInfo)
            {
                if (vaBufferVariableInfo.Signal.Raster is ITriggeredRaster leadingRaster)
                {
                    TriggerSettings.LeadingRaster = leadingRaster;
                    toolStripMenuItem.Image = Properties.Resources.TriggerEnabled;
                }
                else
                {
                    TriggerSettings.LeadingRaster = null;
                }
                SwitchTriggeredModeIfNecessary(varManager);
            }
        }
        else if (toolStripMenuItem.Text != Properties.Resources.CONTEXTMENU_TRIGGER_CurrentSettings)
        {
            TriggerSettings.LeadingRaster = null;
            SwitchTriggeredModeIfNecessary(null);
        }
        else
        {
            CancelContextMenuSettingsIfNecessary();
        }
        // In the sub-item layout, the parent trigger item's image is updated to show whether
        // trigger mode is now on.
        if (toolStripMenuItem.OwnerItem is ToolStripMenuItem parentItem)
        {
            if (TriggerSettings.TriggerModeEnabled)
            {
                parentItem.Image = Properties.Resources.TriggerEnabled;
            }
            else
            {
                parentItem.Image = Properties.Resources.TriggerDisabled;
            }
        }
    }

    private void StoreCurrentLeadingRasterStateForCancellation(bool triggerMode, ITrigger startTrigger, ITrigger stopTrigger, bool leadingRasterEnabled, IRaster leadingRaster)
    {
        // Arms the cancel path. Until a committing click or the close,
        // CancelContextMenuSettingsIfNecessary restores these values.
        m_RasterContextMenuCancelSetting = true;
        m_CancelTriggeredMode = triggerMode;
        m_CancelStartTrigger = startTrigger;
        m_CancelStopTrigger = stopTrigger;
        m_CancelLeadingRaster = leadingRaster;
        m_CancelLeadingRasterEnabled = leadingRasterEnabled;
    }

    /// <summary>
    /// Restores the trigger state stored when the menu opened. It acts only until an entry other
    /// than "current settings" is clicked or the menu has closed, because both clear
    /// m_RasterContextMenuCancelSetting. If a leading raster was
    /// active before, only that raster is put back. Otherwise both triggers and the trigger mode
    /// are restored.
    /// </summary>
    private void CancelContextMenuSettingsIfNecessary()
    {
        if (m_RasterContextMenuCancelSetting)
        {
            if (m_CancelLeadingRasterEnabled)
            {
                TriggerSettings.LeadingRaster = m_CancelLeadingRaster;
                return;
            }
            TriggerSettings.StartTrigger = m_CancelStartTrigger;
            TriggerSettings.StopTrigger = m_CancelStopTrigger;
            if (TriggerSettings.TriggerModeEnabled != m_CancelTriggeredMode)
            {
                TriggerSettings.TriggerModeEnabled = m_CancelTriggeredMode;
            }
        }
    }

    private bool EntryExists(ContextMenuStrip menuItems, string text)
    {
        // Compares each top-level item's text exactly and stops at the first match; drop-down
        // children of those items are not searched.
        bool result = false;
        foreach (ToolStripItem item in menuItems.Items)
        {
            if (item.Text == text)
            {
                result = true;
                break;
            }
        }
        return result;
    }

    private bool EntryExists(ToolStripMenuItem menuItems, string text)
    {
        // Same test over the drop-down items of one menu item.
        bool result = false;
        foreach (ToolStripItem dropDownItem in menuItems.DropDownItems)
        {
            if (dropDownItem.Text == text)
            {
                result = true;
                break;
            }
        }
        return result;
    }

    private bool IsTriggeredRaster(VariableManagerBase varManager)
    {
        // False when the variable info is not buffer info, when it has no signal, or when the
        // signal's raster is not triggered.
        bool result = false;
        if (varManager.GetVariableInfo() is IVaBufferVariableInfo vaBufferVariableInfo && vaBufferVariableInfo.Signal != null && vaBufferVariableInfo.Signal.Raster is ITriggeredRaster)
        {
            result = true;
        }
        return result;
    }

    private void SwitchTriggeredModeIfNecessary(VariableManagerBase varManager)
    {
        // Trigger mode is on only for a manager whose signal's raster is triggered and has an
        // enabled stop trigger; a null manager or any other case turns it off. Example: a
        // triggered raster with a disabled stop trigger gives false. The setting is written only
        // when it changes.
        bool triggerModeEnabled = false;
        if (varManager != null && varManager.GetVariableInfo() is IVaBufferVariableInfo vaBufferVariableInfo && vaBufferVariableInfo.Signal.Raster is ITriggeredRaster triggeredRaster)
        {
            ITrigger stopTrigger = triggeredRaster.StopTrigger;
            if (stopTrigger != null && stopTrigger.Enabled)
            {
                triggerModeEnabled = true;
            }
        }
        if (triggerModeEnabled != TriggerSettings.TriggerModeEnabled)
        {
            TriggerSettings.TriggerModeEnabled = triggerModeEnabled;
        }
    }
}
