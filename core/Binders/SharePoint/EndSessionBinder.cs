namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the EndSession activity.</summary>
    public class EndSessionBinder : ActivityBinder
    {
        public string Session { get; set; }
    }
}
