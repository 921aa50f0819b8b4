// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Navigator types, only what the plug-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using torneTec.Visualization.DragAndDrop;
using torneTec.Visualization.Instruments;

namespace torneTec.Visualization.Navigator;

// A node of the navigator tree as the host's navigator reads it.
public interface INavigatorInfo
{
    INavigatorInfos Children { get; }
    IList<NavigatorItemElement> Elements { get; }
    IList<INavigatorCommand> Commands { get; }
}

public interface INavigatorInfos : IEnumerable<INavigatorInfo>
{
    int Count { get; }
    bool Expanded { get; set; }
    void SetNotificationSink(INavigatorInfosCallback sink);
    INavigatorInfosCallback NotificationSink { get; }
    INavigatorInfo this[int index] { get; }
}

public interface INavigatorInfosCallback
{
    void OnCollectionChanged();
}

public interface INavigatorInfoCallback
{
    void OnContentChanged();
    void OnSelectionStateChanged();
}

public interface INavigatorInfoAccess
{
    INavigatorInfo NavigatorInfo { get; }
}

public interface INavigatorInfosAccess
{
    INavigatorInfos NavigatorInfos { get; }
}

// A command of a node; the host's navigator runs it with Execute.
public interface INavigatorCommand
{
    bool Enabled { get; }
    bool IsCompatible(INavigatorCommand command);
    void Execute();
}

public interface INavigatorDeleteSupport
{
    void Delete();
    void Deleted();
    void Deleting();
    bool IsDeletingPossible { get; }
}

public interface INavigatorMultipleDeleteSupport
{
    void Deleted();
    void Deleting();
}

public class NavigatorInfoEnumerator : IEnumerator<INavigatorInfo>
{
    private readonly INavigatorInfos m_Infos;
    private int m_Index = -1;

    public NavigatorInfoEnumerator(INavigatorInfos infos) { m_Infos = infos; }

    public INavigatorInfo Current => m_Infos[m_Index];
    object IEnumerator.Current => Current;
    public bool MoveNext() => ++m_Index < m_Infos.Count;
    public void Reset() => m_Index = -1;
    public void Dispose() { }
}

[Flags]
public enum NavigatorItemState { Selected = 1, Alert = 2 }

public abstract class NavigatorItemElement
{
    public string ToolTipText { get; set; }
    public Rectangle Bounds { get; set; }
    public virtual int NecessaryWidth => 0;
    public virtual void Draw(Graphics g, NavigatorItemState state) { }
}

public class NavigatorItemImageElement : NavigatorItemElement
{
    public NavigatorItemImageElement() { }
    public virtual Bitmap Image { get; set; }
    public bool EnableAlertOverlay { get; set; }
    public override int NecessaryWidth => Image?.Width ?? 0;

    // The alert overlay is a red mark on the lower right quarter of the image.
    public override void Draw(Graphics g, NavigatorItemState state)
    {
        if (Image != null)
            g.DrawImage(Image, Bounds.Location);
        if (EnableAlertOverlay && (state & NavigatorItemState.Alert) != 0)
            g.FillRectangle(Brushes.Red, Bounds.X + Bounds.Width / 2, Bounds.Y + Bounds.Height / 2, Bounds.Width - Bounds.Width / 2, Bounds.Height - Bounds.Height / 2);
    }
}

public class NavigatorItemTextElement : NavigatorItemElement
{
    public NavigatorItemTextElement() { }
    public string Text { get; set; }
    public override int NecessaryWidth => string.IsNullOrEmpty(Text) ? 0 : TextRenderer.MeasureText(Text, Control.DefaultFont).Width;

    public override void Draw(Graphics g, NavigatorItemState state)
    {
        if (!string.IsNullOrEmpty(Text))
            TextRenderer.DrawText(g, Text, Control.DefaultFont, Bounds.Location,
                (state & NavigatorItemState.Selected) != 0 ? SystemColors.HighlightText : SystemColors.ControlText);
    }
}

public class ConnectionElement : NavigatorItemElement
{
    public ConnectionElement(IVariableAdapter variableAdapter) { }
}

public class VariableTypeElement : NavigatorItemElement
{
    public VariableTypeElement(IVariableAdapter variableAdapter) { }
}

public class VariableNameElement : NavigatorItemElement
{
    public VariableNameElement(IVariableAdapter variableAdapter) { }
}

// A node: keeps its children, elements, commands and the host's sink.
public abstract class NavigatorInfoBase : INavigatorInfo, IDisposable
{
    private readonly List<NavigatorItemElement> m_Elements = new List<NavigatorItemElement>();
    private readonly List<INavigatorCommand> m_Commands = new List<INavigatorCommand>();

    protected NavigatorInfoBase() { }

    public INavigatorInfo Parent { get; set; }
    protected INavigatorInfos Children { get; set; }
    protected IList<NavigatorItemElement> ElementsInternal => m_Elements;
    protected IList<INavigatorCommand> CommandsInternal => m_Commands;
    public INavigatorInfoCallback NotificationSink { get; set; }

    // The navigator links the children it reads to this node.
    INavigatorInfos INavigatorInfo.Children
    {
        get
        {
            for (int i = 0; i < (Children?.Count ?? 0); i++)
                if (Children[i] is NavigatorInfoBase child)
                    child.Parent = this;
            return Children;
        }
    }
    IList<NavigatorItemElement> INavigatorInfo.Elements => m_Elements;
    IList<INavigatorCommand> INavigatorInfo.Commands => m_Commands;

    public virtual bool IsHighlighted => false;
    public virtual bool IsAlert => false;
    public virtual IDragDataProvider DragDataProvider => null;

    public virtual void Select() { }
    public virtual void AddToSelection() { }
    public virtual void DeselectInternal() { }

    public virtual void OnDragEnter(DragEventArgs e) { }
    public virtual void OnDragOver(DragEventArgs e) { }
    public virtual void OnDragDrop(DragEventArgs e) { }
    public virtual void OnDragLeave(EventArgs e) { }

    protected void UpdateContent() => NotificationSink?.OnContentChanged();
    protected void OnChildContentChanged() => (Parent as NavigatorInfoBase)?.UpdateContent();

    protected bool Disposed { get; private set; }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing) => Disposed = true;
}
