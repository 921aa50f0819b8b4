// Host stand-in: plain replacement of the absent host program's torneTec.Visualization.Searching types, only what the plug-in calls.
using System;

namespace torneTec.Visualization.Searching;

/// <summary>
/// Search interfaces, empty criterion classes, and an attribute that stores the criterion types
/// given.
/// </summary>
public interface ISearchByVariableName { bool Search(string searchPhrase); }
public interface ISearchFullText { bool Search(string searchPhrase); }
public interface ISearchByInvalidConnection { bool Search(); }
public interface ISearchByUnconnected { bool Search(); }

public class SearchCriterionFullText { }
public class SearchCriterionInstrumentName { }
public class SearchCriterionVariableName { }
public class SearchCriterionUnconnected { }
public class SearchCriterionInvalidConnection { }

[AttributeUsage(AttributeTargets.Class)]
public class SupportedSearchCriteriaAttribute : Attribute
{
    public SupportedSearchCriteriaAttribute(params Type[] criteria) { Criteria = criteria; }
    public Type[] Criteria { get; }
}
