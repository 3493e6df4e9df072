using System.Collections.ObjectModel;
using BelveNex.Plugins.SharePoint.Data;

namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>A binder that holds a list of workflow parameters.</summary>
    public interface IMultiObjectBinder
    {
        ObservableCollection<Parameter> WorkflowParameters { get; }
    }
}
