/*
 * Checks licence refusal, role-based access, command descriptions read from declaration files, and
 * the refresh policy of the asynchronous callback server. Portal builds a portal from in-memory
 * views, a widget descriptor, a command declaration file and catalogs, and passes extra
 * "name=value" environment entries through so tests can register servers or set policies.
 * GuardedNote asks for a product licence while it is being built, and these tests expect every
 * licence check to be refused. That makes the Guarded view fail, while the Guarded class, which
 * makes no check, can still be stacked. Security tests write role ACLs and command roles into
 * settings and then ask the window's security manager or the request path whether a session's user
 * may run a command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using Xunit;

namespace Tests010
{
    /// <summary> A widget whose constructor asks for a product licence, as the 003/007 widgets do. </summary>
    public class GuardedNote : CATLabel
    {
        /// <summary>
        /// Every licence check is refused with CATLicensingError in these tests, so constructing
        /// this widget aborts any view that contains it.
        /// </summary>
        public GuardedNote(CATDialog iParent, string iName) : base(iParent, iName) { checkProductLicense("W3N.prd"); }
    }

    /// <summary> A class command named like the guarded view. </summary>
    public class Guarded : CATFrame
    {
        /// <summary>
        /// Makes no licence check, so stacking this class by type succeeds even though the Guarded
        /// view is refused.
        /// </summary>
        public Guarded(CATDialog iParent, string iName) : base(iParent, iName) { }
    }

    public class LicenceSecurityCommandTests
    {
        private static TestPortal Portal(params string[] iEnv)
        {
            // Cart declares a view name, an option, a help page, two groups and properties; Stock
            // is for staff only; ShopAdmin is marked administrative. The catalogs give Cart's
            // title, the Shop category label and Stock's title.
            return new TestPortal(new Dictionary<string, string> {
                { "dialog/Guarded.XMLDlg", "<Frame Name=\"Guarded\"><GuardedNote Name=\"Note\"/></Frame>" },
                { "widget/GuardedNote.XMLWidget", "<Widget Class=\"Tests010.GuardedNote\"/>" },
                { "dialog/Open.XMLDlg", "<Frame Name=\"Open\"><Label Name=\"Clock\" AsyncRefreshable=\"true\"/><Label Name=\"Still\"/></Frame>" },
                { "command/Shop.XMLCommands", "<Commands><Command Name=\"Cart\" CommandName=\"Basket\" Option=\"ShopPrefs\" HelpUri=\"cart.htm\" Groups=\"buyers,staff\" Properties=\"Icon=I_Cart.gif,Hidden\"/>" +
                    "<Command Name=\"Stock\" Groups=\"staff\"/><Option Name=\"ShopPrefs\" Path=\"Shop/Display\" HelpUri=\"/prefs.htm\"/><Option Name=\"ShopAdmin\" Path=\"Shop/Admin\" Admin=\"true\"/></Commands>" },
                { "msgcatalog/Shop.properties", "Cart.Title=Your basket\nCategory.Shop=Shopping\n" },
                { "msgcatalog/Stock.properties", "Title=Inventory\n" } }, iEnv);
        }

        private static CATACL Acl(string iNames)
        {
            // Takes user names one per line. The cast through object hands the UTF-8 byte array to
            // the stream as an sbyte array without copying it.
            return new CATACL(new java.io.ByteArrayInputStream((sbyte[])(object)System.Text.Encoding.UTF8.GetBytes(iNames)));
        }

        private static CATCommandDescriptionServer Descriptions(TestPortal iPortal)
        {
            // The server is looked up by name in the session environment; tests that use it pass
            // DescServer so the class is registered.
            return (CATCommandDescriptionServer)CATServerManager.getServer(iPortal.getSession().getEnv(), "CATCommandDescriptionServer");
        }

        /// <summary>
        /// An environment entry mapping the server name to the class to instantiate.
        /// </summary>
        private const string DescServer = "CATServer.CATCommandDescriptionServer=com.quavanex.catjdialog.CATCommandDescriptionServer";

        [Fact]
        public void J05_RefusedCommandIsReplacedByLicenceGroupAndNoLicenseBox()
        {
            TestPortal portal = Portal();
            CATDocumentManager window = portal.getWindow();
            portal.request("activate Guarded");
            CATMessageBox box = Assert.IsType<CATMessageBox>(window.getActiveCommand());
            Assert.Equal("No License", box.getTitle());
            // The No License box names the refused command in its details.
            Assert.Contains("command [Guarded]", box.getDetails());
            window.unstack();
            // After the box is popped, the licence group command stands in for the refused one,
            // and no Guarded child is left behind.
            Assert.Equal("CATJadLicenseGroup", window.getActiveCommand().getName());
            Assert.Null(window.getChild("Guarded"));
        }

        [Fact]
        public void RefusedSecondInstanceLeavesTheFirstInstanceAlive()
        {
            CATDocumentManager window = Portal().getWindow();
            CATDialog first = window.stack(java.lang.Class.FromType(typeof(Guarded)), "doc");
            // A second stack of Guarded by name is refused and returns null; the first instance
            // stays, and no second child named Guarded2 is created.
            Assert.Null(window.stack("Guarded", null));
            Assert.Same(first, window.getChild("Guarded"));
            Assert.Null(window.getChild("Guarded2"));
        }

        [Fact]
        public void EveryLicenceCheckIsRefusedWithTheErrorTheWindowCatches()
        {
            CATDialog open = Portal().getWindow().activate("Open", null);
            Assert.Throws<CATLicensingError>(() => open.checkFrameworkLicense("CATJDialog"));
            // Framework, product and solution checks, empty arrays, arrays of different lengths
            // and a null dialog all end in the same CATLicensingError.
            Assert.Throws<CATLicensingError>(() => CATJDialogServices.checkLicenses(open, new[] { "F", "P", "S" },
                new[] { CATJDialogServices.FRAMEWORK_TYPE, CATJDialogServices.PRODUCT_TYPE, CATJDialogServices.SOLUTION_TYPE }));
            Assert.Throws<CATLicensingError>(() => CATJDialogServices.checkLicenses(open, new string[0], new int[0]));
            Assert.Throws<CATLicensingError>(() => CATJDialogServices.checkLicenses(open, new[] { "F" }, new[] { 0, 1 }));
            Assert.Throws<CATLicensingError>(() => CATJDialogServices.checkLicenses(null, new[] { "F" }, new[] { 0 }));
        }

        [Fact]
        public void J06_CommandOfARoleRunsOnlyForUsersInTheRoleAcl()
        {
            TestPortal portal = Portal();
            CATSetting settings = new CATSetting(portal.getSession().getEnv(), true);
            // Only alice and carol are in the Editor ACL, and Open is restricted to that role.
            CATSecurityManager.setRoleACL(settings, "Editor", Acl("alice\ncarol"));
            CATSecurityManager.setAllowedRoleForCommand(settings, "Open", "Editor");
            portal.getSession().setUser(new CATSecurityID("bob"));
            portal.request("activate Open");
            // bob is not in the ACL, so the request stacks a "Not Authorized" box instead of Open.
            Assert.Equal("Not Authorized", Assert.IsType<CATMessageBox>(portal.getWindow().getActiveCommand()).getTitle());
            portal.getSession().setUser(new CATSecurityID("carol"));
            portal.request("activate Open");
            Assert.Equal("Open", portal.getWindow().getActiveCommand().getName());
            Assert.NotNull(CATSecurityManager.getAccessToken());
        }

        [Fact]
        public void AccessIsOpenWithoutRoleOrAclAndEveryoneIsAdministratorUntilConfigured()
        {
            TestPortal portal = Portal();
            CATSession session = portal.getSession();
            CATSecurityManager manager = portal.getWindow().getSecurityManager();
            CATSetting settings = new CATSetting(session.getEnv(), true);
            // A command with no role is open to all, and one whose role has no ACL is still open.
            Assert.True(manager.isAuthorized(session, "Open"));
            CATSecurityManager.setAllowedRoleForCommand(settings, "Open", "Editor");
            Assert.True(manager.isAuthorized(session, "Open"));
            Assert.False(CATSecurityManager.isConfigured(settings));
            // Until an Administrator ACL exists, security counts as not configured and every user
            // is an administrator; Administrator is listed as a role even before it is set.
            Assert.True(manager.isAdministrator(session));
            Assert.Equal(new[] { "Administrator" }, CATSecurityManager.getAllRoles(settings));
            CATSecurityManager.setRoleACL(settings, "Administrator", Acl("root"));
            Assert.True(CATSecurityManager.isConfigured(settings));
            // Once root is the only administrator, the session's current user loses administrator
            // rights until the user is switched to root.
            Assert.False(manager.isAdministrator(session));
            session.setUser(new CATSecurityID("root"));
            Assert.True(manager.isAdministrator(session));
        }

        [Fact]
        public void RemovedRoleAndCommandEntriesReopenTheCommand()
        {
            TestPortal portal = Portal();
            CATSession session = portal.getSession();
            CATSecurityManager manager = portal.getWindow().getSecurityManager();
            CATSetting settings = new CATSetting(session.getEnv(), true);
            // The setters return true when the settings were written.
            Assert.True(CATSecurityManager.setRoleACL(settings, "Editor", Acl("alice")));
            Assert.True(CATSecurityManager.setAllowedRoleForCommand(settings, "Open", "Editor"));
            string[] roles = CATSecurityManager.getAllRoles(settings);
            // The order of the returned roles is not asserted, so they are sorted before being
            // compared.
            Array.Sort(roles, StringComparer.Ordinal);
            Assert.Equal(new[] { "Administrator", "Editor" }, roles);
            // The session's user is not alice, so Open is refused while Editor has an ACL.
            Assert.False(manager.isAuthorized(session, "Open"));
            // A null ACL removes the role, and the command opens again; clearing the command's
            // role to null reopens it the same way.
            CATSecurityManager.setRoleACL(settings, "Editor", null);
            Assert.True(manager.isAuthorized(session, "Open"));
            CATSecurityManager.setRoleACL(settings, "Editor", Acl("alice"));
            CATSecurityManager.setAllowedRoleForCommand(settings, "Open", null);
            Assert.True(manager.isAuthorized(session, "Open"));
        }

        [Fact]
        public void RoleAndCommandEntriesReportAnUnreadableSettingsStore()
        {
            TestPortal portal = Portal();
            Directory.CreateDirectory(Path.Combine(portal.Install, "settings"));
            File.WriteAllText(Path.Combine(portal.Install, "settings", "CATSecurityManager.properties"), "r.Editor=\\uZZZZ\n");
            CATSetting settings = new CATSetting(portal.getSession().getEnv(), true);
            Assert.False(CATSecurityManager.setRoleACL(settings, "Editor", Acl("alice")));
            Assert.False(CATSecurityManager.setAllowedRoleForCommand(settings, "Open", "Editor"));
        }

        [Fact]
        public void J07_DeclarationsDescribeCommandsWithTheirDialogPropertiesAndTitles()
        {
            // The help base has no trailing slash here; a later test ends it with one and gets the
            // same URL shape.
            TestPortal portal = Portal(DescServer, "CATHelpURL=http://help/doc");
            CATSession session = portal.getSession();
            CATCommandDescriptionServer server = Descriptions(portal);
            // Commands with no declaration file entry, such as the licence group, are listed too
            // when no group filter is given.
            Assert.Contains("CATJadLicenseGroup", server.getAllCommandsWithInfo(session, null));
            Assert.Equal("Basket", server.getXMLDlgName(session, "Cart"));
            Assert.Equal("ShopPrefs", server.getOption(session, "Cart"));
            // The property is stored as "Icon" but looked up as "ICON", so the key match ignores
            // case.
            Assert.Equal("I_Cart.gif", server.getCommandProperty(session, "Cart", "ICON"));
            // The URL joins the help base, the language folder for the session locale, English
            // here, and the command's HelpUri.
            Assert.Equal("http://help/doc/English/cart.htm", server.getHelpURL(session, "Cart"));
            // The title comes from the Shop catalog key Cart.Title rather than the default passed
            // last.
            Assert.Equal("Your basket", server.getCommandTitle("Cart", "en", "Cart"));
            Assert.Equal("Options", server.getOptionLabel(session));
        }

        [Fact]
        public void GroupsFilterCommandsAndOptionsAreLeftOut()
        {
            TestPortal portal = Portal(DescServer);
            // Only the keys of this table are used as the user's groups; the values are left
            // empty.
            java.util.Hashtable buyers = new java.util.Hashtable();
            buyers.put("buyers", "");
            // Cart belongs to buyers and MessageBox declares no groups, so both are listed. Stock
            // is for staff only and is left out, and options never appear among commands.
            string[] names = Descriptions(portal).getAllCommandsWithInfo(portal.getSession(), buyers);
            Assert.Contains("Cart", names);
            Assert.Contains("MessageBox", names);
            Assert.DoesNotContain("Stock", names);
            Assert.DoesNotContain("ShopPrefs", names);
        }

        [Fact]
        public void OptionTreeHidesAdministrativeOptionsAndLabelsCategories()
        {
            TestPortal portal = Portal(DescServer, "CATHelpURL=http://help/doc/");
            CATSession session = portal.getSession();
            CATCommandDescriptionServer server = Descriptions(portal);
            Assert.Equal("Shop/Display", server.getPathFromName(session, "ShopPrefs"));
            // ShopAdmin is hidden unless administrative options are asked for, so one child is
            // returned and then two.
            Assert.Single(server.getChildOptions(session, "Shop", false));
            Assert.Equal(2, server.getChildOptions(session, "Shop", true).Length);
            Assert.True(server.isOptionAdmin(session, "ShopAdmin"));
            Assert.True(server.hasChildren(session, "Shop"));
            Assert.False(server.hasChildren(session, "Shop/Display"));
            Assert.Null(server.getOptions(session, "Shop/None"));
            // Shop has a Category.Shop catalog entry; Shop/Display has none, so its label is its
            // last path segment.
            Assert.Equal("Shopping", server.getCategoryLabel(session, "Shop"));
            Assert.Equal("Display", server.getCategoryLabel(session, "Shop/Display"));
            session.setLocale("fr");
            // With the French locale the language folder is French. The trailing slash on the base
            // and the leading slash on "/prefs.htm" still give a single separator.
            Assert.Equal("http://help/doc/French/prefs.htm", server.getHelpURL(session, "ShopPrefs"));
            // Stock declares no HelpUri, so it has no help URL.
            Assert.Null(server.getHelpURL(session, "Stock"));
        }

        [Fact]
        public void CommandTextsFallBackToTheCommandCatalogThenTheDefault()
        {
            CATCommandDescriptionServer server = Descriptions(Portal(DescServer));
            // Stock has no key in the Shop catalog, so its title comes from its own catalog's
            // Title key.
            Assert.Equal("Inventory", server.getCommandTitle("Stock", "en", "Stock"));
            // Cart has no short help in any catalog, so the default argument is returned
            // unchanged.
            Assert.Equal("none", server.getCommandShortHelp("Cart", "en", "none"));
        }

        [Fact]
        public void J08_RefreshPolicyComesFromTheEnvironmentAndRefreshReachesListeners()
        {
            TestPortal portal = Portal("CATServer.CATAsyncCallbackServer=com.quavanex.catjdialog.CATAsyncCallbackServer",
                "CATCallbackMethod=REFRESH", "CATCallbackInterval=2000");
            CATAsyncCallbackServer server = (CATAsyncCallbackServer)CATServerManager.getServer(portal.getSession().getEnv(), "CATAsyncCallbackServer");
            Assert.Equal(CATAsyncCallbackServer.REFRESH, server.getMethod());
            Assert.Equal(2000, server.getInterval());
            CATDialog clock = portal.getWindow().activate("Open", null).getChild("Clock");
            Listener l = new Listener();
            // The listener receives "tick" during requestAsyncRefresh itself, since the assertion
            // follows directly with no request in between.
            clock.addCallback(CATPrivate._asynchronousRefresh, l, "onEvent", "tick");
            clock.requestAsyncRefresh();
            Assert.Equal(new object[] { "tick" }, l.Data);
        }

        [Fact]
        public void PortalEnvironmentNamesTheServersByTheirClassNames()
        {
            // Reads the portal.env file in the portal folder next to the framework's directory and
            // builds each server from the class it names.
            CATEnvironment env = new CATEnvironment(Path.Combine(Path.GetDirectoryName(TestPortal.Framework()), "portal", "portal.env"));
            Assert.IsType<CATAsyncCallbackServer>(CATServerManager.getServer(env, "CATAsyncCallbackServer"));
            Assert.IsType<CATCommandDescriptionServer>(CATServerManager.getServer(env, "CATCommandDescriptionServer"));
        }

        [Fact]
        public void MissingOrUnknownRefreshSettingsKeepPollingEveryFiftySeconds()
        {
            CATAsyncCallbackServer server = new CATAsyncCallbackServer();
            // With no settings, the method is POLLING and the interval is 50000 milliseconds; an
            // unrecognised method name also gives POLLING.
            server.init(new CATEnvironment(new Dictionary<string, string>()));
            Assert.Equal(CATAsyncCallbackServer.POLLING, server.getMethod());
            Assert.Equal(50000, server.getInterval());
            server = new CATAsyncCallbackServer();
            server.init(new CATEnvironment(new Dictionary<string, string> { { "CATCallbackMethod", "none" } }));
            Assert.Equal(CATAsyncCallbackServer.POLLING, server.getMethod());
            // A non-numeric interval is not defaulted; init throws NumberFormatException.
            Assert.Throws<java.lang.NumberFormatException>(() => new CATAsyncCallbackServer().init(
                new CATEnvironment(new Dictionary<string, string> { { "CATCallbackInterval", "soon" } })));
        }

        [Fact]
        public void RefreshIsSentOnlyForRefreshableVisibleDisplayedWidgets()
        {
            CATDocumentManager window = Portal().getWindow();
            CATDialog open = window.activate("Open", null);
            Listener l = new Listener();
            foreach (string name in new[] { "Clock", "Still" })
                open.getChild(name).addCallback(CATPrivate._asynchronousRefresh, l, "onEvent", name);
            // Still is not marked AsyncRefreshable, so its request is dropped, and Clock is
            // skipped while its visibility is off.
            open.getChild("Still").requestAsyncRefresh();
            open.getChild("Clock").setVisibility(false);
            open.getChild("Clock").requestAsyncRefresh();
            open.getChild("Clock").setVisibility(true);
            // Another Open stacked on top leaves the first Open undisplayed, so Clock's refresh is
            // dropped and no listener receives anything.
            window.stack("Open", null);
            open.getChild("Clock").requestAsyncRefresh();
            Assert.Empty(l.Data);
        }
    }
}
