// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Instruments.DragAndDrop types, only what the plug-in calls.
using System.Windows.Forms;
using torneTec.Common.VariableAccessLib;

namespace torneTec.Visualization.Instruments.DragAndDrop;

// Merger for variable drags: collects the variable infos and puts them into the data object as one IVaVariableInfos.
public class DragDataMergerVariables : torneTec.Visualization.DragAndDrop.IDragDataMerger
{
    private readonly IVaVariableInfos infos;

    public DragDataMergerVariables(IVaVariableAccessManager variableAccessManager)
    {
        infos = variableAccessManager.CreateInstance(typeof(IVaVariableInfos).GUID) as IVaVariableInfos ?? new VaVariableInfos();
    }

    public string Format => "torneTec Variable Information";

    public void Append(object data)
    {
        if (data is IVaVariableInfo info)
            infos.Add(info);
    }

    public void MergeIntoDataObject(DataObject target)
    {
        if (infos.Count > 0)
            target.SetData(Format, infos);
    }

    public int DataCount => infos.Count;
}
