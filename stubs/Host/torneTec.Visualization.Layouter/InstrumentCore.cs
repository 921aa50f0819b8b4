// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Layouter types, only what the plug-in calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using torneTec.Common;
using torneTec.Common.Automation.Enums;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Automation.Internal;
using torneTec.Visualization.DragAndDrop;
using torneTec.Visualization.Instruments;
using torneTec.Visualization.Instruments.DragAndDrop;
using torneTec.Visualization.Navigator;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Visualization.Layouter;

// Lowest base of every instrument. The host drives it through Create() and Delete().
[Serializable]
public abstract class InstrumentCore : IInstrumentCore, INavigatorInfoAccess, ISerializable, IDeserializationCallback,
    IInstrumentCoreInternal, IZOrderInternal
{
    private static int s_LastID;
    private Rectangle m_Position;
    private bool m_IsActive = true;
    private bool m_Selected;
    private string m_Name;
    private readonly ISensitiveRegion m_SensitiveRegion = new SensitiveRegion();
    private SelectionBorderStyle m_SelectionBorderStyle;

    protected InstrumentCore() { UniqueID = ++s_LastID; }

    protected InstrumentCore(SerializationInfo info, StreamingContext context) : this()
    {
        m_Name = info.GetString("Name");
        m_IsActive = info.GetBoolean("IsActive");
        m_Position = (Rectangle)info.GetValue("Position", typeof(Rectangle));
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("Name", m_Name);
        info.AddValue("IsActive", m_IsActive);
        info.AddValue("Position", m_Position);
    }

    public virtual void OnDeserialization(object sender) { }

    // Host life cycle: creation and deletion as the host runs them.
    public void Create()
    {
        PrepareCreating();
        OnStartCreating();
        CreateParts();
        NavigatorInfo = CreateNavigatorInfo();
        OnEndCreating();
        IsCreated = true;
        (InstrumentContainer as LayoutPage)?.Instruments.Add(this);
    }

    internal bool IsCreated { get; private set; }

    internal virtual void PrepareCreating() { }
    internal virtual void CreateParts() { }

    public void Delete()
    {
        IsCreated = false;
        (InstrumentContainer as LayoutPage)?.Instruments.Remove(this);
        OnStartDeleting();
    }

    public string Name
    {
        get => m_Name;
        set { m_Name = value; NameSet(); }
    }

    internal virtual void NameSet() { }

    [Browsable(false)]
    public int UniqueID { get; }
    public virtual bool IsValid => true;

    // Every assignment tells the instrument its state, as the host does.
    [Browsable(false)]
    public bool IsActive
    {
        get => m_IsActive;
        set { m_IsActive = value; OnActiveStateChanged(this, new ActiveStateChangedEventArgs(value)); }
    }

    [Browsable(false)]
    public InstrumentCore Parent { get; private set; }
    [Browsable(false)]
    public IInstrumentContainer InstrumentContainer { get; set; }
    [Browsable(false)]
    public IClientComponentAccessProvider ClientComponentAccessProvider { get; set; }

    // The instrument selected last is the page's main item, as on a layout.
    public void Select(bool addToSelection)
    {
        m_Selected = true;
        if (InstrumentContainer is LayoutPage page)
            page.MainItem = this;
    }
    public void Deselect() => m_Selected = false;
    public bool IsSelected() => m_Selected;

    // Setting the position runs SetExtent, as the layout page does.
    public Rectangle Position
    {
        get => m_Position;
        set => SetExtent(value);
    }

    [Browsable(false)]
    public Point ScrollOffset => Point.Empty;
    [Browsable(false)]
    public IntPtr WindowHandle => InstrumentContainer?.ContainerWindow?.WindowHandle ?? IntPtr.Zero;

    public Point PointToScreen(Point p) => InstrumentContainer?.ContainerWindow?.PointToScreen(p) ?? p;

    public Point PointToClient(Point p) => InstrumentContainer?.ContainerWindow is Control c ? c.PointToClient(p) : p;

    protected virtual Rectangle SetExtent(Rectangle position)
    {
        m_Position = position;
        return position;
    }

    protected virtual void Draw(PaintEventArgs e) { }
    // The layout page paints each of its instruments.
    internal virtual void Paint(PaintEventArgs e) => Draw(e);
    protected virtual void OnWindowMessage(Message message) { }
    // The host's window procedure hands the container window's messages to the instrument.
    public void DispatchWindowMessage(Message message) => OnWindowMessage(message);
    protected virtual bool HandleCommandMessage(uint message) => false;
    public virtual void PreFilterMessage(Message msg, ref bool terminate) { }

    public virtual void AttachParent(InstrumentCore parent) => Parent = parent;
    public virtual void DetachParent() => Parent = null;

    protected virtual void InitNew() { }
    protected virtual void OnStartCreating() { }
    protected virtual void OnEndCreating() { }
    protected virtual void OnStartDeleting() { }
    protected virtual void OnActiveStateChanged(object sender, ActiveStateChangedEventArgs e) { }

    public virtual ContextMenuStrip GetContextMenu(Point point) => new ContextMenuStrip();
    public virtual ContextMenuStrip GetContextMenuDragDrop(Point point, DragEventArgs dragEventArgs) => new ContextMenuStrip();
    public virtual IDropTarget GetRelevantDropTarget(DragEventArgs e) => null;
    public virtual IDragDataProvider[] GetContextRelatedDragDataProvider(Point p) => new IDragDataProvider[0];

    protected ISensitiveRegion SensitiveRegion => m_SensitiveRegion;

    // Variable drags out of the instrument.
    public IDragDataMerger CreateDragDataMerger(string format)
    {
        IVaVariableAccessManager manager = GetClientComponent<IVaVariableAccessManager>();
        return manager == null ? null : new DragDataMergerVariables(manager);
    }

    public void FillDataMerger(IDragDataMerger data)
    {
        if (data == null || !(this is ConnectableInstrument ci) || ci.ConnectionObjectInternal == null)
            return;
        foreach (VariableManagerBase manager in ci.ConnectionObjectInternal.SelectedManagers())
        {
            IVaVariableInfo info = manager.GetVariableInfo();
            if (info != null)
                data.Append(info);
        }
    }

    protected virtual INavigatorInfo CreateNavigatorInfo() => null;
    [Browsable(false)]
    public INavigatorInfo NavigatorInfo { get; private set; }

    public T GetClientComponent<T>() where T : class => ClientComponentAccessProvider?.GetComponent<T>();

    // Automation access of the host (the plug-in casts itself to these interfaces).
    string IInstrumentCoreInternal.Name { get => Name; set => Name = value; }
    string IInstrumentCoreInternal.TypeName => GetType().Name;
    IRectangle IInstrumentCoreInternal.Position => null;
    int IInstrumentCoreInternal.UniqueID => UniqueID;
    object IInstrumentCoreInternal.Parent => Parent;
    SelectionBorderStyle IInstrumentCoreInternal.SelectionBorderStyle { get => m_SelectionBorderStyle; set => m_SelectionBorderStyle = value; }
    bool IInstrumentCoreInternal.Selected => IsSelected();
    bool IInstrumentCoreInternal.IsMainItem { get => InstrumentContainer?.MainItem == this; set { if (value) Select(true); } }
    bool IInstrumentCoreInternal.Active { get => IsActive; set => IsActive = value; }
    void IInstrumentCoreInternal.Delete() => Delete();
    void IInstrumentCoreInternal.Deselect() => Deselect();
    void IInstrumentCoreInternal.Select() => Select(false);
    void IInstrumentCoreInternal.SelectMulti() => Select(true);
    void IZOrderInternal.MoveDown() { }
    void IZOrderInternal.MoveUp() { }
    void IZOrderInternal.MoveToTop() { }
    void IZOrderInternal.MoveToBottom() { }
}
