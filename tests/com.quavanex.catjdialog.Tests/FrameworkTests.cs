/*
 * Checks the session manager, command windows, the command stack, how views are built with a bound
 * controller, the phases of a request, and message and error boxes. The Panel view names
 * PanelController, so activating Panel makes the framework construct it, put widgets into its
 * fields and bind its callbacks by method name. The static Last field lets a test reach the
 * controller the framework created. Each test starts from its own portal and then checks the
 * window's active command, the dialog tree or the screen text that request returns.
 */
using System.Collections.Generic;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using Xunit;

namespace Tests010
{
    /// <summary> Controller named by the test view: fields and callbacks are bound by name. </summary>
    public class PanelController
    {
        /// <summary>
        /// The tests assert only on Press as a bound field; this field is left unchecked.
        /// </summary>
        public CATLabel _Greeting;
        public CATButton Press;
        /// <summary>
        /// Holds one entry per callback in call order; J04 compares the full sequence, so any extra
        /// or reordered call makes it fail.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// Static, so it points at the most recently constructed controller; tests read it right
        /// after activating Panel.
        /// </summary>
        public static PanelController Last;

        public PanelController() { Last = this; }

        public void onCreate(CATDialog iDialog, CATNotification iNotification, object iData) { Calls.Add("create " + iDialog.getName()); }
        public void onPress(CATDialog iDialog, CATNotification iNotification, object iData) { Calls.Add("press " + iDialog.getPath()); }
        public void onPhase(CATDialog iDialog, CATNotification iNotification, object iData) { Calls.Add("phase " + iData); }
    }

    public class FrameworkTests
    {
        /// <summary>
        /// Controller names the class by its full name, Create names the method run after the tree
        /// is built, and ButtonActivated binds onPress. The two GC entries put Greeting at row 0
        /// and Press at row 1, and J03 reads back that row.
        /// </summary>
        private const string Panel =
            "<Frame Name=\"Panel\" Controller=\"Tests010.PanelController\" Create=\"onCreate\">" +
            "<Label Name=\"Greeting\" Title=\"Hello\"/><Button Name=\"Press\" ButtonActivated=\"onPress\"/>" +
            "<GC Name=\"Greeting\" X=\"0\" Y=\"0\"/><GC Name=\"Press\" X=\"0\" Y=\"1\"/></Frame>";

        private static TestPortal Portal()
        {
            // Other is a plain frame with no controller, used as a second command to stack over
            // Panel.
            return new TestPortal(new Dictionary<string, string> {
                { "dialog/Panel.XMLDlg", Panel },
                { "dialog/Other.XMLDlg", "<Frame Name=\"Other\"><Label Name=\"Text\"/></Frame>" } });
        }

        [Fact]
        public void J01_SessionOpensNamedWindowsAndFindsDialogsByPath()
        {
            TestPortal portal = Portal();
            CATSessionManager manager = portal.getSessionManager();
            Assert.Same(manager, CATSessionManager.getSessionManager(portal.getSession()));
            // The portal's own window is Root0, so the next command window the manager opens is
            // Root1.
            Assert.Equal("Root0", portal.getWindow().getName());
            Assert.Equal("Root1", manager.newCommandWindow(null, false).getName());
            // URL windows have their own counter, giving WURL1 and then WURL2 for two identical
            // calls.
            Assert.Equal("WURL1", manager.newURLWindow(null, "http://localhost/", null));
            Assert.Equal("WURL2", manager.newURLWindow(null, "http://localhost/", null));
            portal.request("activate Panel");
            // getDialog resolves window, command and widget names along the path and returns null
            // for a name that is not there.
            Assert.IsType<CATButton>(manager.getDialog("/Root0/Panel/Press"));
            Assert.Null(manager.getDialog("/Root0/Panel/Missing"));
            manager.setClipboard("copied");
            Assert.Equal("copied", manager.getClipboard());
            // The command name passed to requestClose is later reported as the command to restart.
            manager.requestClose("Panel", "doc");
            Assert.True(manager.isCloseRequested());
            Assert.Equal("Panel", manager.getRestartCommand());
        }

        [Fact]
        public void J02_CommandsActivateStackUnstackAndUnknownGivesNotFoundBox()
        {
            TestPortal portal = Portal();
            CATDocumentManager window = portal.getWindow();
            // The second argument associates the document with the command, which
            // getCommandDocument reads back.
            Assert.Equal("Panel", window.activate("Panel", "doc1").getName());
            Assert.Equal("doc1", window.getCommandDocument(window.getActiveCommand()));
            Assert.Null(CATDocumentManager.getDocument(window));
            Assert.Equal("Other", window.stack("Other", null).getName());
            // Stacking Other keeps Panel as a child of the window but no longer displays it.
            Assert.False(window.isChildDisplayed(window.getChild("Panel")));
            window.unstack();
            Assert.Equal("Panel", window.getActiveCommand().getName());
            CATDialog box = window.stack(java.lang.Class.FromType(typeof(CATMessageBox)), null);
            Assert.IsType<CATMessageBox>(box);
            window.unstack();
            // An unknown command returns null and stacks a "Not Found" message box whose details
            // name the command in brackets.
            Assert.Null(window.activate("NoSuchCommand", null));
            CATMessageBox notFound = Assert.IsType<CATMessageBox>(window.getActiveCommand());
            Assert.Equal("Not Found", notFound.getTitle());
            Assert.Contains("[NoSuchCommand]", notFound.getDetails());
        }

        [Fact]
        public void J03_ViewBuildsTreeWithControllerFieldsPropertiesAndCreateCallback()
        {
            TestPortal portal = Portal();
            CATDialog panel = portal.getWindow().activate("Panel", null);
            CATLabel greeting = (CATLabel)panel.getChild("Greeting");
            Assert.Equal("Hello", greeting.getTitle());
            PanelController controller = PanelController.Last;
            Assert.Same(panel.getChild("Press"), controller.Press);
            // The Create callback ran exactly once, with the dialog named Panel.
            Assert.Equal(new[] { "create Panel" }, controller.Calls);
            Assert.Equal(1, ((CATFrame)panel).getConstraints("Press")._y);
        }

        [Fact]
        public void J04_RequestFlushesQueuedNotificationsBetweenPhases()
        {
            TestPortal portal = Portal();
            CATDialog panel = portal.getWindow().activate("Panel", null);
            PanelController controller = PanelController.Last;
            // The before and end registrations carry "before" and "end" as data, and onPhase
            // records that data.
            CATPrivate.registerToBeforeEventProcessing(portal.getSession(), true, controller, "onPhase", "before");
            CATPrivate.registerToEndOfEventProcessing(portal.getSession(), controller, "onPhase", "end");
            string screen = portal.request("/Root0/Panel/Press Activate");
            // The order shows the before phase runs ahead of the button callback and the end phase
            // after it; "create Panel" comes first from activation.
            Assert.Equal(new[] { "create Panel", "phase before", "press /Root0/Panel/Press", "phase end" }, controller.Calls);
            // request returns a screen dump listing each widget as its path, its class in
            // parentheses and its attributes.
            Assert.Contains("/Root0/Panel/Greeting (CATLabel) Title=\"Hello\"", screen);
            // The view bound onPress with null data, so removal has to pass null to match that
            // registration.
            panel.getChild("Press").removeCallback(((CATButton)panel.getChild("Press")).getButtonActivatedNotification(), controller, "onPress", null);
            portal.request("/Root0/Panel/Press Activate");
            // The count stays at four, so neither the removed press callback nor the before and
            // end registrations added entries on this second request.
            Assert.Equal(4, controller.Calls.Count);
        }

        [Fact]
        public void J09_MessageBoxClosesAndErrorBoxShowsCauseOnMore()
        {
            TestPortal portal = Portal();
            CATDocumentManager window = portal.getWindow();
            window.activate("Panel", null);
            window.MessageBox("Title", "Some details", CATMessageBox.ERROR);
            CATMessageBox box = Assert.IsType<CATMessageBox>(window.getActiveCommand());
            Assert.Equal("Title", box.getTitle());
            Assert.Equal("Some details", box.getDetails());
            // The Close button sits under the message box's own nested dialog path; activating it
            // pops the box and Panel becomes active again.
            portal.request("/Root0/MessageBox/MessageBox/messageBox/ButtonArea/Close Activate");
            Assert.Equal("Panel", window.getActiveCommand().getName());

            // The outer error wraps a cause; the WARNING level gives the box the title "Warning".
            window.errorBox(new CATError(new CATError("Cause", "Inner"), "Top", "Outer"), "App", CATErrorBox.WARNING);
            CATErrorBox errors = Assert.IsType<CATErrorBox>(window.getActiveCommand());
            // MoreOrLess expands the box, so the returned screen includes the error texts as
            // "title - message".
            string screen = portal.request("/Root0/ErrorBox/ErrorBox/MessageBox/MoreOrLess Activate");
            Assert.Contains("/Root0/ErrorBox/ErrorBox/MessageBox (CATDialogBox) Title=\"Warning\"", screen);
            Assert.Contains("Top - Outer", screen);
            // The cause is shown exactly once, not repeated for each level of nesting.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "Cause - Inner"));
        }

    }
}
