namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the DescribeList activity.</summary>
    public class DescribeListBinder : CreateSessionBinder
    {
        public string ListTitle { get; set; }
        public string ResultDataset { get; set; }
    }
}
