namespace BelveNex.Plugins.SharePoint.Binders.SharePoint
{
    /// <summary>The settings of the UndoCheckOut activity.</summary>
    public class UndoCheckOutBinder : CreateSessionBinder
    {
        public string FileUrl { get; set; }
    }
}
