/*
 * Tests for ask boxes, the message area with its history window, option pages, and the table and
 * toolbar preferences that CATJDialogPrefs reads and writes. Each test builds a TestPortal from
 * in-memory dialog definitions and drives it with text requests that name widget paths. It then
 * checks the rendered screen, a listener's log, or the settings file written under the portal's
 * install directory. ReplyListener, PrefsModel and DisplayOptions are handed to the framework by
 * the tests or by the dialog definitions. DisplayOptions logs into a static list, so the
 * option-page test clears that list before it starts.
 */
using System.Collections.Generic;
using System.IO;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using Xunit;

namespace Tests010
{
    /// <summary>
    /// Records each ask-box reply as "yes", "no" or "?" followed by the number, plus the name of
    /// the command active when the reply arrives. This lets tests prove the box was already
    /// unstacked when the listener ran.
    /// </summary>
    public class ReplyListener
    {
        public readonly List<string> Replies = new List<string>();
        /// <summary> Records the reply and the command that is active when it arrives. </summary>
        public void onReply(CATDialog iDialog, CATNotification iNotification, object iData)
        {
            // The cast holds only because the tests register this method on the box's reply
            // notification alone.
            int reply = ((CATReplyNotification)iNotification).getReply();
            // For example, a YES reply while Panel is active is logged as "yes over Panel".
            string name = reply == CATReplyNotification.YES ? "yes" : reply == CATReplyNotification.NO ? "no" : "?" + reply;
            Replies.Add(name + " over " + CATDocumentManager.getDocumentManager(iDialog).getActiveCommand().getName());
        }
    }

    /// <summary> A table model with three columns whose preferences live under the given repository. </summary>
    public class PrefsModel : CATKeyTableModel
    {
        /// <summary>
        /// This is the repository name returned to CATJDialogPrefs, which files this table's keys
        /// under it, as in "Table.Parts.W.1". With a null repository, setColWidth returns false.
        /// </summary>
        private readonly string _repo;
        public PrefsModel(string iRepo) { _repo = iRepo; }
        public override int getColumnCount() { return 3; }
        public override string getColumnTitle(int iColumn) { return "C" + iColumn; }
        /// <summary>
        /// There are no rows, because the preference tests only use column metadata.
        /// </summary>
        public override int getKeyCount() { return 0; }
        public override void getKeys(int iOffset, string[] oKeys) { }
        public override string getCell(string iKey, int iColumn) { return null; }
        /// <summary>
        /// Default widths are 10, 11 and 12, which is why column 1 reads back as 11 until a width
        /// is stored.
        /// </summary>
        public override int getColumnWidth(int iColumn) { return 10 + iColumn; }
        public override string getTablePrefsRepository(CATTable iTable) { return _repo; }
    }

    /// <summary> An option page and its repository: the toolbar policy typed in Policy is stored when OK flushes it. </summary>
    public class DisplayOptions : CATOptionRepository
    {
        /// <summary>
        /// This list is static, so it is shared by every instance and every test. J11 clears it
        /// first and then expects the order cancel, before, flush, after.
        /// </summary>
        public static readonly List<string> Calls = new List<string>();
        /// <summary>
        /// Both onInit and flush read this field, but it is never assigned here, so it must be set
        /// before onInit runs. The Display dialog declares a TextField named Policy.
        /// </summary>
        public CATTextField _Policy;
        /// <summary>
        /// Taken from the panel in onInit. flush writes the typed policy into this same setting and
        /// saves it.
        /// </summary>
        private CATSetting _setting;
        public void onInit(CATDialog iDialog, CATNotification iNotification, object iData)
        {
            // The cast is valid because Display.XMLDlg names onInit as the OptionPanel's
            // Initialize callback.
            CATOptionPanel panel = (CATOptionPanel)iDialog;
            _setting = panel.getSetting();
            // The stored toolbar policy is shown as text. With nothing stored, the field reads
            // "0".
            _Policy.setText("" + CATJDialogPrefs.getToolbarDisplayPolicy(_setting));
            // Registering under "Toolbar" ties this object to the panel, so OK calls flush and
            // Cancel calls cancel.
            panel.setOptionRepository("Toolbar", this);
            // The iData strings "before" and "after" are what onSubmit logs, so Calls shows where
            // each call falls relative to flush.
            panel.registerToBeforeSubmit("Display", this, "onSubmit", "before");
            // A second registration under the same ID is ignored.
            panel.registerToBeforeSubmit("Display", this, "onSubmit", "again");
            panel.registerToAfterSubmit("Display", this, "onSubmit", "after");
        }
        public void onSubmit(CATDialog iDialog, CATNotification iNotification, object iData) { Calls.Add((string)iData); }
        public override void flush(CATSession iSession, bool isAdmin)
        {
            Calls.Add("flush");
            // int.Parse requires whole-number text. Typing 2 stores Toolbar.Policy=2.
            CATJDialogPrefs.setToolbarDisplayPolicy(_setting, int.Parse(_Policy.getText()));
            // save writes Tools.Options.JDialog.properties under the install's settings folder,
            // which J11 reads back.
            CATJDialogPrefs.save(_setting);
        }
        /// <summary>
        /// Cancel only logs, so nothing typed on the page is stored.
        /// </summary>
        public override void cancel(CATSession iSession, bool isAdmin) { Calls.Add("cancel"); }
    }

    public class PreferencesAndBoxesTests
    {
        /// <summary>
        /// Provides three resources. The Panel frame holds the table Parts and the message area
        /// Area. The Display option page names DisplayOptions as its controller. The widget entry
        /// maps the MessageArea tag to CATMessageArea.
        /// </summary>
        private static TestPortal Portal()
        {
            return new TestPortal(new Dictionary<string, string> {
                { "dialog/Panel.XMLDlg", "<Frame Name=\"Panel\"><Table Name=\"Parts\"/><MessageArea Name=\"Area\"/></Frame>" },
                { "dialog/Display.XMLDlg", "<OptionPanel Name=\"Display\" Controller=\"Tests010.DisplayOptions\" Initialize=\"onInit\"><TextField Name=\"Policy\"/></OptionPanel>" },
                { "widget/MessageArea.XMLWidget", "<Widget Class=\"com.quavanex.catjdialog.CATMessageArea\"/>" } });
        }

        /// <summary>
        /// The box is stacked before the callback is added, and the repository is set last. A
        /// stored reply is delivered during setDefaultReplyRepository, with no further request, so
        /// the listener must already be attached at that point.
        /// </summary>
        private static CATAskBox Ask(CATDocumentManager iWindow, ReplyListener iListener, string iRepository)
        {
            CATAskBox box = (CATAskBox)iWindow.stack(java.lang.Class.FromType(typeof(CATAskBox)), null);
            box.addCallback(box.getReplyNotification(), iListener, "onReply", null);
            box.setDefaultReplyRepository(iRepository);
            return box;
        }

        [Fact]
        public void J09_AskBoxYesReachesListenerAfterTheBoxIsUnstacked()
        {
            TestPortal portal = Portal();
            CATDocumentManager window = portal.getWindow();
            window.activate("Panel", null);
            ReplyListener listener = new ReplyListener();
            CATAskBox box = (CATAskBox)window.stack(java.lang.Class.FromType(typeof(CATAskBox)), null);
            box.setDetails("Delete the file?");
            box.addCallback(box.getReplyNotification(), listener, "onReply", null);
            // An empty request returns the whole screen. The OK button is titled Yes.
            string screen = portal.request("");
            Assert.Contains("/Root0/CATAskBox/CATAskBox/DlgBox/ButtonArea/OK (CATButton) Title=\"Yes\"", screen);
            Assert.Contains("Title=\"Delete the file?\"", screen);
            // ClickOK answers yes. The logged "over Panel" shows that the box had left the stack
            // before the listener was called.
            portal.request("/Root0/CATAskBox/CATAskBox/DlgBox ClickOK");
            Assert.Equal(new[] { "yes over Panel" }, listener.Replies);
            Assert.Equal("Panel", window.getActiveCommand().getName());
        }

        [Fact]
        public void StoredReplyAnswersTheNextBoxOfItsRepositoryWithoutShowingIt()
        {
            TestPortal portal = Portal();
            CATDocumentManager window = portal.getWindow();
            window.activate("Panel", null);
            ReplyListener listener = new ReplyListener();
            // Once a repository is set, the box shows its StoreReply check box.
            Assert.True(Ask(window, listener, "Delete")._StoreReply.getVisibility());
            portal.request("/Root0/CATAskBox/CATAskBox/DlgBox/StoreReply SetState true");
            // Cancel with StoreReply checked answers no and stores it as 1 under the Delete
            // repository key.
            portal.request("/Root0/CATAskBox/CATAskBox/DlgBox ClickCANCEL");
            Assert.Contains("AskBox.Delete.Relpy=1", File.ReadAllText(Path.Combine(portal.Install, "settings", "Tools.Options.JDialog.properties")));

            // The second Delete box is answered "no" from the stored reply without any click.
            Ask(window, listener, "Delete");
            Assert.Equal(new[] { "no over Panel", "no over Panel" }, listener.Replies);
            Assert.Equal("Panel", window.getActiveCommand().getName());

            Ask(window, listener, "Other");
            // OK without StoreReply stores nothing for "Other".
            portal.request("/Root0/CATAskBox/CATAskBox/DlgBox ClickOK");
            // So the next Other box stays stacked and becomes the active command.
            Assert.IsType<CATAskBox>(Ask(window, listener, "Other"));
            Assert.IsType<CATAskBox>(window.getActiveCommand());
            Assert.Equal(new[] { "no over Panel", "no over Panel", "yes over Panel" }, listener.Replies);
        }

        [Fact]
        public void J10_MessageReachesTheAreaAndItsHistoryWindow()
        {
            TestPortal portal = Portal();
            CATMessageArea area = (CATMessageArea)portal.getWindow().activate("Panel", null).getChild("Area");
            // The warning is kept as the area's last message and also appears in the history
            // window MsgWin.
            CATMessageServices.displayMessage(area, CATMessageServices.WARNING_MSGTYPE, "Disk almost full");
            Assert.Equal("Disk almost full", area.getLastMessage().getMessage(portal.getSession()));
            string screen = portal.request("/Root0/Panel/Area ShowHistory");
            // The first message gets rank 0. Here the Type column renders empty.
            Assert.Contains("/MsgWin/MessagesHistory/DlgBox/History (CATTable)\n  | Rank | Type | Message |\n  | 0 |  | Disk almost full |\n", screen);
            // Closing the history removes MsgWin from the screen, and ShowHistory opens it again.
            Assert.DoesNotContain("/MsgWin", portal.request("/MsgWin/MessagesHistory/DlgBox ClickCLOSE"));
            Assert.Contains("/MsgWin/MessagesHistory/DlgBox/History (CATTable)", portal.request("/Root0/Panel/Area ShowHistory"));
        }

        [Fact]
        public void ErrorDetailsOpenFromAreaAndHistoryAndRanksOlderThanTheRingHaveNone()
        {
            TestPortal portal = Portal();
            CATMessageArea area = (CATMessageArea)portal.getWindow().activate("Panel", null).getChild("Area");
            // An error with an inner cause can be opened in an error box, while a plain message
            // cannot.
            CATMessageServices.displayError(area, CATMessageServices.ERROR_MSGTYPE, new CATError(new CATError("Cause", "Inner"), "Top", "Outer"));
            CATMessageServices.displayMessage(area, CATMessageServices.INFO_MSGTYPE, "Plain");
            // Rank 1 is the plain message, so asking for its details returns false.
            Assert.False(area._internalShowDetails(new CATNotificationList(), 1));
            portal.request("/Root0/Panel/Area ShowDetails 0");
            CATDocumentManager msgWin = portal.getSessionManager().getCommandWindow("MsgWin");
            Assert.IsType<CATErrorBox>(msgWin.getActiveCommand());
            msgWin.unstack();
            // Clicking the link in row 0, column 2 of the history opens the same error box as
            // ShowDetails 0.
            portal.request("/MsgWin/MessagesHistory/DlgBox/History ClickLink 0,2");
            Assert.IsType<CATErrorBox>(msgWin.getActiveCommand());

            // This loop brings the total to 16 messages, ranked 0 to 15. Rank 0 is dropped while
            // rank 1 stays, so the ring holds 15 messages.
            for (int i = 2; i <= 15; i++) CATMessageServices.displayMessage(area, CATMessageServices.INFO_MSGTYPE, "Text " + i);
            Assert.Null(area.getMessage(0));
            Assert.Equal("Text 15", area.getMessage(15).getMessage(portal.getSession()));
            string screen = portal.request("/Root0/Panel/Area ShowHistory");
            Assert.Contains("  | 1 |  | Plain |\n", screen);
            Assert.DoesNotContain("  | 0 |", screen);
        }

        [Fact]
        public void HistoryDetachedByAnErrorAndAreaOfAClosedCommandTakeNoMoreRequests()
        {
            TestPortal portal = Portal();
            CATMessageArea area = (CATMessageArea)portal.getWindow().activate("Panel", null).getChild("Area");
            CATMessageServices.displayMessage(area, CATMessageServices.INFO_MSGTYPE, "Plain");
            portal.request("/Root0/Panel/Area ShowHistory");
            CATTable table = (CATTable)portal.getSessionManager().getDialog("/MsgWin/MessagesHistory/DlgBox/History");
            ((CATMessagesHistory)typeof(CATMessagesHistory.MessageTableModel).GetField("f", System.Reflection.BindingFlags.NonPublic
                | System.Reflection.BindingFlags.Instance).GetValue(table.getKeyModel())).error("Lost");
            portal.request("/Root0/Panel/Area ShowHistory");

            // Unstacking closes Panel. A message sent to the window afterwards does not reach the
            // closed command's area, so its last message stays "Plain".
            portal.getWindow().unstack();
            CATMessageServices.displayMessage(portal.getWindow(), CATMessageServices.INFO_MSGTYPE, "Later");
            Assert.Equal("Plain", area.getLastMessage().getMessage(portal.getSession()));
        }

        [Fact]
        public void J11_OptionPageOpensInCATJadOptionsWhereOKStoresItsRepositoriesAndCancelDropsThem()
        {
            TestPortal portal = Portal();
            DisplayOptions.Calls.Clear();
            string policy = "/Root0/CATJadOptions/DlgBox/OptionsFrame/Display/Policy";
            // CATJadOptions opens with the Display page inside its OptionsFrame. Policy starts at
            // "0".
            Assert.Contains(policy + " (CATTextField) Text=\"0\"", portal.request("activate CATJadOptions Display"));
            portal.request(policy + " SetText 2");
            portal.request("/Root0/CATJadOptions/DlgBox ClickCANCEL");
            // Cancel closes the options command, and the stored policy stays at its default.
            Assert.Null(portal.getWindow().getActiveCommand());
            CATSetting setting = new CATSetting(portal.getSession().getEnv(), false);
            Assert.Equal(CATJDialogPrefs.TOOLBAR_ICON_ONLY, CATJDialogPrefs.getToolbarDisplayPolicy(setting));

            // The page opened as a command of its own is replaced by CATJadOptions showing it.
            portal.request("activate Display");
            portal.request(policy + " SetText 2");
            portal.request("/Root0/CATJadOptions/DlgBox ClickOK");
            // The first round logged "cancel". OK then runs the before-submit callback, flush, and
            // the after-submit callback, in that order.
            Assert.Equal(new[] { "cancel", "before", "flush", "after" }, DisplayOptions.Calls);
            Assert.Contains("Toolbar.Policy=2", File.ReadAllText(Path.Combine(portal.Install, "settings", "Tools.Options.JDialog.properties")));
            // The setting created before OK already reads policy 2, which maps to "Icon and text
            // on the right". The unset cell truncate policy gives "Wrap".
            Assert.Equal("Icon and text on the right", CATJDialogPrefs.getToolbarPolicyNls(CATJDialogPrefs.getToolbarDisplayPolicy(setting), portal.getSession()));
            Assert.Equal("Wrap", CATJDialogPrefs.getCellTruncatePolicyNls(CATJDialogPrefs.getCellTruncatePolicy(setting), portal.getSession()));
        }

        [Fact]
        public void ColumnOrderKeepsEveryColumnOnceAndTablePrefsResetByRepository()
        {
            TestPortal portal = Portal();
            CATTable table = (CATTable)portal.getWindow().activate("Panel", null).getChild("Parts");
            CATSetting setting = new CATSetting(portal.getSession().getEnv(), false);
            PrefsModel model = new PrefsModel("Parts");
            // With nothing stored, the order is the model's columns 0, 1, 2.
            Assert.Equal(new[] { 0, 1, 2 }, CATJDialogPrefs.getAllColsOrder(setting, table, model));
            setting.setString("Tools.Options.JDialog", "Table.Parts.CellsOrder", "2", 0);
            // Listed columns come first, and the missing ones follow in model order. For example,
            // "2" gives 2, 0, 1.
            Assert.Equal(new[] { 2, 0, 1 }, CATJDialogPrefs.getAllColsOrder(setting, table, model));
            setting.setString("Tools.Options.JDialog", "Table.Parts.CellsOrder", "1,1,0,1,7", 0);
            // Repeats and out-of-range entries are dropped. "1,1,0,1,7" keeps 1 and 0, then
            // appends 2.
            Assert.Equal(new[] { 1, 0, 2 }, CATJDialogPrefs.getAllColsOrder(setting, table, model));
            Assert.True(CATJDialogPrefs.shiftCol(setting, table, model, 2, true));
            Assert.True(CATJDialogPrefs.setDisplayedCol(setting, table, model, 1, false));
            // Shifting column 2 and hiding column 1 leaves 2 before 0 among the displayed columns.
            Assert.Equal(new[] { 2, 0 }, CATJDialogPrefs.getDisplayedColsOrder(setting, table, model));

            Assert.Equal(11, CATJDialogPrefs.getColWidth(setting, table, model, 1));
            CATJDialogPrefs.setColWidth(setting, table, model, 1, 40);
            Assert.Equal(40, CATJDialogPrefs.getColWidth(setting, table, model, 1));
            CATJDialogPrefs.setMinimumHeight(setting, table, model, 1);
            // A requested minimum height of 1 reads back as 3.
            Assert.Equal(3, CATJDialogPrefs.getMinimumHeight(setting, table, model));
            PrefsModel other = new PrefsModel("PartsX");
            // Stored under the PartsX repository, so resetting Parts leaves it alone.
            CATJDialogPrefs.setColWidth(setting, table, other, 0, 50);
            Assert.True(CATJDialogPrefs.save(setting));
            Assert.Contains("Table.Parts.W.1=40", File.ReadAllText(Path.Combine(portal.Install, "settings", "Tools.Options.JDialog.properties")));

            // The reset clears only the Parts repository. Order returns to 0, 1, 2, the minimum
            // height returns to the table's height, and PartsX keeps width 50.
            Assert.True(CATJDialogPrefs.resetTablePrefs(setting, table, model));
            Assert.Equal(new[] { 0, 1, 2 }, CATJDialogPrefs.getDisplayedColsOrder(setting, table, model));
            Assert.Equal(table.getHeight(), CATJDialogPrefs.getMinimumHeight(setting, table, model));
            Assert.Equal(50, CATJDialogPrefs.getColWidth(setting, table, other, 0));
            Assert.False(CATJDialogPrefs.setColWidth(setting, table, new PrefsModel(null), 0, 5));
        }

        [Fact]
        public void PoliciesFallBackToDefaultsWhenUnsetOrUnreadable()
        {
            TestPortal portal = Portal();
            CATSetting setting = new CATSetting(portal.getSession().getEnv(), false);
            Assert.Equal(CATJDialogPrefs.TOOLBAR_ICON_ONLY, CATJDialogPrefs.getToolbarDisplayPolicy(setting));
            // A null setting still yields the table toolbar default.
            Assert.Equal(CATJDialogPrefs.TOOLBAR_ICON_TEXTBOTTOM, CATJDialogPrefs.getTableToolbarDisplayPolicy(null));
            Assert.Equal(CATJDialogPrefs.WRAP_POLICY, CATJDialogPrefs.getCellTruncatePolicy(setting));
            setting.setString("Tools.Options.JDialog", "Toolbar.Policy", "wide", 0);
            // Unreadable text such as "wide" falls back to the default policy.
            Assert.Equal(CATJDialogPrefs.TOOLBAR_ICON_ONLY, CATJDialogPrefs.getToolbarDisplayPolicy(setting));
            setting.setString("Tools.Options.JDialog", "AskBox.Delete.Relpy", "yes", 0);
            // A non-numeric stored reply reads as REPLY_UNK.
            Assert.Equal(CATJDialogPrefs.REPLY_UNK, CATJDialogPrefs.getDefaultReply(setting, "Delete"));
        }
    }
}
