/*
 * Checks the dispatch rules of the dialog framework against one small in-memory view and message
 * catalog. Each test builds a fresh portal, activates the Panel command in its window, and drives
 * the Press button either through request strings of the form path plus action or through direct
 * calls. The Listener class records the data of each callback it receives, or throws, so tests can
 * compare the recorded sequence. The rules checked are duplicate and removed callbacks, how
 * listener errors are handled, matching of private notifications, catalog titles, and class
 * commands that cannot be built.
 */
using System.Collections.Generic;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using Xunit;

namespace Tests010
{
    /// <summary>
    /// Callbacks are bound by method name, so each public method here takes the dialog,
    /// notification and data arguments the framework passes.
    /// </summary>
    public class Listener
    {
        /// <summary>
        /// Holds the data of each onEvent call in arrival order, so a test can assert both the
        /// count and the order of deliveries.
        /// </summary>
        public readonly List<object> Data = new List<object>();
        public void onEvent(CATDialog iDialog, CATNotification iNotification, object iData) { Data.Add(iData); }
        /// <summary>
        /// A CATError thrown here is caught by the window and shown as an error box instead of
        /// leaving the request.
        /// </summary>
        public void onError(CATDialog iDialog, CATNotification iNotification, object iData) { throw new CATError("App", "Failed"); }
        /// <summary>
        /// A runtime exception is not converted into a box, so it leaves portal.request for the
        /// test to catch.
        /// </summary>
        public void onCrash(CATDialog iDialog, CATNotification iNotification, object iData) { throw new java.lang.RuntimeException("crash"); }
    }

    public class FrameworkRuleTests
    {
        /// <summary>
        /// Press has no catalog entry, so its title falls back to its widget name, while Note takes
        /// its title from the Note.Title key.
        /// </summary>
        private static TestPortal Portal()
        {
            return new TestPortal(new Dictionary<string, string> {
                { "dialog/Panel.XMLDlg", "<Frame Name=\"Panel\"><Label Name=\"Note\"/><Button Name=\"Press\"/><GC Name=\"Note\" X=\"0\" Y=\"0\"/></Frame>" },
                { "msgcatalog/Panel.properties", "Note.Title=From the catalog\n" } });
        }

        [Fact]
        public void CallbacksAreKeptOncePerListenerMethodAndDataAndRemovable()
        {
            TestPortal portal = Portal();
            CATButton press = (CATButton)portal.getWindow().activate("Panel", null).getChild("Press");
            Listener l = new Listener();
            press.addCallback(press.getButtonActivatedNotification(), l, "onEvent", "a");
            // This registration repeats the first one exactly, so it is ignored; the next one
            // differs only in data and is kept, giving {a, b} after one activation.
            press.addCallback(press.getButtonActivatedNotification(), l, "onEvent", "a");
            press.addCallback(press.getButtonActivatedNotification(), l, "onEvent", "b");
            portal.request("/Root0/Panel/Press Activate");
            Assert.Equal(new object[] { "a", "b" }, l.Data);
            // Removal matches notification, listener, method and data together, so only the "a"
            // entry goes and the next activation appends just "b".
            press.removeCallback(press.getButtonActivatedNotification(), l, "onEvent", "a");
            portal.request("/Root0/Panel/Press Activate");
            Assert.Equal(new object[] { "a", "b", "b" }, l.Data);
        }

        [Fact]
        public void ListenerErrorOpensErrorBoxAndRuntimeErrorPropagates()
        {
            TestPortal portal = Portal();
            CATDocumentManager window = portal.getWindow();
            CATButton press = (CATButton)window.activate("Panel", null).getChild("Press");
            press.addCallback(press.getButtonActivatedNotification(), new Listener(), "onError", null);
            portal.request("/Root0/Panel/Press Activate");
            // The CATError did not escape the request; the window stacked an error box as its
            // active command instead.
            Assert.IsType<CATErrorBox>(window.getActiveCommand());
            // Pops the error box so the panel is the active command again before the crashing
            // listener is added.
            window.unstack();
            press.addCallback(press.getButtonActivatedNotification(), new Listener(), "onCrash", null);
            Assert.Throws<java.lang.RuntimeException>(() => portal.request("/Root0/Panel/Press Activate"));
        }

        [Fact]
        public void PrivateNotificationsDifferingInALaterAttributeReachOnlyTheirOwnListeners()
        {
            CATButton press = (CATButton)Portal().getWindow().activate("Panel", null).getChild("Press");
            Listener l = new Listener();
            // Private notifications compare every attribute, so "<" and ">" differ even though
            // both start with OID1; only the matching send reaches this listener.
            press.addCallback(new CATPrivateNotification(new[] { "OID1", ">" }), l, "onEvent", "greater");
            press.sendNotification(new CATPrivateNotification(new[] { "OID1", "<" }));
            press.sendNotification(new CATPrivateNotification(new[] { "OID1", ">" }));
            Assert.Equal(new object[] { "greater" }, l.Data);
        }

        [Fact]
        public void LabelTakesItsTitleFromTheCommandCatalogByWidgetPath()
        {
            CATDialog panel = Portal().getWindow().activate("Panel", null);
            Assert.Equal("From the catalog", ((CATLabel)panel.getChild("Note")).getTitle());
            Assert.Equal("Press", ((CATButton)panel.getChild("Press")).getTitle());
        }

        [Fact]
        public void ClassCommandWithoutDialogConstructorLeavesTheStack()
        {
            CATDocumentManager window = Portal().getWindow();
            CATDialog panel = window.activate("Panel", null);
            // Listener has no constructor taking a parent dialog and a name, so the stack call
            // yields null and leaves the panel active.
            Assert.Null(window.stack(java.lang.Class.FromType(typeof(Listener)), null));
            Assert.Same(panel, window.getActiveCommand());
        }
    }
}
