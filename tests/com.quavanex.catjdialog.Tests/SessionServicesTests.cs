/*
 * Tests services that sit beside the widgets. These are the action broker shared by a page's
 * widgets, the session close timer, the callback journal, and the transient controller server.
 * Portal loads a Panel frame with a button and a label, and names CATTransientCtrlServer as the
 * CATTransientCtrl server, which the transient test retrieves by that name. Provider logs the
 * actions fired through the broker. The two empty Listener subclasses give the journal and the
 * transient server their own class names to key on.
 */
using System.Collections.Generic;
using com.quavanex.catjdialog;
using com.quavanex.catjdialog.action;
using Xunit;

namespace Tests010
{
    /// <summary>
    /// For each type, this provider offers two actions: type + "Open" and type + "Close". Each
    /// action's icon is its ID plus ".gif", and each fired action is logged as "ID:data".
    /// </summary>
    public class Provider : CATIActionProvider
    {
        public readonly List<string> Fired = new List<string>();
        public string[] getActionIDs(string iType) { return new[] { iType + "Open", iType + "Close" }; }
        public CATActionDesc getActionInfo(string iType, string iActionID) { return new CATActionDesc(iActionID, iActionID + ".gif"); }
        public void fireAction(string iType, string iActionID, object iData) { Fired.Add(iActionID + ":" + iData); }
    }

    /// <summary>
    /// Its class name is what gets registered as transient. Calls reach it through its session
    /// wrapper.
    /// </summary>
    public class TransientListener : Listener { }

    /// <summary>
    /// The journal counts per class name, so this class keeps its counts apart from other
    /// listeners.
    /// </summary>
    public class JournalListener : Listener { }

    public class SessionServicesTests
    {
        private static TestPortal Portal()
        {
            return new TestPortal(new Dictionary<string, string> {
                { "dialog/Panel.XMLDlg", "<Frame Name=\"Panel\"><Button Name=\"Press\"/><Label Name=\"Note\"/></Frame>" } },
                "CATServer.CATTransientCtrl=com.quavanex.catjdialog.CATTransientCtrlServer");
        }

        [Fact]
        public void J19_PageBrokerListsAndFiresTheDialogsActions()
        {
            CATDialog panel = Portal().getWindow().activate("Panel", null);
            CATIActionBroker broker = CATJDialogServices.getActionBroker(panel.getChild("Press"));
            // Two widgets of the same page get the same broker.
            Assert.Same(broker, CATJDialogServices.getActionBroker(panel.getChild("Note")));
            Provider press = new Provider(), note = new Provider();
            // Before any provider is added, the broker knows no actions.
            Assert.Null(broker.getActionInfo("Doc", "/Root0/Panel/Note.DocOpen"));
            broker.addActionProvider(panel.getChild("Press"), press);
            broker.addActionProvider(panel.getChild("Note"), note);
            string[] ids = broker.getActionIDs("Doc");
            System.Array.Sort(ids);
            // The broker prefixes each provider's IDs with the widget path and a dot. The IDs are
            // sorted so the comparison does not depend on the broker's order.
            Assert.Equal(new[] { "/Root0/Panel/Note.DocClose", "/Root0/Panel/Note.DocOpen", "/Root0/Panel/Press.DocClose", "/Root0/Panel/Press.DocOpen" }, ids);
            Assert.Equal("DocOpen.gif", broker.getActionInfo("Doc", "/Root0/Panel/Note.DocOpen").getIcon());
            broker.fireAction("Doc", "/Root0/Panel/Press.DocClose", "x");
            Assert.Equal(new[] { "DocClose:x" }, press.Fired);
            // An ID whose widget path has no provider returns false and fires nothing.
            Assert.False(broker.fireAction("Doc", "/Root0/Panel/Missing.DocOpen", "x"));
            Assert.Empty(note.Fired);
            broker.removeActionProvider(panel.getChild("Note"), note);
            // After Note's provider is removed, only Press's two actions remain.
            Assert.Equal(2, broker.getActionIDs("Doc").Length);
        }

        [Fact]
        public void J21_TimerClosesTheSessionOrRestartsAndCanBeCancelled()
        {
            TestPortal portal = Portal();
            CATSessionCloseTimer timer = new CATSessionCloseTimer(portal.getSession(), 300, "Panel", "doc");
            System.Threading.Thread thread = new System.Threading.Thread(timer.run);
            thread.Start();
            System.Threading.Thread.Sleep(100);
            // Removing the close variable while the timer thread is still running cancels the
            // close.
            portal.getSession().removeProperty(CATSessionCloseTimer.SESSION_CLOSE_VARIABLE);
            thread.Join();
            Assert.False(portal.getSessionManager().isCloseRequested());
            // Run directly with the variable left in place, the timer requests the close and
            // records Panel and doc as the restart command and document.
            timer.run();
            Assert.True(portal.getSessionManager().isCloseRequested());
            Assert.Equal("Panel", portal.getSessionManager().getRestartCommand());
            Assert.Equal("doc", portal.getSessionManager().getRestartDocument());
        }

        [Fact]
        public void J22_JournalCountsCallbacksPerClassAndMethodWhileActive()
        {
            TestPortal portal = Portal();
            CATButton press = (CATButton)portal.getWindow().activate("Panel", null).getChild("Press");
            press.addCallback(press.getButtonActivatedNotification(), new JournalListener(), "onEvent", null);
            string listener = java.lang.Class.FromType(typeof(JournalListener)).getName();
            portal.request("/Root0/Panel/Press Activate");
            // Before setActive(true), activations are not counted.
            Assert.Equal(0, CATCallbackJournal.getTotalCount(listener));
            CATCallbackJournal.setActive(true);
            portal.request("/Root0/Panel/Press Activate");
            portal.request("/Root0/Panel/Press Activate");
            CATCallbackJournal.setActive(false);
            // Counts are kept per listener class name and method, so "onEvent" reaches 2 while
            // "onError" stays 0.
            Assert.Equal(2, CATCallbackJournal.getTotalCount(listener, "onEvent"));
            Assert.Equal(0, CATCallbackJournal.getTotalCount(listener, "onError"));
        }

        [Fact]
        public void TransientListenersAreCalledThroughTheirSessionWrapperAndRemovable()
        {
            TestPortal portal = Portal();
            CATButton press = (CATButton)portal.getWindow().activate("Panel", null).getChild("Press");
            CATTransientCtrlServer server = (CATTransientCtrlServer)com.quavanex.catjsystem.CATServerManager.getServer(portal.getSession().getEnv(), "CATTransientCtrl");
            // Classes are registered with the session's transient server by name.
            server.addTransientClass(java.lang.Class.FromType(typeof(TransientListener)).getName());
            TransientListener l = new TransientListener();
            press.addCallback(press.getButtonActivatedNotification(), l, "onEvent", "data");
            Assert.NotNull(CATTransientCtrlServer.getWrapper(portal.getSession(), l));
            portal.request("/Root0/Panel/Press Activate");
            // The listener receives the callback data through its wrapper.
            Assert.Equal(new object[] { "data" }, l.Data);
            // Removing with the same notification, listener, method and data leaves the button
            // with no callback.
            press.removeCallback(press.getButtonActivatedNotification(), l, "onEvent", "data");
            Assert.False(press.hasCallback(press.getButtonActivatedNotification()));
        }
    }
}
