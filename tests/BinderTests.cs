/*
 * Checks that activity binders keep their settings through a save and load of AmlParam markup.
 * RoundTrip saves a binder into an empty parameter and then builds a new parameter from the markup
 * text, so Load reads only what Save wrote. The tests cover plain settings, enum values and
 * parameter lists. They also check which values are left out of the markup, that Load replaces
 * lists but keeps properties the markup lacks, and that PropertyChanged fires only for values that
 * really change.
 */
using System.Collections.Generic;
using System.Linq;
using BelveNex.Plugins;
using BelveNex.Plugins.SharePoint.Actions;
using BelveNex.Plugins.SharePoint.Binders.SharePoint;
using BelveNex.Plugins.SharePoint.Constructs;
using BelveNex.Plugins.SharePoint.Data;
using Xunit;

namespace BelveNex.Plugins.SharePoint.Tests
{
    public class BinderTests
    {
        private static AmlParam RoundTrip(object binder)
        {
            // Building the returned parameter again from param.Markup means the test reads the
            // serialized text, not the object Save filled in.
            AmlParam param = AmPluginComponent.CreateParam("");
            ((Binders.ActivityBinder)binder).Save(param, null);
            return AmPluginComponent.CreateParam(param.Markup);
        }

        [Fact]
        public void SessionSettingsComeBackFromTheMarkup()
        {
            var saved = new CreateSessionBinder
            {
                ProviderType = Provider.Utility, Session = "s1", SiteName = "Intranet", ServerVersion = ServerType.SharePointOnline,
                SiteUrl = "http://127.0.0.1/sites/a", SPOAuthMode = SharePointOnlineAuthMode.ClientIdAndSecret, ClientId = "app",
                ClientSecret = "AMCredential:secret", AzureEnv = AzureEnvironment.China, ProxyType = ProxyType.Custom,
                ProxyPort = "808", UseAuth = true, IgnoreServerCertificate = true, Timeout = "600", BrowserMode = true
            };
            // BrowserMode is set to true here so the check below shows that it does not survive
            // the round trip.
            AmlParam param = RoundTrip(saved);

            var loaded = new CreateSessionBinder();
            loaded.Load(param, null);

            Assert.Equal(ServerType.SharePointOnline, loaded.ServerVersion);
            Assert.Equal(SharePointOnlineAuthMode.ClientIdAndSecret, loaded.SPOAuthMode);
            Assert.Equal(AzureEnvironment.China, loaded.AzureEnv);
            Assert.Equal(ProxyType.Custom, loaded.ProxyType);
            Assert.True(loaded.UseAuth && loaded.IgnoreServerCertificate);
            Assert.Equal(new[] { "s1", "Intranet", "http://127.0.0.1/sites/a", "app", "AMCredential:secret", "808", "600" },
                new[] { loaded.Session, loaded.SiteName, loaded.SiteUrl, loaded.ClientId, loaded.ClientSecret, loaded.ProxyPort, loaded.Timeout });
            // A pane flag and the values derived for the connection are not settings.
            Assert.False(loaded.BrowserMode);
            // The markup produced from the saved binder has no BrowserMode and no RSiteUrl
            // attribute, so GetValue gives null for both.
            Assert.Null(param.GetValue("BrowserMode"));
            Assert.Null(param.GetValue("RSiteUrl"));
        }

        [Fact]
        public void ListsAndInheritedSessionValuesComeBackFromTheMarkup()
        {
            var saved = new StartWorkflowBinder { WorkflowName = "Approval", List = "Tasks", ItemID = "7", ProviderType = Provider.Session, Session = "s2" };
            saved.WorkflowParameters.Add(new Parameter { Name = "Due", Type = "String", Value = "Friday" });
            // An empty Value must round trip as an empty string, which gives the expected
            // "Owner:String:" below.
            saved.WorkflowParameters.Add(new Parameter { Name = "Owner", Type = "String", Value = "" });

            var loaded = new StartWorkflowBinder();
            loaded.Load(RoundTrip(saved), null);

            // A tuple compares all five loaded values in one assertion, including the inherited
            // ProviderType and Session.
            Assert.Equal(("Approval", "Tasks", "7", Provider.Session, "s2"),
                (loaded.WorkflowName, loaded.List, loaded.ItemID, loaded.ProviderType, loaded.Session));
            Assert.Equal(new[] { "Due:String:Friday", "Owner:String:" },
                loaded.WorkflowParameters.Select(p => $"{p.Name}:{p.Type}:{p.Value}"));
        }

        [Fact]
        public void LoadReplacesListsAndKeepsValuesTheParameterLacks()
        {
            var saved = new AddListItemBinder { ListTitle = "Contacts" };
            saved.DataList.Add(new CellDataConstruct { Name = "Title", Value = "Ann" });
            AmlParam param = RoundTrip(saved);

            // The saved binder never set SiteUrl, so after Load the existing "kept" value must
            // still be there and not be cleared.
            var loaded = new AddListItemBinder { SiteUrl = "kept" };
            loaded.DataList.Add(new CellDataConstruct { Name = "Old", Value = "row" });
            loaded.Load(param, null);

            // The old "Old=row" entry is gone, so Load replaces DataList instead of appending to
            // it.
            Assert.Equal("Title=Ann", string.Join(";", loaded.DataList.Select(c => $"{c.Name}={c.Value}")));
            Assert.Equal("kept", loaded.SiteUrl);

            // A parameter without the list leaves the rows alone; names of enum values are read in any case.
            var empty = new AddListItemBinder();
            empty.DataList.Add(new CellDataConstruct { Name = "Keep" });
            // The lower-case "sharepoint2010" must still map to ServerType.SharePoint2010, and
            // because the markup has no list, the single "Keep" row stays.
            empty.Load(AmPluginComponent.CreateParam("<AddListItem ServerVersion=\"sharepoint2010\" />"), null);
            Assert.Single(empty.DataList);
            Assert.Equal(ServerType.SharePoint2010, empty.ServerVersion);
        }

        [Fact]
        public void LoadingAndSettingInCodeTellBoundControlsWhatChanged()
        {
            var binder = new CreateSessionBinder { SiteName = "Intranet" };
            var changed = new List<string>();
            binder.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // SiteName already equals the loaded value and raises no event. ServerVersion and
            // Timeout differ from the binder's current values, so both must be reported.
            binder.Load(AmPluginComponent.CreateParam("<CreateSession SiteName=\"Intranet\" ServerVersion=\"SharePointOnline\" Timeout=\"30\" />"), null);
            Assert.Contains("ServerVersion", changed);
            Assert.Contains("Timeout", changed);
            Assert.DoesNotContain("SiteName", changed);

            changed.Clear();
            binder.ProxyPort = "808";
            // Setting one property in code must raise exactly one event, for that property alone.
            Assert.Equal(new[] { "ProxyPort" }, changed);
        }
    }
}
