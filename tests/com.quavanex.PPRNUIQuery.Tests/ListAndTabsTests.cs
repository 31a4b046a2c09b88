using System;
using System.Collections.Generic;
using System.IO;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjsystem.catjsyxmlapp;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.services.persistency.query;
using com.quavanex.PPRNBregistry.services.query;
using com.quavanex.PPRNUIQuery.list;
using com.quavanex.PPRNUIQuery.tabs;
using com.quavanex.PPRProcess;
using Xunit;

namespace Tests007
{
    /// <summary> A portal over a temporary folder (command Host, preset query Parts whose view PartsQuery runs process t.Parts
    /// showing a label), then 007, 004, 005 and the framework; the repository of the criteria tests less the revisions, where
    /// folder F-1 contains P-1 and P-2; the saved-query server; 007's list action adapter and controller. </summary>
    public class ListPortal : CriteriaPortal
    {
        /// <summary>
        /// Folder F-1 holds P-1 and P-2 but not P-3, so Wing* finds one object inside the folder
        /// and two on the whole class. The last map registers 007's list action adapter and
        /// controller, which supply the Remove command on Find-In rows.
        /// </summary>
        public ListPortal() : base("<Repository><Session Token='T-1' User='ann' Password='pw'/><Package Name='Design'>"
            + "<Class Name='Part'><Attribute Name='Name'/><Attribute Name='Owner'/>"
            + "<Object ID='P-1' Name='Wing' Owner='ann'/><Object ID='P-2' Name='Flap' Owner='bob'/><Object ID='P-3' Name='Wing tip' Owner='ann'/></Class>"
            + "<Class Name='Folder'><Object ID='F-1'/></Class></Package><Relation Name='Contains' From='F-1' To='P-1'/><Relation Name='Contains' From='F-1' To='P-2'/></Repository>",
            new Dictionary<string, string> {
                { "resources/dialog/PartsQuery.XMLDlg", "<PPRProcessWidget Name='PartsQuery' ProcessID='t.Parts'/>" },
                { "resources/process/t.Parts.xml", "<Process><Form Name='F' Class='com.quavanex.PPRNPEWS.process.form.JDialogRendererForm'>"
                    + "<Attribute Name='XMLDlgFile' Value='Hello'/></Form></Process>" },
                { "resources/dialog/Hello.XMLDlg", "<Label Name='Hello' Title='Parts query'/>" },
                { "settings/QuerySettings.properties", "Parts=PartsQuery\n" } },
            new Dictionary<string, string> {
                { "PPRActionAdapters", "com.quavanex.PPRNUIQuery.list.adapter.PPRQueryListActionAdapter" },
                { "PPRActionControllers", "com.quavanex.PPRNUIQuery.list.adapter.PPRQueryListActionController" } }) { }

        /// <summary> Signs in as ann (J36), saves query "Wings" (text Wing* on Design/Part of ENOVIA) and builds the widgets of the
        /// query command's view PPRQuery, the list and the tabs, in the command Host, each up to its licence check (the command
        /// itself is refused). </summary>
        public ListPortal start()
        {
            signIn();
            PPRCriteria criteria = new PPRCriteria(1);
            criteria.setAdapter("ENOVIA"); criteria.setEnvironment("Design"); criteria.setTypeName("Part"); criteria.setSearchString("Wing*");
            // The query is stored before the widgets are built, so the list shows Wings on its
            // first load. A query stored later needs Reload (see J45).
            PPRSettingQuery.getPersistencyQueryManager(getSession()).store(new PPRPersistencyQuery("ann", "ENOVIA", "Wings", criteria));
            request("activate Host");
            CATDialog host = getSessionManager().getDialog("/Root0/Host");
            // The command that owns this view is refused, so each child of the view's root is
            // built directly under Host.
            CATXmlDefaultNode view = (CATXmlDefaultNode)CATXMLNode.createNode(CATUtilities.searchFile(getSession().getEnv().getValue("CATInstallPath", null), "resources/dialog/PPRQuery.XMLDlg"));
            int refused = 0;
            for (java.util.Enumeration e = view.getChildren(); e.hasMoreElements();)
                try { CATDialog.instanciate(host, (CATXMLNode)e.nextElement(), null, null); }
                catch (CATLicensingError) { refused++; }
            // Exactly two children reach a licence check. Each throws only after its widget
            // exists, so the list and the tabs can still be used.
            Assert.Equal(2, refused);
            return this;
        }

        public PPRQueryTabsController tabs() { return (PPRQueryTabsController)getSessionManager().getDialog("/Root0/Host/Tabs"); }
        public CATTable table() { return (CATTable)getSessionManager().getDialog(L); }
        public const string L = "/Root0/Host/List/List/frame/tableQueryDef";
        /// <summary>
        /// F-1 as a directory UID. Find-In takes it as its context, and since it is no query, the
        /// tabs offer no action on it.
        /// </summary>
        public static readonly PortalUID Folder = PortalUID.getPortalUID("F-1?adapter=ENOVIA&type=DIRECTORY");
    }

    public class ListAndTabsTests
    {
        /// <summary>
        /// Tab pages are numbered in opening order: Find-In is Tab0, Parts Tab1 and Wings Tab2.
        /// </summary>
        private const string T = "/Root0/Host/Tabs/Tabs/frame/tabPageQuery/";
        /// <summary>
        /// Turns a row label into the key the table and its commands take: the portal UID of the
        /// setting query behind that row.
        /// </summary>
        private static string Key(string iTag, ListPortal iPortal) { return PPRSettingQuery.getSettingQuery(iPortal.getSession(), Uid(iTag, iPortal)).getPortalUid().ToString(); }
        private static PortalUID Uid(string iTag, ListPortal iPortal)
        {
            string[] keys = new string[iPortal.table().getKeyModel().getKeyCount()];
            iPortal.table().getKeyModel().getKeys(0, keys);
            // Matches on column 0. With no such row, Array.Find gives null.
            return PortalUID.getPortalUID(Array.Find(keys, k => iPortal.table().getKeyModel().getCell(k, 0) == iTag));
        }

        [Fact]
        public void J45_TheListShowsPresetSavedAndFindInQueriesWithIconsReloadsEditsAndRemovesAFindInQueryAfterConfirmation()
        {
            ListPortal portal = new ListPortal().start();
            // Find-In adds its row to the list before its form hits the licence check.
            Assert.Throws<CATLicensingError>(() => portal.tabs().findInPerformed(ListPortal.Folder));
            // Selecting the unknown key x changes nothing and returns the screen. The row order is
            // preset, then saved, then Find-In.
            Assert.Contains("  | Parts |\n  | Wings |\n  | Find in F-1 |\n", portal.request(ListPortal.L + " SetSelectedKeys x"));
            PPRCriteria flaps = new PPRCriteria(1);
            flaps.setAdapter("ENOVIA"); flaps.setSearchString("Flap");
            PPRSettingQuery.getPersistencyQueryManager(portal.getSession()).store(new PPRPersistencyQuery("ann", "ENOVIA", "Flaps", flaps));
            // Flaps was stored after the list loaded, so only Reload brings it in, after Wings.
            Assert.Contains("  | Wings |\n  | Flaps |\n", portal.request(ListPortal.L + " ActivateToolbar Reload"));
            // There is one icon per kind of row: preset, saved and Find-In.
            Assert.Equal(new[] { "PredefinedQuery.gif", "SaveQuery.gif", "FavoriteQuery.gif" },
                Array.ConvertAll(new[] { "Parts", "Wings", "Find in F-1" }, t => portal.table().getKeyModel().getImage(Key(t, portal), 0)));
            // EditList opens the saved-query edit command in Edit mode. Unstack goes back to Host.
            portal.request(ListPortal.L + " ActivateToolbar EditList");
            CATDocumentManager window = portal.getWindow();
            Assert.Equal("Action=Edit", window.getCommandDocument(window.getActiveCommand()));
            window.unstack();
            string findIn = Key("Find in F-1", portal);
            // No request word reaches the context menu. It is built on the selected row, and its
            // command is fired as the menu would fire it.
            portal.request(ListPortal.L + " SetSelectedKeys " + findIn);
            ((CATKeyTableModelCtxMenuEx)portal.table().getKeyModel()).getContextualMenu(findIn, 0);
            portal.table()._internalFireCommand(new CATCellSelection(findIn, 0), "PPRQueryListRemove");
            // The removal waits on the ask box. This request only reads the screen.
            Assert.Contains("/Root0/PPRAskBox/DlgBox/Message (CATLabel) Title=\"Remove Find in F-1 from the query list?\"", portal.request(ListPortal.L + " SetSelectedKeys " + findIn));
            // OK removes the Find-In row and leaves the saved ones.
            string screen = portal.request("/Root0/PPRAskBox/DlgBox ClickOK");
            Assert.DoesNotContain("Find in F-1 |", screen);
            Assert.Contains("  | Flaps |", screen);
        }

        [Fact]
        public void J46_FindInSearchesOnlyTheFolderAndPresetAndSavedQueriesOpenOrReuseTheirTabsRunTheirProcessAndClose()
        {
            ListPortal portal = new ListPortal().start();
            // The Find-In tab's form refuses the licence as its step builds it; the test goes on behind the check.
            Assert.Throws<CATLicensingError>(() => portal.tabs().findInPerformed(ListPortal.Folder));
            // Tab0 holds the Find-In process, and the criteria form lives under it.
            CATDialog findIn = CriteriaPortal.behind((RunPPRProcessControler)portal.getSessionManager().getDialog(T + "Tab0/PPRTabDialog/PPRTabDialog/frame/workarea/PPRQueryProcess1"));
            string form = findIn.getPath() + "/PPRQueryStep1/frame/";
            portal.request(form + "tfCriteria SetText Wing*");
            // F-1 holds Wing, not Wing tip.
            string screen = portal.request(form + "btCount Activate");
            Assert.Contains(form + "wpfCount/lblCount (CATLabel) Title=\"1 object(s) found matching Wing*.\"", screen);
            // The folder shows as the search context.
            Assert.Contains("tfContext (CATTextField) Text=\"F-1\"", screen);
            Assert.Contains("  | Wings |\n  | Find in F-1 |\n", screen);
            portal.request(ListPortal.L + " SetSelectedKeys " + Key("Parts", portal));
            // Activating a preset row opens a new tab on its view, here Tab1 running t.Parts, and
            // selects it.
            screen = portal.request(ListPortal.L + " ActivateCell " + Key("Parts", portal) + ",0");
            Assert.Contains(T + "Tab1/PPRTabDialog/PPRTabDialog/frame/workarea/PartsQuery/PartsQuery/frame/appli/renderer/Hello (CATLabel) Title=\"Parts query\"", screen);
            Assert.Contains("tabPageQuery (CATTabPage) Selection=\"Tab1\"", screen);
            // A query that is already open reuses its tab instead of opening Tab2.
            portal.tabs().openQueryPerformed(Uid("Find in F-1", portal));
            Assert.Contains("tabPageQuery (CATTabPage) Selection=\"Tab0\"", screen = portal.request("activate Host"));
            Assert.DoesNotContain("Tab2", screen);
            portal.tabs().executeQueryPerformed(Uid("Wings", portal));
            screen = portal.request("activate Host");
            // Executing a saved query opens Tab2 with results over the whole class. That gives
            // both Wing parts, not only the one in F-1.
            Assert.Contains(T + "Tab2/PPRTabDialog/PPRTabDialog/frame/workarea/PPRQueryResultsProcess/PPRQueryResultsProcess/frame/appli/renderer/PPRQueryResultsStep/PPRQueryResultsStep/frame/table (CATTable)\n"
                + "  | Name | Owner |\n  | Wing | ann |\n  | Wing tip | ann |\n", screen);
            portal.tabs().closeQueryPerformed(Uid("Wings", portal));
            screen = portal.request("activate Host");
            Assert.DoesNotContain("Tab2", screen);
            // Closing the selected tab drops it and selects Tab0.
            Assert.Contains("tabPageQuery (CATTabPage) Selection=\"Tab0\"", screen);
            portal.tabs().openQueryPerformed(PortalUID.getPortalUID("q9?adapter=QueryAdapter&type=QUERYPERSIST"));
            Assert.Contains("Title=\"The query q9?adapter=QueryAdapter&type=QUERYPERSIST cannot be opened.\"", portal.request(""));
        }

        [Fact]
        public void RemoveIsOfferedOnlyOnFindInQueriesAndNoKeepsThemAndTheTabMenuOffersExecuteOrCloseByWhetherATabIsOpen()
        {
            ListPortal portal = new ListPortal().start();
            Assert.Throws<CATLicensingError>(() => portal.tabs().findInPerformed(ListPortal.Folder));
            portal.request(ListPortal.L + " SetSelectedKeys x");
            PortalUID findIn = Uid("Find in F-1", portal), parts = Uid("Parts", portal), wings = Uid("Wings", portal);
            var adapter = new com.quavanex.PPRNUIQuery.list.adapter.PPRQueryListActionAdapter();
            // A single Find-In row offers Remove. Any other kind of row in the selection, even
            // beside repeated Find-In rows, leaves no action.
            Assert.Equal(1, adapter.getActionsOn(portal.getSession(), new[] { findIn }).size());
            Assert.Equal(0, adapter.getActionsOn(portal.getSession(), new[] { findIn, parts, findIn }).size());
            portal.request(ListPortal.L + " SetSelectedKeys " + findIn);
            ((CATKeyTableModelCtxMenuEx)portal.table().getKeyModel()).getContextualMenu(findIn.ToString(), 0);
            portal.table()._internalFireCommand(new CATCellSelection(findIn.ToString(), 0), "PPRQueryListRemove");
            // Cancel on the ask box keeps the row.
            Assert.Contains("  | Find in F-1 |", portal.request("/Root0/PPRAskBox/DlgBox ClickCANCEL"));
            Func<PortalUID, string[]> menu = u => Array.ConvertAll(portal.tabs().getSupportedActions(new[] { u }), a => a.getMethodActionName());
            // A query without a tab offers Execute. One with an open tab (Find-In in Tab0) offers
            // Close.
            Assert.Equal(new[] { "openQueryPerformed", "executeQueryPerformed" }, menu(wings));
            Assert.Equal(new[] { "openQueryPerformed", "closeQueryPerformed" }, menu(findIn));
            // A folder is no query, so the result is null rather than empty.
            Assert.Null(portal.tabs().getSupportedActions(new[] { ListPortal.Folder }));
        }
    }
}
