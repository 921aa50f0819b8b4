// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Instruments.Navigator.Commands types, only what the plug-in calls.
using System;
using System.Windows.Forms;
using torneTec.Common.VariableAccessLib;
using torneTec.Visualization.Navigator;

namespace torneTec.Visualization.Instruments.Navigator.Commands;

// Common base of the variable commands (cut, copy, paste, delete) of a navigator node.
public abstract class VariableCommandBase : INavigatorCommand
{
    internal const string VariableFormat = "torneTec Variable Information";
    private readonly InstrumentRoot m_Instrument;

    protected VariableCommandBase(IVariableManager variableManager) { VariableManager = variableManager as VariableManagerBase; }
    protected VariableCommandBase(InstrumentRoot instrument) { m_Instrument = instrument; }

    public VariableManagerBase VariableManager { get; set; }
    protected VariableManagerBase VariableManagerBase => VariableManager;

    protected ConnectionObject ConnectionObject =>
        VariableManager?.ConnectionObject ?? (m_Instrument as ConnectableInstrument)?.ConnectionObjectInternal;

    protected IVaVariableAccessManager VariableAccessManager =>
        (m_Instrument ?? (InstrumentRoot)VariableManager?.OwnerInternal)?.GetClientComponent<IVaVariableAccessManager>();

    public virtual bool Enabled => true;
    public virtual bool IsCompatible(INavigatorCommand command) => command != null && command.GetType() == GetType();
    public virtual void Execute() { }

    internal IVaVariableInfos MainVariableInfos()
    {
        IVaVariableInfo info = VariableManager?.GetMainVariableInfo();
        if (info == null || !(VariableAccessManager?.CreateInstance(typeof(IVaVariableInfos).GUID) is IVaVariableInfos infos))
            return null;
        infos.Add(info);
        return infos;
    }

    internal static void CopyToClipboard(IVaVariableInfos infos)
    {
        if (infos == null || infos.Count == 0)
            return;
        try { Clipboard.SetDataObject(new DataObject(VariableFormat, infos)); }
        catch (Exception) { }
    }

    internal void DisconnectMain()
    {
        if (VariableManager != null)
            ConnectionObject?.DisconnectMainVariable(VariableManager);
    }
}

public class VariablePasteCommand : VariableCommandBase
{
    public VariablePasteCommand(IVariableManager variableManager) : base(variableManager) { }
    public VariablePasteCommand(InstrumentRoot instrument) : base(instrument) { }

    protected IVaVariableInfos VariableInfosFromClipboard
    {
        get
        {
            try
            {
                return VariableAccessManager?.GetVariableDataObject(
                    Clipboard.GetDataObject() as System.Runtime.InteropServices.ComTypes.IDataObject)?.VariableInfos;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    protected virtual void VariablePaste()
    {
        IVaVariableInfos infos = VariableInfosFromClipboard;
        if (VariableManager != null && infos != null && infos.Count == 1)
            ConnectionObject?.ConnectAsMainVariable(infos.Item(0), VariableManager);
    }

    public override void Execute()
    {
        if (Enabled)
            VariablePaste();
    }
}

public class VariableCopyCommand : VariableCommandBase
{
    public VariableCopyCommand(IVariableManager variableManager) : base(variableManager) { }
    public VariableCopyCommand(InstrumentRoot instrument) : base(instrument) { }

    protected virtual IVaVariableInfos ConnectedVariableInfos => MainVariableInfos();

    public override void Execute() => CopyToClipboard(ConnectedVariableInfos);
}

public class VariableCutCommand : VariableCommandBase
{
    public VariableCutCommand(IVariableManager variableManager) : base(variableManager) { }
    public VariableCutCommand(InstrumentRoot instrument) : base(instrument) { }

    protected virtual IVaVariableInfos ConnectedVariableInfos => MainVariableInfos();
    protected virtual void VariableDelete() => DisconnectMain();

    public override void Execute()
    {
        CopyToClipboard(ConnectedVariableInfos);
        VariableDelete();
    }
}

public class VariableDeleteCommand : VariableCommandBase
{
    public VariableDeleteCommand(IVariableManager variableManager) : base(variableManager) { }
    public VariableDeleteCommand(InstrumentRoot instrument) : base(instrument) { }

    protected virtual void VariableDelete() => DisconnectMain();

    public override void Execute() => VariableDelete();
}

// Deletes a node that supports INavigatorDeleteSupport.
public class DeleteCommand : INavigatorCommand
{
    private readonly INavigatorInfo m_NavigatorInfo;

    public DeleteCommand(INavigatorInfo navigatorInfo) { m_NavigatorInfo = navigatorInfo; }

    public bool Enabled => m_NavigatorInfo is INavigatorDeleteSupport support && support.IsDeletingPossible;
    public bool IsCompatible(INavigatorCommand command) => command is DeleteCommand;

    public void Execute()
    {
        if (Enabled && m_NavigatorInfo is INavigatorDeleteSupport support)
        {
            support.Deleting();
            support.Delete();
            support.Deleted();
        }
    }
}

public class SelectInVariableBrowserCommand : INavigatorCommand
{
    public SelectInVariableBrowserCommand(IVariableAdapter variableManager) { VariableManager = variableManager; }
    public IVariableAdapter VariableManager { get; set; }
    public bool Enabled => VariableManager?.GetVariableInfo() != null;
    public bool IsCompatible(INavigatorCommand command) => command is SelectInVariableBrowserCommand;
    public void Execute() { }
}

public class ShowVariableInfoCommand : INavigatorCommand
{
    public ShowVariableInfoCommand(IVariableAdapter variableManager) { VariableManager = variableManager; }
    public IVariableAdapter VariableManager { get; set; }
    public bool Enabled => VariableManager?.GetVariableInfo() != null;
    public bool IsCompatible(INavigatorCommand command) => command is ShowVariableInfoCommand;
    public void Execute() { }
}
