// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.PropertyGrid types, only what the plug-in calls.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using torneTec.Common.UndoService;

namespace torneTec.Visualization.PropertyGrid;

public interface IRestrictEnumeration
{
    bool IsValidEnumValue(string propertyName, Type enumType, object enumValue);
}

// Drop-down list of the enum values that every selected IRestrictEnumeration accepts.
public class RestrictedEnumUITypeEditor : UITypeEditor
{
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        IWindowsFormsEditorService service = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
        PropertyDescriptor property = context?.PropertyDescriptor;
        if (service == null || property == null || !property.PropertyType.IsEnum)
            return value;
        object[] instances = context.Instance as object[] ?? new[] { context.Instance };
        ListBox list = new ListBox { BorderStyle = BorderStyle.None };
        foreach (object enumValue in Enum.GetValues(property.PropertyType))
            if (instances.All(i => !(i is IRestrictEnumeration r) || r.IsValidEnumValue(property.Name, property.PropertyType, enumValue)))
                list.Items.Add(enumValue);
        list.SelectedItem = value;
        list.Click += (s, e) => service.CloseDropDown();
        service.DropDownControl(list);
        return list.SelectedItem ?? value;
    }
}

public interface IPropertyGridBaseList
{
    int Count { get; }
    object Item(int index);
    Type ListItemType { get; }
}

public interface IProvideRemove
{
    void Remove(int index);
}

// What an owner-drawn cell edits: the property and the objects shown in the grid.
public class PropertyHolder
{
    public PropertyDescriptor PropertyDescriptor { get; set; }
    public object[] ReflectedObjects { get; set; }
}

public class OwnerDrawButtonCell
{
    public PropertyHolder PropertyHolder { get; set; }
    public virtual void OnKeyDown(KeyEventArgs e) { }
    public virtual void OnMouseDown(MouseEventArgs e) { }
}

public class HelpRequestEventArgs : EventArgs
{
    public HelpRequestEventArgs(int helpID) { HelpID = helpID; }
    public int HelpID { get; }
}

public delegate void HelpRequestEventHandler(object sender, HelpRequestEventArgs eventArgs);

public delegate void PropertyValueChangedHandler(object sender, torneTec.Visualization.PropertyValueChangedEventArgs e);

public interface IXGridPropertyNotifyChanged
{
    void PropertyChanged(object changedObject, string propertyName);
}

public class ActiveStateChangedEventArgs : EventArgs
{
    public ActiveStateChangedEventArgs(bool isActive) { IsActive = isActive; }
    public bool IsActive { get; }
}

// The host's property grid: a WinForms PropertyGrid with the host's events and selection calls.
public class XGrid : System.Windows.Forms.PropertyGrid, IXGridPropertyNotifyChanged
{
    // Like the host's grid, it hands an editor the row's objects as an array, for one object too.
    static XGrid() => TypeDescriptor.AddProvider(new RowObjectsEditorProvider(), typeof(UITypeEditor));

    public event HelpRequestEventHandler HelpRequest;
    public new event PropertyValueChangedHandler PropertyValueChanged;

    public new object[] SelectedObjects
    {
        get => base.SelectedObjects;
        set => base.SelectedObjects = value ?? new object[0];
    }

    public void SetSelectedObject(object obj, IUndoStack undoStack) => SelectedObjects = obj == null ? null : new[] { obj };
    public void SetSelectedObjects(object[] objs, IUndoStack undoStack) => SelectedObjects = objs;
    public void ExpandAll() => ExpandAllGridItems();
    public void ConfirmValues() { }

    void IXGridPropertyNotifyChanged.PropertyChanged(object changedObject, string propertyName) => Refresh();

    protected override void OnPropertyValueChanged(System.Windows.Forms.PropertyValueChangedEventArgs e)
    {
        base.OnPropertyValueChanged(e);
        PropertyValueChanged?.Invoke(this, new torneTec.Visualization.PropertyValueChangedEventArgs(e.ChangedItem?.PropertyDescriptor?.Name));
    }

    protected override void OnHelpRequested(HelpEventArgs hevent)
    {
        HelpIDAttribute help = SelectedGridItem?.PropertyDescriptor?.Attributes[typeof(HelpIDAttribute)] as HelpIDAttribute;
        if (help != null && HelpRequest != null)
        {
            HelpRequest(this, new HelpRequestEventArgs(help.HelpID));
            hevent.Handled = true;
        }
        else
            base.OnHelpRequested(hevent);
    }

    // Every editor is made wrapped, so that a grid row it edits gives all its objects as the context's instance.
    private sealed class RowObjectsEditorProvider : TypeDescriptionProvider
    {
        public RowObjectsEditorProvider() : base(TypeDescriptor.GetProvider(typeof(UITypeEditor))) { }

        public override object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, object[] args) =>
            new RowObjectsEditor((UITypeEditor)base.CreateInstance(provider, objectType, argTypes, args));
    }

    private sealed class RowObjectsEditor : UITypeEditor
    {
        private readonly UITypeEditor editor;
        public RowObjectsEditor(UITypeEditor editor) { this.editor = editor; }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => editor.GetEditStyle(context);
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) =>
            editor.EditValue(context is GridItem ? new RowObjects(context) : context, provider, value);
    }

    // A row of Mono's grid gives only its first object as Instance; it holds all of them in PropertyOwners.
    private sealed class RowObjects : ITypeDescriptorContext
    {
        private readonly ITypeDescriptorContext row;
        public RowObjects(ITypeDescriptorContext row) { this.row = row; }
        public object Instance => row.GetType().GetProperty("PropertyOwners").GetValue(row);
        public IContainer Container => row.Container;
        public PropertyDescriptor PropertyDescriptor => row.PropertyDescriptor;
        public object GetService(Type serviceType) => row.GetService(serviceType);
        public bool OnComponentChanging() => row.OnComponentChanging();
        public void OnComponentChanged() => row.OnComponentChanged();
    }
}
