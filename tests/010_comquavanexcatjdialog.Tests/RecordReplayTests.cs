using System.Collections.Generic;
using System.IO;
using com.quavanex.catjdialog;
using com.quavanex.catjdialog.odt;
using PortalHost;
using Xunit;

namespace Tests010
{
    /// <summary> Controller of the recorded view: OK stacks the same command again (a second instance, "Rec2"). </summary>
    public class OdtRecordController
    {
        public void onOk(CATDialog iDialog, CATNotification iNotification, object iData) { CATDocumentManager.getDocumentManager(iDialog).stack("Rec", "again"); }
    }

    /// <summary> A tree whose node labels are the keys' last letters: r / {ka "a/b" / {kd "d"}, kc "[c"}. </summary>
    public class OdtPathTreeModel : CATKeyTreeModel, CATKeyTreeModelFatherEx
    {
        private static readonly Dictionary<string, string[]> Children = new Dictionary<string, string[]> { { "r", new[] { "ka", "kc" } }, { "ka", new[] { "kd" } } };
        private static readonly Dictionary<string, string> Labels = new Dictionary<string, string> { { "r", "R" }, { "ka", "a/b" }, { "kc", "[c" }, { "kd", "d" } };
        public string getRootKey(CATDialog iDialog) => "r";
        public string getFatherKey(string iKey) => iKey == "r" ? null : iKey == "kd" ? "ka" : "r";
        public CATTreeNodeInfo getNodeInfo(CATDialog iDialog, string iKey, bool iGetChildren)
        {
            CATTreeNodeInfo info = new CATTreeNodeInfo(Children.ContainsKey(iKey), Labels[iKey]);
            if (Children.ContainsKey(iKey)) info.setChildrenKeys(Children[iKey]);
            return info;
        }
    }

    public class OdtRowsModel : CATKeyTableModel
    {
        public override int getColumnCount() => 1;
        public override string getColumnTitle(int iColumn) => "Name";
        public override int getKeyCount() => 4;
        public override void getKeys(int iOffset, string[] oKeys) { for (int i = 0; i < oKeys.Length; i++) oKeys[i] = "k" + (iOffset + i); }
        public override string getCell(string iKey, int iColumn) => iKey;
    }

    public class RecordReplayTests
    {
        private const string View = "<Frame Name=\"Rec\" Controller=\"Tests010.OdtRecordController\"><TextField Name=\"Text\"/>" +
            "<CheckBox Name=\"Check\"/><Button Name=\"Ok\" ButtonActivated=\"onOk\"/></Frame>";

        private static TestPortal Record(out string oScript, params string[] iSettings)
        {
            oScript = Path.Combine(Path.GetTempPath(), "odt-" + System.Guid.NewGuid().ToString("N"), "rec.odt");
            var settings = new List<string>(iSettings) { "ADL_ODT_OUT=" + oScript, "CATServer.RecordDriverManager=com.quavanex.catjdialog.odt.CATRecordDriverManager" };
            return new TestPortal(new Dictionary<string, string> { { "dialog/Rec.XMLDlg", View },
                { "odtdriver/RowNb.XMLRecordDriver", "<RecordDriver Class=\"com.quavanex.catjdialog.odt.CATTableRowNbDriver\"/>" } }, settings.ToArray());
        }

        private static int Replay(TestPortal iPortal, string iScript, StringWriter iOut = null)
        {
            return RequestLoop.replay(iPortal.getSession().getEnv(), iScript, iOut ?? new StringWriter());
        }

        [Fact]
        public void J20_SessionRecordedThroughTheStartReplaysInAFreshSession()
        {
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
            File.WriteAllText(script, text.Replace("getText(), \"hello\");", "getText(), \"bye\");"));
            StringWriter trace = new StringWriter();
            Assert.Equal(7, Replay(portal, script, trace));
            Assert.Contains("Check failed: [hello] != [bye]", trace.ToString());
            File.WriteAllText(script, text.Replace("\"/Root0/Rec/Text\"))._internalSetText", "\"/Root0/Rec/None\"))._internalSetText"));
            Assert.Equal(2, Replay(portal, script));
        }

        [Fact]
        public void J20_DriversTurnKeysIntoCriteriaAndBack()
        {
            TestPortal portal = Record(out string script);
            portal.request("activate Rec");
            CATRecordDriverManager drivers = (CATRecordDriverManager)com.quavanex.catjsystem.CATServerManager.getServer(portal.getSession().getEnv(), "RecordDriverManager");
            CATTree tree = new CATTree(portal.getWindow().getActiveCommand(), "Tree");
            tree.setKeyModel(new OdtPathTreeModel());
            object[] paths = drivers.getCriteriasFromKeyPaths(tree, null, "Path", new[] { new[] { "r", "ka", "kd" }, new[] { "r", "kc" } });
            Assert.Equal(new object[] { "R/a%1b/d", "R/%2c" }, paths);
            Assert.Equal(new[] { new[] { "r", "ka", "kd" }, new[] { "r", "kc" } }, drivers.getKeyPathsFromCriterias(tree, null, "Path", paths));
            Assert.Equal(new[] { "kd" }, drivers.getKeysFromCriterias(tree, null, "Path", drivers.getCriteriasFromKeys(tree, null, "Path", new[] { "kd" })));
            CATTable table = new CATTable(portal.getWindow().getActiveCommand(), "Table");
            table.setKeyModel(new OdtRowsModel());
            object[] rows = drivers.getCriteriasFromKeys(table, null, "RowNb", new[] { "k3", "k1" });
            Assert.Equal(new object[] { new java.lang.Integer(3), new java.lang.Integer(1) }, rows);
            Assert.Equal(new[] { "k3", "k1" }, drivers.getKeysFromCriterias(table, null, "RowNb", rows));
        }
    }
}
