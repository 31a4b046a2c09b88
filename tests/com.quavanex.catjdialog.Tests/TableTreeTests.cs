/*
 * Tests for table and tree widgets, each loaded alone or in pairs into a Panel frame. Open returns
 * the frame's first child. Widgets are driven by text requests or by _internal calls, which return
 * whether anything changed. PartsModel, RowsModel, FolderTree, PathTree and NodeTree cover key
 * tables, row tables, key trees, key-path trees and object trees. Seen logs each notification as
 * text with its payload, and NullOdt stands in for replay support so fired menu commands are
 * checked against the menu. Portal registers CATTableExport as the TableExport report, which the
 * CSV and tab export tests call through CATReportingServlet.
 */
using System.Collections.Generic;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyreporting;
using Xunit;

namespace Tests010
{
    /// <summary> Three parts with a name and a note; notes are editable; every cell offers Open and Delete. </summary>
    public class PartsModel : CATKeyTableModel, CATKeyTableModelCtxMenuEx
    {
        /// <summary>
        /// Set by each constructor, so tests can reach the instance the table built from its
        /// ModelURL.
        /// </summary>
        public static PartsModel Last;
        /// <summary>
        /// p2 and p3 hold a comma and double quotes. The CSV export must quote these and double the
        /// inner quotes.
        /// </summary>
        public readonly Dictionary<string, string> Notes = new Dictionary<string, string> { { "p1", "plain" }, { "p2", "a, \"b\"" }, { "p3", "say \"hi\"" } };
        public PartsModel() { Last = this; }
        public override int getColumnCount() { return 2; }
        public override string getColumnTitle(int iColumn) { return iColumn == 0 ? "Name" : "Note"; }
        public override int getKeyCount() { return Notes.Count; }
        /// <summary>
        /// Keys are numbered from 1. Offset 0 gives p1, p2 and p3.
        /// </summary>
        public override void getKeys(int iOffset, string[] oKeys) { for (int i = 0; i < oKeys.Length; i++) oKeys[i] = "p" + (iOffset + i + 1); }
        public override string getCell(string iKey, int iColumn) { return iColumn == 0 ? "Part " + iKey : Notes[iKey]; }
        public override void setCell(string iKey, int iCol, string iText) { Notes[iKey] = iText; }
        /// <summary>
        /// Export reads the column order stored under this repository, Table.Parts.CellsOrder.
        /// </summary>
        public override string getTablePrefsRepository(CATTable iTable) { return "Parts"; }
        /// <summary>
        /// Every cell offers the same two commands. Anything else, such as Copy, is rejected when
        /// fired.
        /// </summary>
        public override CATMenuModel getContextualMenu(string iKey, int iColumn) { return new CATSimpleMenuModel(null, new[] { "Open", "Delete" }); }
    }

    /// <summary> Row model: rows are numbers, the menu is offered per row. </summary>
    public class RowsModel : CATTableModel, CATTableModelCtxMenuEx
    {
        public override int getColumnCount() { return 1; }
        public override string getColumnTitle(int iColumn) { return "Row"; }
        public override int getRowCount() { return 3; }
        public override string getCell(int iRow, int iColumn) { return "row " + iRow; }
        /// <summary>
        /// Only row 2 has a menu. The table still reports hasMenu, but getMenu returns null for
        /// rows 0 and 1.
        /// </summary>
        public CATMenuModel getContextualMenu(int iRow, int iColumn) { return iRow == 2 ? new CATSimpleMenuModel(null, new[] { "Two" }) : null; }
    }

    /// <summary> Key tree: root > a (a1, a2), b; b offers Open. </summary>
    public class FolderTree : CATKeyTreeModelBase, CATKeyTreeModel, CATIMenuProvider
    {
        /// <summary>
        /// Set by the constructor, so the test can call refreshNode on the model the tree created.
        /// </summary>
        public static FolderTree Last;
        public FolderTree() { Last = this; }
        private static readonly Dictionary<string, string[]> Children = new Dictionary<string, string[]> { { "root", new[] { "a", "b" } }, { "a", new[] { "a1", "a2" } } };
        public string getRootKey(CATDialog iDialog) { return "root"; }
        public CATTreeNodeInfo getNodeInfo(CATDialog iDialog, string iKey, bool iGetChildren)
        {
            CATTreeNodeInfo info = new CATTreeNodeInfo(Children.ContainsKey(iKey), "Folder " + iKey);
            // Children are filled only on request, and only for root and a. The nodes a1, a2 and b
            // are leaves.
            if (iGetChildren && info.isExpandable()) info.setChildrenKeys(Children[iKey]);
            return info;
        }
        public bool hasMenu() { return true; }
        /// <summary>
        /// Only node b returns a menu, which the screen shows as Menu=["Open"].
        /// </summary>
        public CATMenuModel getMenu(object iKey) { return (string)iKey == "b" ? new CATSimpleMenuModel(null, new[] { "Open" }) : null; }
        public CATMenuNotification getMenuNotification() { return null; }
    }

    /// <summary> Key-path tree where every node has the children x and y/z and offers Open. </summary>
    public class PathTree : CATKeyPathTreeModelBase, CATKeyPathTreeModel, CATKeyPathTreeModelCtxMenuEx
    {
        public string getRootKey(CATDialog iDialog) { return "r"; }
        public CATTreeNodeInfo getNodeInfo(CATDialog iDialog, string[] iKeyPath, bool iGetChildren)
        {
            // The label is the key path joined by dots. For example, ["r", "y/z", "x"] becomes
            // "r.y/z.x".
            CATTreeNodeInfo info = new CATTreeNodeInfo(true, string.Join(".", iKeyPath));
            // Every node is expandable with the children x and y/z. In string key paths, the slash
            // inside y/z is written %1, as in r/y%1z.
            if (iGetChildren) info.setChildrenKeys(new[] { "x", "y/z" });
            return info;
        }
        public CATMenuModel getContextualMenu(CATDialog iDialog, string[] iKeyPath) { return new CATSimpleMenuModel(null, new[] { "Open" }); }
    }

    /// <summary> Node tree over strings: "top" has the children "left" and "right". </summary>
    public class NodeTree : CATTreeModelBase, CATTreeModel
    {
        public object getRoot() { return "top"; }
        /// <summary>
        /// Any node returns left and right as children, but only top reports having children.
        /// </summary>
        public java.util.Enumeration getChildren(object iNode) { java.util.Vector v = new java.util.Vector(); v.addElement("left"); v.addElement("right"); return v.elements(); }
        public object getFather(object iNode) { return (string)iNode == "top" ? null : "top"; }
        public string getLabel(object iNode) { return "Node " + iNode; }
        public string getIcon(object iNode) { return null; }
        public bool hasChildren(object iNode) { return (string)iNode == "top"; }
    }

    /// <summary> Records each notification a widget sends, with what it carries. </summary>
    public class Seen
    {
        public readonly List<string> Log = new List<string>();
        public void on(CATDialog iDialog, CATNotification iNotification, object iData)
        {
            // The detail depends on the notification type. It gives key and column for a cell
            // action, key=value for a change, key and command for a tree command, the command for
            // a menu, the path joined by slashes or the node for an expand, and the key for a
            // refresh. All other types give an empty detail.
            string detail = iNotification is CATCellActionNotification a ? a.getSelection()._key + ":" + a.getSelection()._column
                : iNotification is CATCellChangedNotification c ? c.getSelection()._key + "=" + c.getValue()
                : iNotification is CATTreeCommandNotification t ? t.getKey() + ":" + t.getCommand()
                : iNotification is CATMenuNotification m ? m.getCommand()
                : iNotification is CATTreeExpandNotification e ? (e.getNode() is string[] p ? string.Join("/", p) : e.getNode().ToString())
                : iNotification is CATNodeRefreshNotification r ? r.getKey() : "";
            // For example, an action on cell p1, column 0 is logged as "Table Cell Action p1:0".
            Log.Add(iNotification.ToString().Replace("CATNotification: ", "") + " " + detail);
        }
        public static Seen On(CATCallbackSource iSource, params CATNotification[] iNotifications)
        {
            Seen seen = new Seen();
            // One Seen instance receives every listed notification, so their order of arrival is
            // kept.
            foreach (CATNotification n in iNotifications) iSource.addCallback(n, seen, "on", null);
            return seen;
        }
    }

    /// <summary>
    /// Every call made through the proxy returns null. The table and tree then check replayed
    /// commands against their menus before sending them.
    /// </summary>
    public class NullOdt : System.Reflection.DispatchProxy
    {
        protected override object Invoke(System.Reflection.MethodInfo iMethod, object[] iArgs) { return null; }
    }

    public class TableTreeTests
    {
        private static TestPortal Portal(string iWidget)
        {
            // Wraps the given widget XML in the Panel frame and maps the TableExport report to
            // CATTableExport.
            return new TestPortal(new Dictionary<string, string> { { "dialog/Panel.XMLDlg", "<Frame Name=\"Panel\">" + iWidget + "</Frame>" } },
                "CATReport.TableExport=com.quavanex.catjdialog.CATTableExport");
        }

        private static T Open<T>(TestPortal iPortal) where T : CATDialog
        {
            // Returns the first child of the activated frame, so the widget under test must come
            // first in the XML.
            return (T)iPortal.getWindow().activate("Panel", null).getChildren().nextElement();
        }

        [Fact]
        public void J14_TableSelectsActsEditsSortsAndFiltersThroughTheAdvancedEditor()
        {
            TestPortal portal = Portal("<Table Name=\"Parts\" ModelURL=\"Tests010.PartsModel\"/>");
            CATTable table = Open<CATTable>(portal);
            Seen seen = Seen.On(table, table.getCellSelectNotification(), table.getCellActionNotification(), table.getActionLinkNotification(),
                table.getCellChangedNotification(), table.getColumnSortNotification(), table.getToolbarNotification(), table.getMenuNotification());
            // The screen lists the header, then each row, then the menu of the first row.
            Assert.Contains("  | Name | Note |\n  | Part p1 | plain |\n  | Part p2 | a, \"b\" |\n  | Part p3 | say \"hi\" |\n  p1 Menu=[\"Open\",\"Delete\"]\n", portal.request(""));
            portal.request("/Root0/Panel/Parts SetSelection p2,1");
            portal.request("/Root0/Panel/Parts ActivateCell p1,0");
            portal.request("/Root0/Panel/Parts ClickLink p3,1");
            Assert.Contains("| Part p1 | new |", portal.request("/Root0/Panel/Parts SetCell p1,1 new"));
            portal.request("/Root0/Panel/Parts Sort 1 false");
            portal.request("/Root0/Panel/Parts Sort 0 true");
            portal.request("/Root0/Panel/Parts ActivateToolbar Export");
            portal.request("/Root0/Panel/Parts FireCommand p2,0 Delete");
            // A command missing from the context menu is refused with an ArgumentException naming
            // it.
            Assert.Contains("No command Copy", Assert.Throws<System.ArgumentException>(() => portal.request("/Root0/Panel/Parts FireCommand p2,0 Copy")).Message);
            // SetSelection and Sort have no payload case in Seen, so their entries end in a space.
            Assert.Equal(new[] { "Table Cell Selected ", "Table Cell Action p1:0", "Table Internal Link p3:1", "Table Cell Changed p1=new",
                "Table Column Sort Requested ", "Table Column Sort Requested ", "Table Toolbar Command Export", "Table Menu Command Delete" }, seen.Log);
            // Later actions, edits and sorts leave the cell selection at p2.
            Assert.Equal("p2", table.getSelection()._key);
            // The last sort wins, so column 0 is current.
            Assert.Equal(0, table.getLastSort()._col);
            // The advanced editor opens as its own window, AdvEditor, with the filter text "ab".
            // OK closes it and stores "a/b" as the filter of column 1.
            Assert.Contains("/AdvEditor/AdvEditor/DlgBox/Filter (CATTextField) Text=\"ab\"", portal.request("/Root0/Panel/Parts ShowAdvFilterEditor 1 AdvEditor ab"));
            portal.request("/AdvEditor/AdvEditor/DlgBox/Filter SetText a/b");
            Assert.DoesNotContain("CATTextField", portal.request("/AdvEditor/AdvEditor/DlgBox ClickOK"));
            Assert.Equal("a/b", table.getFilter(1));
        }

        [Fact]
        public void TableSelectionModesGovernCellAndKeySelection()
        {
            CATTable table = Open<CATTable>(Portal("<Table Name=\"Parts\" ModelURL=\"Tests010.PartsModel\"/>"));
            CATNotificationList list = new CATNotificationList();
            // Returns true only when the selection changes.
            Assert.True(table._internalSetSelectedKeys(list, new[] { "p1", "p3" }));
            // The same two keys in another order count as no change.
            Assert.False(table._internalSetSelectedKeys(list, new[] { "p3", "p1" }));
            // An empty array clears the selection, which then reads back as null.
            Assert.True(table._internalSetSelectedKeys(list, new string[0]));
            Assert.Null(table.getSelectedKeys());
            table.setSelectionMode(CATTable.LINE_SELECTION_MODE);
            Assert.True(table.getMultipleSelection());
            table.setSelectionMode(CATTable.CELL_SELECTION_MODE);
            Assert.False(table.getMultipleSelection());
            table.setSelectionMode(CATTable.NO_SELECTION_MODE);
            // In no-selection mode, neither cell nor key selection is accepted, and both stay
            // null.
            Assert.False(table._internalSetSelection(list, new CATCellSelection("p1", 0)));
            Assert.False(table._internalSetSelectedKeys(list, new[] { "p2" }));
            Assert.Null(table.getSelection());
            Assert.Null(table.getSelectedKeys());
        }

        [Fact]
        public void SortHistoryPutsEachColumnOnceMostRecentFirstAndFiltersIgnoreEmptyOrUnchangedValues()
        {
            CATTable table = Open<CATTable>(Portal("<Table Name=\"Parts\"/>"));
            Assert.Null(table.getSortHistory());
            table.sort(2, true);
            table.sort(0, false);
            table.sort(4, true);
            table.sort(0, true);
            // Sorts on 2, 0, 4, then 0 again keep each column once, most recent first: 0, 4, 2.
            // Column 0 keeps the direction of its last sort.
            Assert.Equal(new[] { "0 True", "4 True", "2 True" }, System.Array.ConvertAll(table.getSortHistory(), s => s._col + " " + s._ascending));
            // An empty filter on a column without one changes nothing, and neither does setting
            // the same filter twice.
            Assert.False(table._internalSetFilter(null, 3, ""));
            Assert.True(table._internalSetFilter(null, 3, "x"));
            Assert.False(table._internalSetFilter(null, 3, "x"));
            Assert.True(table._internalSetFilter(null, 1, "y"));
            Assert.Equal("x", table.getFilter(3));
            // An empty value removes an existing filter, so getFilter returns null, as it does for
            // a column never filtered.
            Assert.True(table._internalSetFilter(null, 3, ""));
            Assert.Null(table.getFilter(3));
            Assert.Null(table.getFilter(9));
        }

        [Fact]
        public void RowModelKeysAreRowNumbersAndModelChangesRefreshTheTableUntilReplaced()
        {
            TestPortal portal = Portal("<Table Name=\"Rows\" ModelURL=\"Tests010.RowsModel\"/>");
            CATTable table = Open<CATTable>(portal);
            // Row keys are row numbers as strings, so the menu for key "2" exists while key "1"
            // gets null.
            Assert.Contains("  | row 1 |\n  | row 2 |\n", portal.request(""));
            Assert.True(table.hasMenu());
            Assert.Null(table.getMenu(new CATCellSelection("1", 0)));
            Assert.NotNull(table.getMenu(new CATCellSelection("2", 0)));
#pragma warning disable 612, 618
            // setSelectedRow keeps the given order, 2 then 0.
            table.setSelectedRow(new[] { 2, 0 });
            Assert.Equal(new[] { 2, 0 }, table.getSelectedRow());
#pragma warning restore 612, 618
            CATKeyTableModel rows = table.getKeyModel();
            Seen seen = Seen.On(table, CATPrivate._refreshModel);
            // A model refresh reaches the table as a _refreshModel notification.
            rows.refreshContent();
            Assert.Single(seen.Log);
            // Replacing the model sends one more refresh. After that, the old model no longer
            // reaches the table.
            table.setKeyModel(new PartsModel());
            Assert.Equal(2, seen.Log.Count);
            rows.refreshContent();
            Assert.Equal(2, seen.Log.Count);
        }

        [Fact]
        public void ReplayedMenuCommandMustBeInTheContextMenuBeforeItIsSent()
        {
            TestPortal portal = Portal("<Table Name=\"Parts\" ModelURL=\"Tests010.PartsModel\"/><Tree Name=\"Paths\" ModelURL=\"Tests010.PathTree\"/>");
            CATTable table = Open<CATTable>(portal);
            CATTree tree = (CATTree)portal.getWindow().getActiveCommand().getChild("Paths");
            Seen seen = Seen.On(table, table.getMenuNotification());
            tree.addCallback(tree.getCommandNotification(), seen, "on", null);
            // Once replay support is set, a fired command must appear in the context menu or a
            // RuntimeException is thrown.
            portal.getWindow()._internalSetReplaySupport(System.Reflection.DispatchProxy.Create<com.quavanex.catjsystem.catjsyodt.CATIOdtSupport, NullOdt>());
            Assert.Contains("CommandID [Copy]", Assert.Throws<java.lang.RuntimeException>(() => table._internalFireCommand(new CATCellSelection("p1", 0), "Copy")).getMessage());
            // The tree checks its fired commands against the menu in the same way.
            Assert.Throws<java.lang.RuntimeException>(() => tree._internalFireCommand(new[] { "r" }, "Copy"));
            table._internalFireCommand(new CATCellSelection("p1", 0), "Open");
            tree._internalFireCommand(new[] { "r" }, "Open");
            // The tree logs the key of the path's last element.
            Assert.Equal(new[] { "Table Menu Command Open", "Tree Command r:Open" }, seen.Log);
        }

        [Fact]
        public void J15_ExportWritesCsvInTheUsersColumnOrderWithQuotedValues()
        {
            TestPortal portal = Portal("<Table Name=\"Parts\" ModelURL=\"Tests010.PartsModel\"/>");
            CATTable table = Open<CATTable>(portal);
            CATSetting setting = new CATSetting(portal.getSession().getEnv(), false);
            // The stored order 1,0 puts Note before Name in the export.
            setting.setString("Tools.Options.JDialog", "Table.Parts.CellsOrder", "1,0", 0);
            java.io.ByteArrayOutputStream output = new java.io.ByteArrayOutputStream();
            java.util.Hashtable parameters = new java.util.Hashtable();
            parameters.put("dialog", table.getPath());
            parameters.put("iswindows", "false");
            Assert.Equal("text/csv", CATReportingServlet.makeReport(portal.getSession(), "TableExport", parameters, output));
            // iswindows=false gives CSV. Each value gets a leading space. A value containing a
            // comma or quote is wrapped in quotes with its quotes doubled, so a, "b" becomes " a,
            // ""b""" inside the quotes.
            Assert.Equal(" Note, Name\n plain, Part p1\n\" a, \"\"b\"\"\", Part p2\n\" say \"\"hi\"\"\", Part p3\n", output.ToString());
        }

        [Fact]
        public void ExportIsTabSeparatedByDefaultAndWritesNothingWithoutATable()
        {
            TestPortal portal = Portal("<Table Name=\"Parts\" ModelURL=\"Tests010.PartsModel\"/><Label Name=\"Note\"/>");
            CATTable table = Open<CATTable>(portal);
            // Edits the model directly to put a tab and a line break into a cell.
            PartsModel.Last.Notes["p1"] = "two\tcells\r\nand lines";
            java.io.ByteArrayOutputStream output = new java.io.ByteArrayOutputStream();
            java.util.Hashtable parameters = new java.util.Hashtable();
            parameters.put("dialog", table.getPath());
            Assert.Equal("application/vnd.ms-excel", CATReportingServlet.makeReport(portal.getSession(), "TableExport", parameters, output));
            // Without iswindows, the export is tab-separated. The tab becomes one space and \r\n
            // becomes two, so the cell reads "two cells  and lines".
            Assert.StartsWith(" Name\t Note\n Part p1\t two cells  and lines\n Part p2\t a, \"b\"\n", output.ToString());
            // A label, an unknown root window and a missing widget each produce empty output.
            foreach (string dialog in new[] { "/Root0/Panel/Note", "/Root9/Panel/Parts", "/Root0/Panel/None" })
            {
                parameters.put("dialog", dialog);
                output = new java.io.ByteArrayOutputStream();
                CATReportingServlet.makeReport(portal.getSession(), "TableExport", parameters, output);
                Assert.Equal(0, output.size());
            }
            // An unknown report name returns null.
            Assert.Null(CATReportingServlet.makeReport(portal.getSession(), "NoSuchReport", parameters, output));
        }

        [Fact]
        public void J16_TreeExpandsSelectsFiresCommandsAndForwardsNodeRefresh()
        {
            TestPortal portal = Portal("<Tree Name=\"Files\" ModelURL=\"Tests010.FolderTree\" MultipleSelection=\"true\"/>");
            CATTree tree = Open<CATTree>(portal);
            Seen seen = Seen.On(tree, tree.getExpandNotification(), tree.getSelectionNotification(), tree.getCommandNotification(), new CATNodeRefreshNotification(""));
            // Only the root is shown before any expansion.
            Assert.EndsWith("(CATTree)\n  Folder root\n", portal.request(""));
            portal.request("/Root0/Panel/Files Expand root");
            Assert.EndsWith("  Folder root\n    Folder a\n      Folder a1\n      Folder a2\n    Folder b Menu=[\"Open\"]\n", portal.request("/Root0/Panel/Files Expand a"));
            // Selected nodes are marked with " *". Both a1 and b are selected because
            // MultipleSelection is on.
            Assert.EndsWith("      Folder a1 *\n      Folder a2\n    Folder b * Menu=[\"Open\"]\n", portal.request("/Root0/Panel/Files SetSelectedKeys a1,b"));
            // Collapsing a hides a1 and a2 and sends the expand notification again, logged as a
            // second "Tree Expand a".
            Assert.EndsWith("  Folder root\n    Folder a\n    Folder b * Menu=[\"Open\"]\n", portal.request("/Root0/Panel/Files Collapse a"));
            portal.request("/Root0/Panel/Files FireCommandKey b Open");
            // refreshNode on the model is forwarded to the tree's listeners as a refresh
            // notification with key a.
            FolderTree.Last.refreshNode("a");
            Assert.Equal(new[] { "Tree Expand root", "Tree Expand a", "Selection ", "Tree Expand a", "Tree Command b:Open", "Refresh Notification a" }, seen.Log);
        }

        [Fact]
        public void KeyPathTreeDecodesPathsKeepsSelectionsOnceAndShowsHiddenRootsChildren()
        {
            TestPortal portal = Portal("<Tree Name=\"Paths\" ModelURL=\"Tests010.PathTree\" DisplayRoot=\"false\"/>");
            CATTree tree = Open<CATTree>(portal);
            Seen seen = Seen.On(tree, tree.getExpandNotification(), tree.getSelectionNotification(), tree.getCommandNotification(), new CATNodeRefreshNotification(""));
            // With DisplayRoot false, r is hidden and its children are shown one level deeper.
            Assert.EndsWith("(CATTree)\n    r.x Menu=[\"Open\"]\n    r.y/z Menu=[\"Open\"]\n", portal.request(""));
            Assert.Contains("    r.y/z Menu=[\"Open\"]\n      r.y/z.x Menu=[\"Open\"]\n", portal.request("/Root0/Panel/Paths ExpandSKeyPath r/y%1z"));
            // The string path r/y%1z decodes to ["r", "y/z"].
            Assert.True(tree._internalSetSelectedSKeyPath(new CATNotificationList(), "r/y%1z"));
            // Selecting the path that is already selected returns false.
            Assert.False(tree._internalSetSelectedKeyPath(new CATNotificationList(), new[] { "r", "y/z" }));
            Assert.Equal(new[] { "r", "y/z" }, tree.getSelectedKeyPath());
            tree._internalFireCommandSKeyPath("r/x", "Open");
            ((PathTree)tree.getKeyPathModel()).refreshKeyPath(new[] { "r", "x" });
            // The expand detail joins the path with slashes. The command and refresh details carry
            // only the last key, x.
            Assert.Equal(new[] { "Tree Expand r/y/z", "Tree Command x:Open", "Refresh Notification x" }, seen.Log);
            tree.setMultipleSelection(true);
            Assert.True(tree._internalSetSelectedKeyPaths(null, new[] { new[] { "r", "x" }, new[] { "r" } }));
            // The same two paths in another order count as no change.
            Assert.False(tree._internalSetSelectedKeyPaths(null, new[] { new[] { "r" }, new[] { "r", "x" } }));
            Assert.True(tree.isKeyPathSelected(new[] { "r", "x" }));
            Assert.False(tree.isKeyPathSelected(new[] { "x" }));
            tree.setKeyPathModel(new PathTree());
            // A new model drops the previous expansion state.
            Assert.False(tree.isKeyPathExpanded(new[] { "r", "y/z" }));
        }

        [Fact]
        public void SingleSelectionTreeTakesKeyListsUnselectsItsPathAndTellsOfACollapse()
        {
            TestPortal portal = Portal("<Tree Name=\"Files\" ModelURL=\"Tests010.FolderTree\"/><Tree Name=\"Paths\" ModelURL=\"Tests010.PathTree\"/>");
            CATTree files = Open<CATTree>(portal), paths = (CATTree)portal.getWindow().getActiveCommand().getChild("Paths");
            files.setSelectedKeys(new[] { "b" });
            Assert.Equal("b", files.getSelectedKey());
            // A null key list clears the single selection.
            files.setSelectedKeys(null);
            Assert.Null(files.getSelectedKey());
            paths.setSelectedKeyPaths(new[] { new[] { "r", "x" } });
            Assert.True(paths.isKeyPathSelected(new[] { "r", "x" }));
            paths.unselectAll();
            Assert.Null(paths.getSelectedKeyPath());
            Seen seen = Seen.On(paths, paths.getExpandNotification());
            portal.request("/Root0/Panel/Paths ExpandSKeyPath r");
            portal.request("/Root0/Panel/Paths CollapseSKeyPath r");
            // The expand notification fires for both the expand and the collapse of r.
            Assert.Equal(new[] { "Tree Expand r", "Tree Expand r" }, seen.Log);
        }

        [Fact]
        public void RecordedTableClearsItsCellAndKeySelections()
        {
            TestPortal portal = Portal("<Table Name=\"Parts\" ModelURL=\"Tests010.PartsModel\"/>");
            CATTable table = Open<CATTable>(portal);
            string script = System.IO.Path.Combine(portal.Install, "rec.odt");
            // CATRecord writes each _internal call to the script.
            portal.getWindow()._internalSetRecordSupport(new CATRecord(script, portal.getSession()));
            CATNotificationList list = new CATNotificationList();
            table._internalSetSelection(list, new CATCellSelection("p1", 0));
            // Clearing an existing selection returns true. The clear is recorded as a null
            // argument.
            Assert.True(table._internalSetSelection(list, null));
            table._internalSetSelectedKeys(list, new[] { "p2" });
            Assert.True(table._internalSetSelectedKeys(list, null));
            string recorded = System.IO.File.ReadAllText(script);
            Assert.Contains("._internalSetSelection(GetEventsList(), null);", recorded);
            Assert.Contains("._internalSetSelectedKeys(GetEventsList(), null);", recorded);
        }

        [Fact]
        public void NodeTreeGivesNodesCounterKeysAndHandsNodesToListeners()
        {
            TestPortal portal = Portal("<Tree Name=\"Nodes\" ModelURL=\"Tests010.NodeTree\"/>");
            CATTree tree = Open<CATTree>(portal);
            Seen seen = Seen.On(tree, tree.getExpandNotification(), new CATNodeRefreshNotification(""));
            Assert.EndsWith("(CATTree)\n  Node top\n", portal.request(""));
            // Object nodes get counter keys. top is 0, and after expansion left is 1 and right is
            // 2.
            Assert.EndsWith("  Node top\n    Node left\n    Node right\n", portal.request("/Root0/Panel/Nodes Expand 0"));
#pragma warning disable 612, 618
            tree.setSelection("right");
            // Selecting the object "right" selects its counter key "2".
            Assert.Equal("2", tree.getSelectedKey());
            Assert.Equal("right", tree.getSelection());
            ((NodeTree)tree.getModel()).refreshNode("left");
#pragma warning restore 612, 618
            // The expand log names the node object, while the refresh carries the counter key of
            // "left", which is 1.
            Assert.Equal(new[] { "Tree Expand top", "Refresh Notification 1" }, seen.Log);
        }
    }
}
