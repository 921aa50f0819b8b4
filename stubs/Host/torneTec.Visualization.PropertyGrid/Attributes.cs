// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.PropertyGrid types, only what the plug-in calls.
using System;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;

namespace torneTec.Visualization.PropertyGrid;

[AttributeUsage(AttributeTargets.All)]
public class LocalizableDisplayNameAttribute : DisplayNameAttribute
{
    private readonly string key, resourceBaseName, assemblyName;

    public LocalizableDisplayNameAttribute(string key, string resourceBaseName, string assemblyName)
    {
        this.key = key; this.resourceBaseName = resourceBaseName; this.assemblyName = assemblyName;
    }

    public override string DisplayName => ResourceText.Get(key, resourceBaseName, assemblyName);
}

[AttributeUsage(AttributeTargets.All)]
public class LocalizableDescriptionAttribute : DescriptionAttribute
{
    private readonly string key, resourceBaseName, assemblyName;

    public LocalizableDescriptionAttribute(string key, string resourceBaseName, string assemblyName)
    {
        this.key = key; this.resourceBaseName = resourceBaseName; this.assemblyName = assemblyName;
    }

    public override string Description => ResourceText.Get(key, resourceBaseName, assemblyName);
}

[AttributeUsage(AttributeTargets.All)]
public class LocalizableCategoryAttribute : CategoryAttribute
{
    private readonly string resourceBaseName, assemblyName;

    public LocalizableCategoryAttribute(string key, string resourceBaseName, string assemblyName) : this(key, resourceBaseName, assemblyName, 0) { }

    public LocalizableCategoryAttribute(string key, string resourceBaseName, string assemblyName, int sortOrder) : base(key)
    {
        this.resourceBaseName = resourceBaseName; this.assemblyName = assemblyName; SortOrder = sortOrder;
    }

    public int SortOrder { get; }

    protected override string GetLocalizedString(string value) => ResourceText.Get(value, resourceBaseName, assemblyName);
}

[AttributeUsage(AttributeTargets.All)]
public class SortOrderAttribute : Attribute
{
    public SortOrderAttribute(int sortOrder) { SortOrder = sortOrder; }
    public int SortOrder { get; }
}

[AttributeUsage(AttributeTargets.Property)]
public class TableCellDefaultWidthAttribute : Attribute
{
    public TableCellDefaultWidthAttribute(int width) { Width = width; }
    public int Width { get; }
}

[AttributeUsage(AttributeTargets.Property)]
public class PropertyIdentifierAttribute : Attribute
{
    public PropertyIdentifierAttribute(string identifier) { Identifier = identifier; }
    public string Identifier { get; }
}

[AttributeUsage(AttributeTargets.Property)]
public class DependencyMasterAttribute : Attribute
{
    public DependencyMasterAttribute(string masterId) { MasterId = masterId; }
    public string MasterId { get; }
}

[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public class DependencyBindingsAttribute : Attribute
{
    public DependencyBindingsAttribute(string masterId, object enablingValue) { MasterId = masterId; EnablingValue = enablingValue; }
    public string MasterId { get; }
    public object EnablingValue { get; }
}

[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public class DependencyInvokeBindingAttribute : Attribute
{
    public DependencyInvokeBindingAttribute(string master, bool value) { Master = master; Value = value; }
    public string Master { get; }
    public bool Value { get; }
}

[AttributeUsage(AttributeTargets.Property)]
public class SpinButtonIncrementAttribute : Attribute
{
    public SpinButtonIncrementAttribute(double increment, string propertyId, double minimum, double maximum)
    {
        Increment = increment; PropertyId = propertyId; Minimum = minimum; Maximum = maximum;
    }

    public SpinButtonIncrementAttribute(string incrementPropertyId, string propertyId, double minimum, double maximum)
    {
        IncrementPropertyId = incrementPropertyId; PropertyId = propertyId; Minimum = minimum; Maximum = maximum;
    }

    public double Increment { get; }
    public string IncrementPropertyId { get; }
    public string PropertyId { get; }
    public double Minimum { get; }
    public double Maximum { get; }
}

[AttributeUsage(AttributeTargets.Property)]
public class RangeCheckAttribute : Attribute
{
    public RangeCheckAttribute(int minimum, int maximum) { Minimum = minimum; Maximum = maximum; }
    public int Minimum { get; }
    public int Maximum { get; }
}

[AttributeUsage(AttributeTargets.Property)]
public class MacrosAttribute : Attribute
{
    public MacrosAttribute(string[] macros) { Macros = macros; }
    public string[] Macros { get; }
}

[AttributeUsage(AttributeTargets.Property)]
public class PointStyleImagesAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Property)]
public class OwnerDrawCellAttribute : Attribute
{
    public OwnerDrawCellAttribute(Type cellType) { CellType = cellType; }
    public Type CellType { get; }
}
