namespace BelveNex.Plugins.SharePoint.Core
{
    /// <summary>Where the plug-in keeps what it remembers for the current user.</summary>
    public static class InfoManager
    {
        /// <summary>The current user's registry key of saved connections; callers append the connection name.</summary>
        public static string GetSharePointConnectionRegistryPath()
        {
            return @"Software\BelveNex\Plugins\SharePoint\Connections\";
        }
    }
}
