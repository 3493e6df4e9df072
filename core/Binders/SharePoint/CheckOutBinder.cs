namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the CheckOut activity.</summary>
    public class CheckOutBinder : CreateSessionBinder
    {
        public string FileUrl { get; set; }
    }
}
