/*
 * Covers recording a session into a script and replaying it. Record gives each portal its own
 * temporary script path through ADL_ODT_OUT and installs CATRecordDriverManager. Requests sent to
 * the portal are written to that script. Replay runs the script against the same session's
 * environment through RequestLoop.replay and returns a code: 0 after a clean run, 7 when a
 * recorded check fails, and 2 when a recorded widget path is missing. The table and tree models
 * name record drivers, so replay finds rows and nodes by what the drivers record rather than by
 * raw key.
 */
using System.Collections.Generic;
using System.IO;
using com.quavanex.catjdialog;
using com.quavanex.catjdialog.odt;
using PortalHost;
using Xunit;

namespace Tests010
{
    /// <summary> Controller of the recorded views: OK stacks the same command again (a second instance, "Rec2");
    /// the table's and the tree's selections are kept in Selected. </summary>
    public class OdtRecordController
    {
        /// <summary>
        /// This list is static, so the drivers test clears it before replaying.
        /// </summary>
        public static readonly List<string> Selected = new List<string>();
        /// <summary>
        /// Stacks the same command again with "again" as its argument. The second instance appears
        /// as widget Rec2.
        /// </summary>
        public void onOk(CATDialog iDialog, CATNotification iNotification, object iData) { CATDocumentManager.getDocumentManager(iDialog).stack("Rec", "again"); }
        public void onSelect(CATDialog iDialog, CATNotification iNotification, object iData)
        {
            // A table logs its selected keys joined by commas. Any other sender is treated as the
            // tree and logs its single selected key.
            Selected.Add(iDialog is CATTable table ? string.Join(",", table.getSelectedKeys()) : ((CATTree)iDialog).getSelectedKey());
        }
    }

    /// <summary> A tree recorded through the "Path" driver: r "R" / {ka "a/b" / {kd "d", kf "d"}, kc "[c"}. </summary>
    public class OdtPathTreeModel : CATKeyTreeModel, CATKeyTreeModelFatherEx, CATIRecordDriverSupport
    {
        /// <summary>
        /// The root r has the children ka and kc, and ka has the children kd and kf.
        /// </summary>
        private static readonly Dictionary<string, string[]> Children = new Dictionary<string, string[]> { { "r", new[] { "ka", "kc" } }, { "ka", new[] { "kd", "kf" } } };
        /// <summary>
        /// kd and kf share the label "d", so a label alone does not single out kf. ka's label
        /// contains a slash.
        /// </summary>
        private static readonly Dictionary<string, string> Labels = new Dictionary<string, string> { { "r", "R" }, { "ka", "a/b" }, { "kc", "[c" }, { "kd", "d" }, { "kf", "d" } };
        public string getRecordDriverName() => "Path";
        public string getRootKey(CATDialog iDialog) => "r";
        /// <summary>
        /// This mirrors Children. It returns null for the root, ka for kd and kf, and r for
        /// everything else.
        /// </summary>
        public string getFatherKey(string iKey) => iKey == "r" ? null : iKey == "kd" || iKey == "kf" ? "ka" : "r";
        public CATTreeNodeInfo getNodeInfo(CATDialog iDialog, string iKey, bool iGetChildren)
        {
            // A node is expandable exactly when it has a Children entry. Its children are set
            // whether or not iGetChildren asks for them.
            CATTreeNodeInfo info = new CATTreeNodeInfo(Children.ContainsKey(iKey), Labels[iKey]);
            if (Children.ContainsKey(iKey)) info.setChildrenKeys(Children[iKey]);
            return info;
        }
    }

    /// <summary> Four rows recorded through the "RowNb" driver, keyed Prefix + row number. </summary>
    public class OdtRowsModel : CATKeyTableModel, CATIRecordDriverSupport
    {
        /// <summary>
        /// This value is static and is read at key time. The drivers test records with "k" and
        /// replays with "n", which shows that the RowNb driver replays by row number.
        /// </summary>
        public static string Prefix = "k";
        public string getRecordDriverName() => "RowNb";
        public override int getColumnCount() => 1;
        public override string getColumnTitle(int iColumn) => "Name";
        public override int getKeyCount() => 4;
        /// <summary>
        /// Keys are the prefix plus the absolute row index. For example, offset 2 with two slots
        /// gives k2 and k3.
        /// </summary>
        public override void getKeys(int iOffset, string[] oKeys) { for (int i = 0; i < oKeys.Length; i++) oKeys[i] = Prefix + (iOffset + i); }
        public override string getCell(string iKey, int iColumn) => iKey;
    }

    public class RecordReplayTests
    {
        private const string View = "<Frame Name=\"Rec\" Controller=\"Tests010.OdtRecordController\"><TextField Name=\"Text\"/>" +
            "<CheckBox Name=\"Check\"/><Button Name=\"Ok\" ButtonActivated=\"onOk\"/></Frame>";
        private const string DriversView = "<Frame Name=\"Drv\" Controller=\"Tests010.OdtRecordController\">" +
            "<Table Name=\"Rows\" ModelURL=\"Tests010.OdtRowsModel\" RowSelect=\"onSelect\"/>" +
            "<Tree Name=\"Nodes\" ModelURL=\"Tests010.OdtPathTreeModel\" Selection=\"onSelect\"/><DateEditor Name=\"Day\"/></Frame>";

        private static TestPortal Record(out string oScript, params string[] iSettings)
        {
            // A fresh directory per call keeps scripts and their side tables, such as
            // rec_DlgPaths.tbl, apart.
            oScript = Path.Combine(Path.GetTempPath(), "odt-" + System.Guid.NewGuid().ToString("N"), "rec.odt");
            var settings = new List<string>(iSettings) { "ADL_ODT_OUT=" + oScript, "CATServer.RecordDriverManager=com.quavanex.catjdialog.odt.CATRecordDriverManager" };
            return new TestPortal(new Dictionary<string, string> { { "dialog/Rec.XMLDlg", View }, { "dialog/Drv.XMLDlg", DriversView } }, settings.ToArray());
        }

        private static int Replay(TestPortal iPortal, string iScript, StringWriter iOut = null)
        {
            // Without a writer, the trace goes to a discarded StringWriter.
            return RequestLoop.replay(iPortal.getSession().getEnv(), iScript, iOut ?? new StringWriter());
        }

        [Fact]
        public void J20_SessionRecordedThroughTheStartReplaysInAFreshSession()
        {
            // The two externalize settings move widget paths into rec_DlgPaths.tbl, which the
            // script loads as dlgPaths.
            TestPortal portal = Record(out string script, "externalizeWidgetPaths=true", "externalizeData=true");
            portal.request("activate Rec");
            portal.request("/Root0/Rec/Text SetText hello");
            portal.request("/Root0/Rec/Check SetState true");
            portal.request("/Root0/Rec/Ok Activate");
            portal.request("/Root0/Rec2/Text SetText again");
            string text = File.ReadAllText(script);
            Assert.StartsWith("ActivateCommand(\"Root0\", \"Rec\", \"\");\nvar dlgPaths = LoadTable(\"rec_DlgPaths.tbl\");", text);
            // The second instance is checked by its command name, not by its widget name "Rec2".
            Assert.Contains("CheckCommand(dlgPaths.get(\"Root0\"), \"Rec\", \"again\");", text);
            // Rec2's Text field is recorded as the table entry Text1.
            Assert.Contains("Text1=/Root0/Rec2/Text", File.ReadAllText(Path.Combine(Path.GetDirectoryName(script), "rec_DlgPaths.tbl")));
            StringWriter trace = new StringWriter();
            Assert.Equal(0, Replay(portal, script, trace));
            Assert.DoesNotContain("failed", trace.ToString());
        }

        [Fact]
        public void J20_FailedCheckGivesCode7AndAMissingWidgetStopsTheReplay()
        {
            TestPortal portal = Record(out string script);
            portal.request("activate Rec");
            portal.request("/Root0/Rec/Text SetText hello");
            string text = File.ReadAllText(script);
            // Changing the recorded expected text from hello to bye makes the check fail during
            // replay.
            File.WriteAllText(script, text.Replace("getText(), \"hello\");", "getText(), \"bye\");"));
            StringWriter trace = new StringWriter();
            Assert.Equal(7, Replay(portal, script, trace));
            Assert.Contains("Check failed: [hello] != [bye]", trace.ToString());
            // Pointing the SetText call at the widget None, which does not exist, stops the replay
            // with code 2.
            File.WriteAllText(script, text.Replace("\"/Root0/Rec/Text\"))._internalSetText", "\"/Root0/Rec/None\"))._internalSetText"));
            Assert.Equal(2, Replay(portal, script));
        }

        [Fact]
        public void J20_DriversReplayOnTheSameRowsAndTheSecondOfTwoSameLabelNodesAndAChangedDateFailsItsCheck()
        {
            TestPortal portal = Record(out string script);
            OdtRowsModel.Prefix = "k";
            portal.request("activate Drv");
            portal.request("/Root0/Drv/Rows SetSelectedKeys k3,k1");
            portal.request("/Root0/Drv/Nodes SetSelectedKey kf");
            // The date is recorded as a checked value, so editing it in the script makes replay
            // return 7.
            portal.request("/Root0/Drv/Day SetInputValue 3/14/2024");
            // The tree selection kf is recorded as a path built from the node labels, not from its
            // key.
            Assert.Contains("\"R/a%1b/[1[d\"", File.ReadAllText(script));
            OdtRecordController.Selected.Clear();
            OdtRowsModel.Prefix = "n";
            Assert.Equal(0, Replay(portal, script));
            // Replay selects rows by number, giving n3 and n1 under the new prefix, and still
            // reaches kf rather than kd.
            Assert.Equal(new[] { "n3,n1", "kf" }, OdtRecordController.Selected);
            File.WriteAllText(script, File.ReadAllText(script).Replace("\"3/14/2024\"", "\"3/15/2024\""));
            Assert.Equal(7, Replay(portal, script));
        }
    }
}
