using System;
using System.Windows.Forms;
using torneTec.Visualization.Layouter;
using torneTec.Common.VariableAccessLib;
using System.Collections.Generic;
using torneTec.Common;
using System.Drawing;
using torneTec.Visualization.Instruments.Adapter;
using torneTec.Visualization.Instruments.Adapter.Properties;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace torneTec.Visualization.Instruments.Adapter {
  /// <summary>
  /// Implementation for connections to a Plotter.
  /// </summary>
  [Serializable]
  public class PlotterConnectionObject : ConnectionObject, ISerializable, IAutomationMainVariableSupport {

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parent">The parent instrument</param>
    public PlotterConnectionObject(ConnectableInstrument parent)
      : base(parent) {
    }

    /// <summary>Special constructor used while deserialization.</summary>
    /// <param name="info">The serialization info</param>
    /// <param name="context">The streaming context</param>
    protected PlotterConnectionObject(SerializationInfo info, StreamingContext context)
      : base(info, context) {
        // The list read here is held only until LoadConnections initializes the managers and then
        // clears it.
        m_VariableManagerList = (Dictionary<KeyPair, VariableManagerPlotter>)
          info.GetValue("VariableManagerList", typeof(Dictionary<KeyPair, VariableManagerPlotter>));
    }

    /// <summary>
    /// Fills a SerializationInfo object with all connections to variable 
    /// managers of the encapsulationg PlotterConnectionObject instance.
    /// </summary>
    /// <param name="info">The SerializationInfo object to fill with connections</param>
    /// <param name="context">The context for the serialisation process</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
      base.GetObjectData(info, context);

      //delete variable manager list if needed
      DeleteVariableManagerList();

      if(m_VariableManagerList == null) {
        m_VariableManagerList = new Dictionary<KeyPair, VariableManagerPlotter>();
        KeyPair keyPair;

        foreach(VariableManagerBase variableManager in GetAllVariableManagers()) {
          // Each key is the manager's own (SignalID, AxisID). A duplicate pair among the managers
          // makes Add throw and aborts serialization.
          keyPair.SignalKey = ((VariableManagerPlotter)variableManager).SignalID;
          keyPair.AxisKey = ((VariableManagerPlotter)variableManager).AxisID;
          m_VariableManagerList.Add(keyPair, (VariableManagerPlotter)variableManager);
        }

        //add version info for compatibility check while loading
        info.AddValue("PlotterConnectionObjectVersion", 1, typeof(int));

        info.AddValue("VariableManagerList", m_VariableManagerList, typeof(Dictionary<KeyPair, VariableManagerPlotter>));
      }
    }

    /// <summary>
    /// Gets a list of variable managers which have to be serialized during copy & paste.
    /// </summary>
    /// <returns>List of variable managers which have to be serialized during copy & paste</returns>
    public Dictionary<KeyPair, VariableManagerPlotter> SelectedVariableManagerList {
      get {
        //delete variable manager list if needed
        DeleteVariableManagerList();

        Dictionary<KeyPair, VariableManagerPlotter> varManagerList = new Dictionary<KeyPair, VariableManagerPlotter>();
        KeyPair keyPair;
        foreach(VariableManagerBase variableManager in GetSelectedVariableManagers()) {
          keyPair.SignalKey = ((VariableManagerPlotter)variableManager).SignalID;
          keyPair.AxisKey = ((VariableManagerPlotter)variableManager).AxisID;
          // The returned dictionary is a new one on every call; changing it does not affect the
          // instrument.
          varManagerList.Add(keyPair, (VariableManagerPlotter)variableManager);
        }
        return varManagerList;
      }
    }

    /// <summary>
    /// Gets the variable managers of the signal owned by a special axis.
    /// </summary>
    /// <param name="axisID">The ID of the axis whose variable managers should be returned</param>
    /// <returns>The variable managers of the signals of the special axis</returns>
    public Dictionary<KeyPair, VariableManagerPlotter> GetVariableManagerListForAxis(int axisID) {
      //delete variable manager list if needed
      DeleteVariableManagerList();

      Dictionary<KeyPair, VariableManagerPlotter> varManagerList = new Dictionary<KeyPair, VariableManagerPlotter>();
      KeyPair keyPair;
      // The managers come live from the owner for the given axis; the local buffer is not
      // consulted.
      foreach(VariableManagerBase variableManager in ((InstrumentCOMAdapterPlotter)Owner).GetVariableManagersForAxis(axisID)) {
        keyPair.SignalKey = ((VariableManagerPlotter)variableManager).SignalID;
        keyPair.AxisKey = ((VariableManagerPlotter)variableManager).AxisID;
        varManagerList.Add(keyPair, (VariableManagerPlotter)variableManager);
      }
      return varManagerList;
    }

    /// <summary>
    /// Gets the list of connected variable managers.
    /// </summary>
    /// <returns>Returns a list of connected variable managers</returns>
    public Dictionary<KeyPair, VariableManagerPlotter> GetVariableManagerList() {
      // This may be null, since the list is cleared after load, save and most connect operations.
      return m_VariableManagerList;
    }

    #region internal implementation

    /// <summary>
    /// Determines whether the variables are supported or not. (Implements abstract class function.)
    /// </summary>
    /// <param name="keyState">see ConnectionObject class.</param>
    /// <param name="xCoord">see ConnectionObject class.</param>
    /// <param name="yCoord">see ConnectionObject class.</param>
    /// <param name="variables">see ConnectionObject class.</param>
    /// <returns>
    /// If the variables are not supported the function returnes false otherwise true.
    /// </returns>
    protected override bool VariablesAreSupported(int keyState, int xCoord, int yCoord, IVaVariableInfos variables) {
      bool bResult = false;

      // An empty variable set is rejected before the owner is asked, so the owner never sees Count
      // 0.
      if(variables.Count > 0 && VariablesAreSupported(variables)) {
        bResult = ((InstrumentCOMAdapterPlotter)Owner).AcceptVariableInfoItems(keyState, xCoord, yCoord, variables);
      }
      return bResult;
    }

    /// <summary>
    /// Highlights regions (draggable over object).
    /// </summary>
    /// <param name="keyState">see ConnectionObject class.</param>
    /// <param name="xCoord">see ConnectionObject class.</param>
    /// <param name="yCoord">see ConnectionObject class.</param>
    /// <param name="variables">see ConnectionObject class.</param>
    protected override void HighlightSensitiveRegions(int keyState, int xCoord, int yCoord, IVaVariableInfos variables) {
      ((InstrumentCOMAdapterPlotter)Owner).HighlightSensitiveRegions(keyState, xCoord, yCoord, variables);
    }

    /// <summary>
    /// Removes the highlighted regions (draggable over object).
    /// </summary>
    protected override void RemoveSensitiveRegions() {
      ((InstrumentCOMAdapterPlotter)Owner).RemoveSensitiveRegions();
    }

    /// <summary>
    /// Connects the variables. (Implements abstract class function.)
    /// </summary>
    /// <param name="keyState">see ConnectionObject class.</param>
    /// <param name="xCoord">see ConnectionObject class.</param>
    /// <param name="yCoord">see ConnectionObject class.</param>
    /// <param name="variables">see ConnectionObject class.</param>
    /// <returns>
    /// DragdropEffect.None if no variables are selected or no connection was not made otherwise DragdropEffect.Copy
    /// </returns>
    protected override DragDropEffects ConnectWithVariables(int keyState, int xCoord, int yCoord, IVaVariableInfos variables) {
      //delete variable manager list if needed
      DeleteVariableManagerList();

      // The notifier is optional. When present, Start and End bracket the owner call so that
      // listeners see one grouped change.
      IConnectionModificationNotifier notifier =
      ((InstrumentRoot)Owner).GetClientComponent<IConnectionModificationNotifier>();
      DragDropEffects ret = DragDropEffects.None;
      if(variables.Count > 0
          && VariablesAreSupported(variables)) {
        // Start and End are not in a try/finally, so an exception from the owner leaves the
        // modification started.
        if(notifier != null)
          notifier.StartConnectionModification(ConnectionModificationType.ConnectionsToChangeVariables);
        ((InstrumentCOMAdapterPlotter)Owner).ConnectWithVariables(keyState, xCoord, yCoord, variables);
        if(notifier != null)
          notifier.EndConnectionModification(ConnectionModificationType.ConnectionsToChangeVariables);
        // Copy is reported whenever the variables were supported and passed to the owner, whether
        // or not the owner actually connected anything.
        ret = DragDropEffects.Copy;
      }
      return ret;
    }

    /// <summary>
    /// Supports additional write connection or multiple write connection. (Implements abstract class function.)
    /// </summary>
    protected override bool SupportsAdditionalWriteConnections() {
      // The plotter takes no write connections, so it never accepts additional ones;
      // ConnectWriteVariable is empty for the same reason.
      return false;
    }

    /// <summary>
    /// Connects a read variable to a given instrument property string.
    /// </summary>
    /// <param name="instrumentProperty">The instrument property as string</param>
    /// <param name="variable">The variable path as string</param>
    /// <exception cref="ArgumentException">If the variable could not be found in the model.</exception>
    public override void ConnectReadVariable(string instrumentProperty, string variable) {
      //search the variable in the model
      IVaVariableInfo varInfo = VarAccessManager.GetVariableInfo(variable);

      //connect signal
      ((InstrumentCOMAdapterPlotter)Owner).ConnectReadVariable(varInfo, instrumentProperty);
    }

    /// <summary>
    /// Connects a write variable to a given instrument property string.
    /// Note: The plotter supports no write connections!
    /// </summary>
    /// <param name="variable">The variable path as string</param>
    /// <param name="instrumentProperty">The instrument property as string</param>
    public override void ConnectWriteVariable(string variable, string instrumentProperty) {
    }

    /// <summary>
    /// Sets the variables for connection.
    /// </summary>
    /// <param name="variables">List of variables info objects</param>
    public override void ConnectWithVariables(IVaVariableInfos variables) {
      //delete variable manager list if needed
      DeleteVariableManagerList();

      IConnectionModificationNotifier notifier =
      ((InstrumentRoot)Owner).GetClientComponent<IConnectionModificationNotifier>();
      if(variables.Count > 0
          && VariablesAreSupported(variables)) {
        if(notifier != null)
          notifier.StartConnectionModification(ConnectionModificationType.ConnectionsToChangeVariables);
        ((InstrumentCOMAdapterPlotter)Owner).ConnectWithDefaultVariables(variables);
        if(notifier != null)
          notifier.EndConnectionModification(ConnectionModificationType.ConnectionsToChangeVariables);
      }
    }

    /// <summary>
    /// Returns a collection of selected variable managers of an instrument. The method should
    /// return variable managers from all layers of an instrument. Example: In a Plotter all variable managers from the axes and
    /// all their signals should be returned.
    /// </summary>
    /// <returns>The variable manager collection (List of variable managers)</returns>
    protected override VariableManagerCollection GetSelectedVariableManagers() {
      return ((InstrumentCOMAdapterPlotter)Owner).GetSelectedVariableManagers();
    }

    /// <summary>
    /// Returns a collection of all variable managers of an instrument. The method should
    /// return variable managers from all layers of an instrument. Example: In a Plotter all variable managers from all axes and
    /// their signals should be returned.
    /// </summary>
    /// <returns>The variable manager collection (List of variable managers)</returns>
    protected override VariableManagerCollection GetAllVariableManagers() {
      return ((InstrumentCOMAdapterPlotter)Owner).GetAllVariableManagers();
    }

    /// <summary>
    /// Gets the variable manager which is specified by the given axis index and signal index
    /// </summary>
    /// <param name="axisID">Index of the axis which owns the signal whose variable manager should be returned</param>
    /// <param name="signalID">Index of the signal whose variable manager should be returned</param>
    /// <returns>The variable manager which is specified by the given axis and signal index</returns>
    public IVariableManager GetVariableManager(int axisID, int signalID) {
      // Lookups succeed only while a buffered list exists, after deserialization or after one of
      // the drag-and-drop helpers. Otherwise, and for an unknown key, a fresh, initialized but
      // unconnected manager is returned, never null.
      if(m_VariableManagerList != null
        && m_VariableManagerList.Count > 0) {
        KeyPair keyPair;
        keyPair.AxisKey = axisID;
        keyPair.SignalKey = signalID;
        // Note that the key here is (axis, signal), and KeyPair equality compares both fields.
        try {
          return m_VariableManagerList[keyPair];
        }
        catch(KeyNotFoundException) {
          VariableManager varManager = new VariableManagerPlotter();
          varManager.Initialize(ClientComponentAccessProvider, OwningInstrumentsAttributes, GlobalDisplayFormat, Owner);
          return varManager;
        }
      }
      VariableManager ret = new VariableManagerPlotter();
      ret.Initialize(ClientComponentAccessProvider, OwningInstrumentsAttributes, GlobalDisplayFormat, Owner);
      return ret;
    }

    /// <summary>
    /// Deletes the variable manager list if it is set.
    /// </summary>
    public void DeleteVariableManagerList() {
      if(m_VariableManagerList != null) {
        m_VariableManagerList.Clear();
        m_VariableManagerList = null;
      }
    }

    /// <summary>
    /// Loads the connection objects when deserialization finished.
    /// </summary>
    public override void LoadConnections() {
      base.LoadConnections();

      //initialize additional variable managers
      if(m_VariableManagerList != null) {
        // Deserialized managers must be initialized before LoadConnections, because they need the
        // access provider and the owner to resolve their variables.
        foreach(VariableManagerBase varManagerBase in m_VariableManagerList.Values) {
          varManagerBase.Initialize(ClientComponentAccessProvider, OwningInstrumentsAttributes, GlobalDisplayFormat, Owner);
          varManagerBase.LoadConnections();
        }
      }

      //delete deserialized variable manager list after loading connections succeeded
      DeleteVariableManagerList();
    }

    /// <summary>
    /// Save the connection objects when serialization was started.
    /// </summary>
    public override void SaveConnections() {
      base.SaveConnections();

      //do not save variable manager list (they are serialized by global serialization process)

      //process additional variable managers
      if(m_VariableManagerList != null) {
        foreach(VariableManagerBase varManagerBase in m_VariableManagerList.Values) {
          varManagerBase.SaveConnections();
        }
      }

      //delete deserialized variable manager list after saving connections succeeded, 
      //otherwise it would lead to duplicated variable managers
      DeleteVariableManagerList();
    }

    /// <summary>
    /// Recreates special data after end creating.
    /// </summary>
    public void OnEndCreating() {
      //delete variable manager list if needed
      DeleteVariableManagerList();
    }

    /// <summary>
    /// Key of a variable manager, built from its signal ID and axis ID.
    /// </summary>
    [Serializable]
    public struct KeyPair {
      public int SignalKey;
      public int AxisKey;
    }

    private struct contextMenuData {
      public IVaVariableInfos variables;
      public Point point;
    }

    private void contextMenuItem_Click(object sender, EventArgs e) {
      ToolStripMenuItem menuitem = sender as ToolStripMenuItem;
      try {
        if(menuitem != null) {
          contextMenuData data = (contextMenuData)menuitem.Tag;
          // The point (-1, -1) selects the connect-by-default path without a position; any other
          // point connects at that position.
          if(data.point.X == -1 && data.point.Y == -1) {
            ConnectWithVariables(data.variables);
          }
          else {
            ConnectWithVariables(0, data.point.X, data.point.Y, data.variables);
          }
        }
      }
      catch(Exception) {
        //do nothing
      }
    }

    /// <summary>
    /// Switches all variables to variables located in the variable access with given name.
    /// </summary>
    /// <param name="recordedDataItemName">Name of the variable access</param>
    public override void SwitchAllVariables(string recordedDataItemName) {
      ((InstrumentCOMAdapterPlotter)Owner).BeforeSwitchVariables();
      base.SwitchAllVariables(recordedDataItemName);
      ((InstrumentCOMAdapterPlotter)Owner).AfterSwitchVariables();
    }

    /// <summary>
    /// Switches variables like selected in variable selection dialog.
    /// The connections to variables from access with name "fromRecordedDataItem" will be switched to 
    /// the variables of access with name "toRecordedDataItem".
    /// </summary>
    /// <param name="fromRecordedDataItem">The name of the variable access from which the connections should be switched</param>
    /// <param name="toRecordedDataItem">The name of the variable access where the switched connections are from</param>
    public override void SwitchVariables(string fromRecordedDataItem, string toRecordedDataItem) {
      ((InstrumentCOMAdapterPlotter)Owner).BeforeSwitchVariables();
      base.SwitchVariables(fromRecordedDataItem, toRecordedDataItem);
      ((InstrumentCOMAdapterPlotter)Owner).AfterSwitchVariables();
    }

    /// <summary>
    /// This is a special method which is necessary for drag & drop and copy & paste operations of axes in a plotter.
    /// This method is necessary because we have to create a new dictionary where only the axis ID is changed,
    /// the signal ID's should be the same for a created axis. The method is used when an axis is created by drag & drop
    /// or by copy & paste into a existing plotter (not in a new plotter).
    /// </summary>
    /// <param name="varManagerList">List of variable managers to clone</param>
    /// <param name="axisID">ID of the axis for which the variable managers should be returned in the list</param>
    /// <param name="firstSignalID">First signal ID (number) for the kind of signals which should be included in the list</param>
    public void CreateVariableManagerListForDragAndDrop(Dictionary<KeyPair, VariableManagerPlotter> varManagerList, int axisID, int firstSignalID) {
      KeyPair keyPair;
      keyPair.AxisKey = axisID;
      keyPair.SignalKey = firstSignalID;
      // Any earlier buffered list is discarded first, so the new list holds only the clones made
      // here.
      DeleteVariableManagerList();
      m_VariableManagerList = new Dictionary<KeyPair, VariableManagerPlotter>();

      VariableManagerPlotter clonedManager;
      foreach(VariableManagerPlotter sourceManager in varManagerList.Values) {
        // The key keeps the source signal ID and only takes the new axis ID. If two source
        // managers share a signal ID, Add throws ArgumentException.
        keyPair.SignalKey = sourceManager.SignalID;
        //clone managed object
        clonedManager = InstrumentCOMAdapterPlotter.CloneObject<VariableManagerPlotter>(sourceManager);
        //set connection to variable model
        clonedManager.Initialize(ClientComponentAccessProvider, OwningInstrumentsAttributes, GlobalDisplayFormat, Owner);
        //add to list
        m_VariableManagerList.Add(keyPair, clonedManager);
        // The next iteration overwrites this value with sourceManager.SignalID, so the increment has no
        // effect on the keys.
        keyPair.SignalKey++;
      }
    }

    /// <summary>
    /// This is a special method which is necessary for drag & drop and copy & paste operations of axes in a plotter.
    /// This method is necessary because we have to create a new dictionary where the axis ID and the signal ID's are changed,
    /// it is used when an axis is created by drag & drop or by copy & paste into a new plotter (therefore the old signal ID's 
    /// are not valid).
    /// </summary>
    /// <param name="varManagerList">List of variable managers to clone</param>
    /// <param name="axisID">ID of the axis for which the variable managers should be returned in the list</param>
    /// <param name="firstSignalID">First signal ID (number) for the kind of signals which should be included in the list</param>
    public void CreateVariableManagerListForDragAndDropForExistingAxis(Dictionary<KeyPair, VariableManagerPlotter> varManagerList, int axisID, int firstSignalID) {
      KeyPair keyPair;
      keyPair.AxisKey = axisID;
      // Signal keys are renumbered consecutively in the dictionary's enumeration order. Example:
      // firstSignalID 2 with three managers gives keys (axisID, 2), (axisID, 3) and (axisID, 4);
      // the source IDs are ignored.
      keyPair.SignalKey = firstSignalID;
      DeleteVariableManagerList();
      m_VariableManagerList = new Dictionary<KeyPair, VariableManagerPlotter>();

      VariableManagerPlotter clonedManager;
      foreach(VariableManagerPlotter sourceManager in varManagerList.Values) {
        //clone managed object
        clonedManager = InstrumentCOMAdapterPlotter.CloneObject<VariableManagerPlotter>(sourceManager);
        //set connection to variable model
        clonedManager.Initialize(ClientComponentAccessProvider, OwningInstrumentsAttributes, GlobalDisplayFormat, Owner);
        //add to list
        m_VariableManagerList.Add(keyPair, clonedManager);
        keyPair.SignalKey++;
      }
    }

    /// <summary>
    /// This is a special method which is necessary for drag & drop and copy & paste operations of axes in a plotter.
    /// This method is necessary because we have to create a new dictionary where the axis ID and the signal ID's are changed,
    /// it is used when a variable manager, which is connected to binary variable from an existing env. (binary) is moved to
    /// a new binaries section in a plotter (therefore the old axis should not overlap with any existing axis IDs).
    /// </summary>
    /// <param name="varManagerList">List of variable managers to clone</param>
    /// <param name="firstAxisID">First axisID</param>
    /// <param name="firstBinarySignalID">First binary signal ID</param>
    public void CreateVariableManagerListForDragAndDropForNewAxes(Dictionary<KeyPair, VariableManagerPlotter> varManagerList,
                                                                    int firstAxisID, int firstBinarySignalID) {
      bool isBinarySignal = false;
      firstBinarySignalID--;
      KeyPair keyPair;
      // Both counters start one below the requested value because each loop pass increments before
      // use. Example: firstAxisID 5 and firstBinarySignalID 3 give non-binary managers the axes 5,
      // 6, … with signal 0, and binary managers the axis 32767 with signals 3, 4, ….
      keyPair.AxisKey = firstAxisID = firstAxisID - 1;
      keyPair.SignalKey = 0;
      DeleteVariableManagerList();
      // Between calls this list is only a transient hand-over buffer: it is set by deserialization
      // or by the drag-and-drop helpers, read by LoadConnections or GetVariableManager, and then
      // dropped. It does not mirror the live connections.
      m_VariableManagerList = new Dictionary<KeyPair, VariableManagerPlotter>();

      VariableManagerPlotter clonedManager;
      foreach(VariableManagerPlotter sourceManager in varManagerList.Values) {
        // A source AxisID of AXISID_LOGICANALYZER is what this method treats as a binary signal. Binary managers
        // all share that axis and only their signal key advances. Every other manager gets its own
        // new axis with signal key 0.
        isBinarySignal = sourceManager.AxisID == DragAndDrop.DragDropAccessManager.AXISID_LOGICANALYZER;
        //check if the variable manager is a binary variable manager
        if(isBinarySignal) {
          keyPair.AxisKey = DragAndDrop.DragDropAccessManager.AXISID_LOGICANALYZER;
          keyPair.SignalKey = firstBinarySignalID = firstBinarySignalID + 1;
        }
        else {
          // The axis key grows only for non-binary managers, so binary entries in between do not
          // use up axis numbers.
          keyPair.AxisKey = ++firstAxisID;
          keyPair.SignalKey = 0;
        }
        
        
        //clone managed object
        clonedManager = InstrumentCOMAdapterPlotter.CloneObject<VariableManagerPlotter>(sourceManager);
        //set connection to variable model
        clonedManager.Initialize(ClientComponentAccessProvider, OwningInstrumentsAttributes, GlobalDisplayFormat, Owner);
        //add to list
        m_VariableManagerList.Add(keyPair, clonedManager);
      }
    }

    /// <summary>
    /// This method calculates if the Plotter instrument is sufficient connected.
    /// </summary>
    /// <returns>True if the instrumente is sufficient connected etc.</returns>
    public override bool IsSufficientConnected() {
      // An instrument with no managers at all counts as not connected. Otherwise every single
      // manager must report IsConnected.
      bool isValid = true;
      VariableManagerCollection varManagerList = GetAllVariableManagers();
      //check whether variable manager list is empty as 
      //well as one of their connections is not valid
      if(varManagerList.Count <= 0) {
        isValid = false;   //no variable manager
      }
      else {
        foreach(VariableManagerBase varManager in varManagerList) {
          if(!varManager.IsConnected) {
            isValid = false; //a variable manager is not connected
            break;
          }
        }
      }
      return isValid;
    }


    //protected class functions
    protected override void FillContextMenu(ref ContextMenuStrip toFill, Point point, DragEventArgs e) {
      // The menu item is offered only when the dropped data can be read as variables; the
      // variables and the point travel with the item in its Tag.
      if(e.Data != null && IsClipboardSupported(e)) {
        IVaVariableInfos varinfos =
          VarAccessManager.GetVariableDataObject((System.Runtime.InteropServices.ComTypes.IDataObject)e.Data).VariableInfos;
        ToolStripMenuItem menuItem = new ToolStripMenuItem();
        // The text only switches between the singular and plural caption; the connect action is
        // the same.
        if(varinfos.Count > 1) {
          menuItem.Text = Resources.CONTEXTMENU_ConnectVariables;
        }
        else {
          menuItem.Text = Resources.CONTEXTMENU_ConnectVariable;
        }
        menuItem.Click += new EventHandler(contextMenuItem_Click);
        contextMenuData data;
        data.variables = varinfos;
        data.point = point;
        menuItem.Tag = data;
        toFill.Items.Add(menuItem);
      }
    }

    public void ConnectMainVariable(object variable, VariableManagerBase varManager) {
      IVaVariableInfo variableInfo = GetVariableInfoForAutomationObject(variable);
      // The check runs before the null test, so it also sees variables that do not resolve. An
      // unresolved variable clears the main connection.
      CheckVariableForAutomation(variable, varManager);
      if(variableInfo == null) {
        varManager.SetMainConnection(null);
      }
      else {
        IVaVariableInfos varinfos =
          (IVaVariableInfos)VarAccessManager.CreateInstance(typeof(IVaVariableInfos).GUID);
        if(varinfos != null) {
          varinfos.Add(variableInfo);
          // Only the first, and only, entry is connected, and only if the plotter supports it.
          if(VariablesAreSupported(varinfos)) {
            ConnectSignal(varinfos.Item(0), varManager);
          }
        }
      }
    }

    protected IVaVariableInfo GetVariableInfoForAutomationObject(object variable) {
      return VarAccessManager.GetVariableInfo(variable);
    }

    public void ConnectSignal(IVaVariableInfo variable, VariableManagerBase varManager) {
      // The plotter only shows values, so the automation path requests a Read accessor, like the
      // drop handlers below.
      IVaVariableAccessor accessor = VarAccessManager.GetVariableAccessor(variable, VaVariableAccessType.Read);
      varManager.SetMainConnection(accessor);
    }

    private bool IsVariableDragOperationValid(DragEventArgs e, bool allowMultiVars, bool onlyBitVars) {
      bool ok = false;
      // A drag is valid only when a Link effect is allowed, the instrument is active and the
      // variables are supported. In single mode exactly one variable is allowed, and every
      // variable's IsBitVariable must equal onlyBitVars, so bit and non-bit variables cannot be
      // mixed on one target.
      if((draggedVariables != null) &&
        ((InstrumentCore)Owner).IsActive &&
        (e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link &&
        VariablesAreSupported(draggedVariables)) {
        if((allowMultiVars) ||
          ((!allowMultiVars) && (draggedVariables.Count == 1))) {
          ok = true;
          for(int i = 0; i < draggedVariables.Count; ++i) {
            if(draggedVariables.Item(i).IsBitVariable != onlyBitVars) {
              ok = false;
              break;
            }
          }
        }
      }
      return ok;
    }

    private void HandleDragging(DragEventArgs e, bool allowMultiVars, bool onlyBitVars) {
      if(IsVariableDragOperationValid(e, allowMultiVars, onlyBitVars)) {
        e.Effect = DragDropEffects.Link;
      }
      else
        e.Effect = DragDropEffects.None;
    }

    private void SetDraggingMember(DragEventArgs e) {
      // The dragged variables are captured once on enter and reused by over and drop; leave resets
      // them to null, which makes later checks fail.
      dragMouseButtonState = Control.MouseButtons;
      draggedVariables = GetVariablesFromDropObject(e.Data);
    }

    private void ResetDraggingMember() {
      dragMouseButtonState = MouseButtons.Left;
      draggedVariables = null;
    }

    private void HandleSingleDrop(DragEventArgs e, bool onlyBitVars, IVariableManager toConnect) {
      // The effect defaults to None, so a missing target or an invalid drag is reported as
      // refused.
      e.Effect = DragDropEffects.None;
      if((toConnect != null) &&
         IsVariableDragOperationValid(e, false, onlyBitVars)) {
        IVaVariableInfo variableInfo = draggedVariables.Item(0);
        if(variableInfo != null) {
          IVaVariableAccessor accessor = VarAccessManager.GetVariableAccessor(variableInfo,
            VaVariableAccessType.Read);
          if(accessor != null) {
            toConnect.SetMainConnection(accessor);
          }
        }
        // Link is reported even when no accessor was obtained and nothing was connected.
        e.Effect = DragDropEffects.Link;
      }
    }

    internal void OnSignalDragEnter(Signal sig, DragEventArgs e) {
      SetDraggingMember(e);
      HandleDragging(e, false, false);
    }

    internal void OnSignalDragOver(Signal sig, DragEventArgs e) {
      HandleDragging(e, false, false);
    }

    internal void OnSignalDragDrop(Signal sig, DragEventArgs e) {
      HandleSingleDrop(e, false, sig.VariableManager);
    }

    internal void OnSignalDragLeave(Signal sig, EventArgs e) {
      ResetDraggingMember();
    }

    internal void OnXAxisDragEnter(XAxis xAxis, DragEventArgs e) {
      SetDraggingMember(e);
      HandleDragging(e, false, false);
    }

    internal void OnXAxisDragOver(XAxis xAxis, DragEventArgs e) {
      HandleDragging(e, false, false);
    }

    internal void OnXAxisDragDrop(XAxis xAxis, DragEventArgs e) {
      if(IsVariableDragOperationValid(e, false, false)) {
        IVaVariableInfo variableInfo = draggedVariables.Item(0);
        if(variableInfo != null) {
          ((Plotter2InstrumentAdapter)Owner).XYModeEnabled = true;
          xAxis.XYSignal.MainVariable = variableInfo;
        }
        e.Effect = DragDropEffects.Link;
      }
    }

    internal void OnXAxisDragLeave(XAxis xAxis, EventArgs e) {
      ResetDraggingMember();
    }

    internal void OnYAxisDragEnter(YAxis yAxis, DragEventArgs e) {
      SetDraggingMember(e);
      HandleDragging(e, true, false);
    }

    internal void OnYAxisDragOver(YAxis yAxis, DragEventArgs e) {
      HandleDragging(e, true, false);
    }

    internal void OnYAxisDragDrop(YAxis yAxis, DragEventArgs e) {
      e.Effect = DragDropEffects.None;
      if(IsVariableDragOperationValid(e, true, false)) {
        e.Effect = DragDropEffects.Link;
        // One new signal is added per variable. On the first failure the loop stops with effect
        // None, and the signals already added and connected remain.
        for(int i = 0; (i < draggedVariables.Count); ++i) {
          IVaVariableInfo variableInfo = draggedVariables.Item(i);
          Signal sig = yAxis.Signals.Add();
          if((sig != null) &&
            (variableInfo != null)) {
            IVaVariableAccessor accessor = VarAccessManager.GetVariableAccessor(variableInfo,
              VaVariableAccessType.Read);
            if(accessor != null) {
              sig.VariableManager.SetMainConnection(accessor);
            }
            else {
              e.Effect = DragDropEffects.None;
              break;
            }
          }
          else {
            e.Effect = DragDropEffects.None;
            break;
          }
        }
      }
    }

    internal void OnYAxisDragLeave(YAxis yAxis, EventArgs e) {
      ResetDraggingMember();
    }

    internal void OnBinarySignalDragEnter(BinarySignal binSig, DragEventArgs e) {
      SetDraggingMember(e);
      HandleDragging(e, false, true);
    }

    internal void OnBinarySignalDragOver(BinarySignal binSig, DragEventArgs e) {
      HandleDragging(e, false, true);
    }

    internal void OnBinarySignalDragDrop(BinarySignal binSig, DragEventArgs e) {
      HandleSingleDrop(e, true, binSig.VariableManager);
    }

    internal void OnBinarySignalDragLeave(BinarySignal binSig, EventArgs e) {
      ResetDraggingMember();
    }

    internal void OnBinarySignalCollDragEnter(BinarySignals binSigColl, DragEventArgs e) {
      SetDraggingMember(e);
      HandleDragging(e, true, true);
    }

    internal void OnBinarySignalCollDragOver(BinarySignals binSigColl, DragEventArgs e) {
      HandleDragging(e, true, true);
    }

    internal void OnBinarySignalCollDragDrop(BinarySignals binSigColl, DragEventArgs e) {
      e.Effect = DragDropEffects.None;
      if(IsVariableDragOperationValid(e, true, true)) {
        e.Effect = DragDropEffects.Link;
        // The same rule as for Y axes, applied to binary signals: signals added before a failure
        // stay in the collection.
        for(int i = 0; (i < draggedVariables.Count); ++i) {
          IVaVariableInfo variableInfo = draggedVariables.Item(i);
          BinarySignal sig = binSigColl.Add();
          if((sig != null) &&
            (variableInfo != null)) {
            IVaVariableAccessor accessor = VarAccessManager.GetVariableAccessor(variableInfo,
              VaVariableAccessType.Read);
            if(accessor != null) {
              sig.VariableManager.SetMainConnection(accessor);
            }
            else {
              e.Effect = DragDropEffects.None;
              break;
            }
          }
          else {
            e.Effect = DragDropEffects.None;
            break;
          }
        }
      }
    }

    internal void OnBinarySignalCollDragLeave(BinarySignals binSigColl, EventArgs e) {
      ResetDraggingMember();
    }
    #endregion

    #region member variables
    /// <summary>
    /// The mouse button state is recorded on drag enter and restored to Left on leave.
    /// </summary>
    private MouseButtons dragMouseButtonState = MouseButtons.Left;
    private IVaVariableInfos draggedVariables;
    private Dictionary<KeyPair, VariableManagerPlotter> m_VariableManagerList;
    #endregion
  }
}
