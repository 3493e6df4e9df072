namespace BelveNex.Plugins.SharePoint.UI
{
    /// <summary>
    /// Pane helpers over the resource class <typeparamref name="T"/>. Six editors import it with
    /// "using static" but call nothing from it, so it holds nothing.
    /// </summary>
    public static class UIHelper<T>
    {
    }
}
