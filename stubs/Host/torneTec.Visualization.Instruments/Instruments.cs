// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Instruments types, only what the plug-in calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.IO;
using System.Windows.Forms;
using torneTec.Common.Interop.Win32Native;
using torneTec.PlotterLib4;
using torneTec.Visualization.Instruments.COMInterfaces;
using torneTec.Visualization.Layouter;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Visualization.Instruments;

public delegate void OnEnabledStateChanged(bool newValue);
public delegate void OnPropertyChanged(object newValue);

// Settings shared by all instruments of a layout.
public interface IGlobalProperties
{
    bool UseCustomHeaderVisibility { get; set; }
    bool InstrumentHeaderVisible { get; }
    bool DisplayVariableInfo { get; }
    Color PlotterBackgroundColor { get; }
    Color PlotterForegroundColor { get; }
    event OnPropertyChanged GlobalTextFontChanged;
    event OnEnabledStateChanged InstrumentHeaderVisibleChanged;
    event OnEnabledStateChanged DisplayVariableInfoChanged;
}

// The layout's settings object; each change raises its event.
[Serializable]
public class GlobalProperties : IGlobalProperties
{
    private bool m_HeaderVisible = true;
    private bool m_DisplayVariableInfo = true;
    private Font m_GlobalTextFont = Control.DefaultFont;

    public bool UseCustomHeaderVisibility { get; set; }
    public Color PlotterBackgroundColor { get; set; } = Color.White;
    public Color PlotterForegroundColor { get; set; } = Color.Black;

    public bool InstrumentHeaderVisible
    {
        get => m_HeaderVisible;
        set { if (m_HeaderVisible != value) { m_HeaderVisible = value; InstrumentHeaderVisibleChanged?.Invoke(value); } }
    }

    public bool DisplayVariableInfo
    {
        get => m_DisplayVariableInfo;
        set { if (m_DisplayVariableInfo != value) { m_DisplayVariableInfo = value; DisplayVariableInfoChanged?.Invoke(value); } }
    }

    public Font GlobalTextFont
    {
        get => m_GlobalTextFont;
        set { m_GlobalTextFont = value; GlobalTextFontChanged?.Invoke(value); }
    }

    [field: NonSerialized] public event OnPropertyChanged GlobalTextFontChanged;
    [field: NonSerialized] public event OnEnabledStateChanged InstrumentHeaderVisibleChanged;
    [field: NonSerialized] public event OnEnabledStateChanged DisplayVariableInfoChanged;
}

public interface IColorProvider
{
    Color BackgroundSelected { get; }
    Color ForegroundSelected { get; }
    Color BackgroundDisabledUnsel { get; }
    Color ForegroundDisabledLeftUpUnSelected { get; }
    Color ForegroundDisabledRightDown { get; }
}

internal sealed class ColorProvider : IColorProvider
{
    public Color BackgroundSelected => SystemColors.Highlight;
    public Color ForegroundSelected => SystemColors.HighlightText;
    public Color BackgroundDisabledUnsel => SystemColors.Control;
    public Color ForegroundDisabledLeftUpUnSelected => SystemColors.ControlLightLight;
    public Color ForegroundDisabledRightDown => SystemColors.ControlDark;
}

[Serializable]
public abstract class InstrumentRoot : InstrumentCore
{
    private static readonly IColorProvider s_ColorProvider = new ColorProvider();
    private IGlobalProperties m_GlobalProperties = new GlobalProperties();

    protected InstrumentRoot() { }

    protected InstrumentRoot(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        UseCustomColors = info.GetBoolean("UseCustomColors");
        m_GlobalProperties = (IGlobalProperties)info.GetValue("GlobalProperties", typeof(IGlobalProperties));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue("UseCustomColors", UseCustomColors);
        info.AddValue("GlobalProperties", m_GlobalProperties);
    }

    // The host gives all instruments of a layout the same object; a new instrument has its own.
    [Browsable(false)]
    public IGlobalProperties GlobalProperties
    {
        get => m_GlobalProperties ??= new GlobalProperties();
        set => m_GlobalProperties = value;
    }

    public event EventHandler NameChanged;
    internal override void NameSet() => NameChanged?.Invoke(this, EventArgs.Empty);

    public void SetModified() { }

    protected IColorProvider ColorProvider => s_ColorProvider;
    public bool UseCustomColors { get; set; }
}

[Serializable]
public abstract class ConnectableInstrument : InstrumentRoot
{
    private RedBorder m_RedBorder;

    protected ConnectableInstrument() { }

    protected ConnectableInstrument(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        ConnectionObjectInternal = (ConnectionObject)info.GetValue("ConnectionObject", typeof(ConnectionObject));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue("ConnectionObject", ConnectionObjectInternal);
    }

    // A deserialized instrument loads the connections of its stored connection object.
    internal override void PrepareCreating() => ConnectionObjectInternal?.LoadConnections();

    // A deserialized instrument keeps its stored connection object.
    internal override void CreateParts()
    {
        if (ConnectionObjectInternal == null)
            ConnectionObjectInternal = CreateConnectionObject();
    }

    [Browsable(false)]
    public ConnectionObject ConnectionObjectInternal { get; private set; }
    protected abstract ConnectionObject CreateConnectionObject();

    public virtual IVariableManager GetVariableManager() => null;

    public virtual void UpdateRedBorderState()
    {
        if (ConnectionObjectInternal != null && !ConnectionObjectInternal.IsSufficientConnected())
            m_RedBorder ??= CreateRedBorder();
        else
        {
            m_RedBorder?.Dispose();
            m_RedBorder = null;
        }
    }

    protected virtual RedBorder CreateRedBorder() => new RedBorder();

    // The red border is drawn around the instrument.
    internal override void Paint(PaintEventArgs e)
    {
        base.Paint(e);
        m_RedBorder?.Draw(e.Graphics, Position);
    }

    // Variables dropped on the instrument go to its connection object.
    public override IDropTarget GetRelevantDropTarget(DragEventArgs e) => ConnectionObjectInternal;

    public override ContextMenuStrip GetContextMenuDragDrop(Point point, DragEventArgs dragEventArgs)
    {
        ContextMenuStrip menu = base.GetContextMenuDragDrop(point, dragEventArgs);
        ConnectionObjectInternal?.FillMenu(ref menu, point, dragEventArgs);
        return menu;
    }
}

// Instrument that hosts a COM control.
[Serializable]
public abstract class InstrumentCOMAdapter : ConnectableInstrument
{
    [NonSerialized] private object m_OverrideInterface;
    [NonSerialized] private byte[] m_ControlState;

    protected InstrumentCOMAdapter() { SetSite(); }

    protected InstrumentCOMAdapter(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        SetSite();
        m_ControlState = (byte[])info.GetValue("ControlState", typeof(byte[]));
    }

    // The control's state is written through its IPersistStreamInit.
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        MemoryStream state = new MemoryStream();
        ((IPersistStreamInit)GetRCW()).Save(new MemoryComStream(state), false);
        info.AddValue("ControlState", state.ToArray());
    }

    // Like a COM container, the host hands the control its site: the instrument, asked for variable managers
    // through the instrument's callback interface.
    private void SetSite()
    {
        if (GetRCW() is Plotter2Class control)
            control.VariableManagerProvider = (axisID, signalID) => (IVariableManager)GetType().GetInterface("IVariableManagerAccessPlotter")
                ?.GetMethod("GetVariableManager").Invoke(this, new object[] { axisID, signalID });
    }

    // A deserialized control reads its state first, taking its variable managers from the stored connection
    // object; then the connections are loaded. The control is shown in the container window, and a right click on
    // it shows the instrument's context menu there while the page allows one.
    internal override void PrepareCreating()
    {
        if (m_ControlState != null)
            ((IPersistStreamInit)GetRCW()).Load(new MemoryComStream(new MemoryStream(m_ControlState)));
        m_ControlState = null;
        base.PrepareCreating();
        if (GetRCW() is Control control && InstrumentContainer?.ContainerWindow is Control window)
        {
            control.Bounds = Position;
            window.Controls.Add(control);
            control.MouseUp += (s, e) =>
            {
                Point point = window.PointToClient(control.PointToScreen(e.Location));
                if (e.Button == MouseButtons.Right && InstrumentContainer.AllowContextMenu)
                    GetContextMenu(point).Show(window, point);
            };
        }
    }

    // A deleted instrument's control is taken off the container window.
    protected override void OnStartDeleting()
    {
        if (GetRCW() is Control control)
            control.Parent?.Controls.Remove(control);
        base.OnStartDeleting();
    }

    protected override Rectangle SetExtent(Rectangle position)
    {
        if (GetRCW() is Control control)
            control.Bounds = position;
        return base.SetExtent(position);
    }

    // An inactive instrument's control is hidden; the instrument draws itself on the page instead.
    protected override void OnActiveStateChanged(object sender, ActiveStateChangedEventArgs e)
    {
        if (GetRCW() is Control control)
            control.Visible = e.IsActive;
        base.OnActiveStateChanged(sender, e);
    }

    // The host's right-click menu offers the control's own menu; a chosen entry's id goes to HandleCommandMessage.
    public override ContextMenuStrip GetContextMenu(Point point)
    {
        ContextMenuStrip menu = base.GetContextMenu(point);
        if (this is DSIInstrumentContext context)
            foreach (var (id, text) in Plotter2Class.MenuEntries(context.GetContextMenu(point.X, point.Y)))
                menu.Items.Add(text, null, (s, e) => HandleCommandMessage((uint)id));
        return menu;
    }

    protected abstract object GetRCW();
    protected object GetComInstrument() => GetRCW();
    protected object GetOverrideInterface() => m_OverrideInterface;
    protected void SetOverrideInterface(object overrides) => m_OverrideInterface = overrides;

    public virtual void Load(Guid instrumentType, string instrumentName, int left, int top, int width, int height,
        System.Runtime.InteropServices.ComTypes.IStream instrumentStream, string documentPath) { }

    public virtual void COMInstrumentPropertyChanged(string propertyIdentification) { }

    // The control's notifications reach the instrument once it is created.
    protected bool PropertyChangedNotificationAllowed => IsCreated;
}
