// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Instruments types, only what the plug-in calls.
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using torneTec.Common;
using torneTec.Common.VariableAccessLib;

namespace torneTec.Visualization.Instruments;

// Variable connections of one instrument; also the drop target for variables dropped on it.
[Serializable]
public abstract class ConnectionObject : ISerializable, IDropTarget
{
    protected ConnectionObject(ConnectableInstrument parent) { Owner = parent; }

    protected ConnectionObject(SerializationInfo info, StreamingContext context)
    {
        Owner = (ConnectableInstrument)info.GetValue("Owner", typeof(ConnectableInstrument));
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("Owner", Owner);
    }

    protected ConnectableInstrument Owner { get; }
    protected IClientComponentAccessProvider ClientComponentAccessProvider => Owner?.ClientComponentAccessProvider;

    protected InstrumentAttributes OwningInstrumentsAttributes =>
        Owner == null ? null : Attribute.GetCustomAttribute(Owner.GetType(), typeof(InstrumentAttributes), true) as InstrumentAttributes;

    protected object GlobalDisplayFormat => null;
    protected IVaVariableAccessManager VarAccessManager => Owner?.GetClientComponent<IVaVariableAccessManager>();

    protected abstract bool VariablesAreSupported(int keyState, int xCoord, int yCoord, IVaVariableInfos variables);
    protected abstract void HighlightSensitiveRegions(int keyState, int xCoord, int yCoord, IVaVariableInfos variables);
    protected abstract void RemoveSensitiveRegions();
    protected abstract DragDropEffects ConnectWithVariables(int keyState, int xCoord, int yCoord, IVaVariableInfos variables);
    protected abstract bool SupportsAdditionalWriteConnections();
    public abstract void ConnectReadVariable(string instrumentProperty, string variable);
    public abstract void ConnectWriteVariable(string variable, string instrumentProperty);
    public virtual void ConnectWithVariables(IVaVariableInfos variables) { }
    protected abstract VariableManagerCollection GetSelectedVariableManagers();
    protected abstract VariableManagerCollection GetAllVariableManagers();
    public virtual void LoadConnections() { }
    public virtual void SaveConnections() { }
    public virtual void SwitchAllVariables(string recordedDataItemName) => Switch(null, recordedDataItemName);
    public virtual void SwitchVariables(string fromRecordedDataItem, string toRecordedDataItem) => Switch(fromRecordedDataItem, toRecordedDataItem);
    public virtual bool IsSufficientConnected() => true;
    protected virtual void FillContextMenu(ref ContextMenuStrip toFill, Point point, DragEventArgs e) { }

    // Checks the variables against the instrument's attributes.
    protected bool VariablesAreSupported(IVaVariableInfos variables)
    {
        if (variables == null || variables.Count == 0)
            return false;
        InstrumentAttributes attributes = OwningInstrumentsAttributes;
        if (attributes != null && !attributes.SupportsBitVariables)
            for (int i = 0; i < variables.Count; i++)
                if (variables.Item(i)?.IsBitVariable == true)
                    return false;
        return true;
    }

    protected bool IsClipboardSupported(DragEventArgs e) => e?.Data != null && GetVariablesFromDropObject(e.Data) != null;

    protected IVaVariableInfos GetVariablesFromDropObject(IDataObject data)
    {
        try
        {
            return VarAccessManager?.GetVariableDataObject(data as System.Runtime.InteropServices.ComTypes.IDataObject)?.VariableInfos;
        }
        catch (Exception)
        {
            return null;
        }
    }

    protected void CheckVariableForAutomation(object variable, VariableManagerBase variableManager) { }

    public void ConnectAsMainVariable(IVaVariableInfo variable, VariableManagerBase variableManager)
    {
        if (variableManager == null)
            return;
        VaVariableAccessType accessType = variableManager is VariableManager vm ? vm.AccessTypeInternal : VaVariableAccessType.Read;
        IVaVariableAccessor accessor = variable == null ? null : VarAccessManager?.GetVariableAccessor(variable, accessType);
        variableManager.SetConnection(accessor, variable);
    }

    public void DisconnectMainVariable(VariableManagerBase variableManager) => variableManager?.SetConnection(null, null);

    // A variable's path starts with the name of its variable access ("Access/Variable"). Switching connects each
    // manager (of the access "from", or of any access) to the variable of the same name in the access "to", if
    // the catalogue has it.
    private void Switch(string from, string to)
    {
        foreach (VariableManagerBase manager in GetAllVariableManagers() ?? new VariableManagerCollection())
        {
            string path = manager.GetVariableInfo()?.Path;
            int slash = path?.IndexOf('/') ?? -1;
            if (slash < 0 || (from != null && path.Substring(0, slash) != from))
                continue;
            IVaVariableInfo target = VarAccessManager?.GetVariableInfo((object)(to + path.Substring(slash)));
            if (target != null)
                ConnectAsMainVariable(target, manager);
        }
    }

    internal VariableManagerCollection SelectedManagers() => GetSelectedVariableManagers() ?? new VariableManagerCollection();
    internal void FillMenu(ref ContextMenuStrip menu, Point point, DragEventArgs e) => FillContextMenu(ref menu, point, e);

    // Drop of variables on the instrument, as the host runs it.
    private IVaVariableInfos Acceptable(DragEventArgs e)
    {
        IVaVariableInfos variables = e?.Data == null ? null : GetVariablesFromDropObject(e.Data);
        return variables != null && VariablesAreSupported(variables) && VariablesAreSupported(e.KeyState, e.X, e.Y, variables) ? variables : null;
    }

    void IDropTarget.OnDragEnter(DragEventArgs e) => ((IDropTarget)this).OnDragOver(e);

    void IDropTarget.OnDragOver(DragEventArgs e)
    {
        IVaVariableInfos variables = Acceptable(e);
        e.Effect = variables != null ? DragDropEffects.Link : DragDropEffects.None;
        if (variables != null)
            HighlightSensitiveRegions(e.KeyState, e.X, e.Y, variables);
    }

    void IDropTarget.OnDragLeave(EventArgs e) => RemoveSensitiveRegions();

    void IDropTarget.OnDragDrop(DragEventArgs e)
    {
        RemoveSensitiveRegions();
        IVaVariableInfos variables = Acceptable(e);
        e.Effect = variables != null ? ConnectWithVariables(e.KeyState, e.X, e.Y, variables) : DragDropEffects.None;
        Owner?.UpdateRedBorderState();
    }
}
