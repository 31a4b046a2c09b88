/*
 * Drives a properties widget inside a signed-in test portal and checks what it draws: the
 * attribute card, the toolbar, the action list and the XML report. TestProperties builds the
 * portal over a repository that holds two parts and a document, and it wires the process registry
 * in as the action adapter. Its widget() activates the Host command and recovers the widget that
 * stays in the dialog tree after its constructor throws the licensing error. The PropertiesTests
 * constructor re-registers the same actions before each test. Each test then feeds objects in and
 * reads the screen with request(""), which is when the card gets read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNPEWebSrvRegistry;
using com.quavanex.PPRNUIProperties;
using Xunit;

namespace Tests003
{
    /// <summary> A portal over a temporary install folder (a command Host, an empty frame), then the folders of 003, 004, 005
    /// and the framework; the repository service answers from a file holding ann/pw (token T-1), parts P-1 (Wing, revision 3,
    /// owner ann) and P-2 (Flap, no revision, owner bob), document D-1; the action adapter is 002's process registry. </summary>
    public class TestProperties : TestsShared.SignedInPortal
    {
        /// <summary>
        /// P-2 has no Revision attribute, which later shows as an empty cell. The D-1 title is
        /// escaped here, appears unescaped on screen, and comes back escaped in the report.
        /// </summary>
        public TestProperties() : base("com.quavanex.PPRNUIProperties", "<Repository><Session Token='T-1' User='ann' Password='pw'/><Package Name='Design'>"
            + "<Class Name='Part'><Attribute Name='Name'/><Attribute Name='Revision' Type='Integer'/><Attribute Name='Owner'/>"
            + "<Mask Name='_QUERYMASK' Attributes='Name,Revision,Owner'/><Object ID='P-1' Name='Wing' Revision='3' Owner='ann'/><Object ID='P-2' Name='Flap' Owner='bob'/></Class>"
            + "<Class Name='Document'><Attribute Name='Title'/><Mask Name='_QUERYMASK' Attributes='Title'/><Object ID='D-1' Title='Wing &amp; flaps'/></Class></Package></Repository>", null,
            new Dictionary<string, string> { { "PPRActionAdapters", "com.quavanex.PPRNPEWebSrvRegistry.PPRProcessServices" } }) { }

        /// <summary>
        /// Finds a dialog by its full path, so tests can inspect a widget's model directly instead
        /// of the screen text.
        /// </summary>
        public CATDialog get(string iPath) { return getSessionManager().getDialog(iPath); }

        /// <summary> The widget in the command Host as built before its licence check throws. </summary>
        public PPRPropertiesWidget widget()
        {
            // Activating Host first is what creates /Root0/Host as the parent of the widget.
            request("activate Host");
            CATDialog host = get("/Root0/Host");
            // The constructor must throw. The test relies on the widget already being a child
            // named Properties by then, so getChild below can still find it.
            Assert.Throws<CATLicensingError>(() => new PPRPropertiesWidget(host, "Properties"));
            return (PPRPropertiesWidget)host.getChild("Properties");
        }
    }

    // One class: 002's action registry is static.
    public class PropertiesTests
    {
        /// <summary>
        /// W is the inner dialog's path prefix. Card is the heading the screen dump prints for the
        /// IdCard table, and tests append the expected rows to it.
        /// </summary>
        private const string W = "/Root0/Host/Properties/Properties/";
        private const string Card = W + "zone/Properties/IdCard (CATTable)\n  | Attribute | Value |\n";

        public PropertiesTests()
        {
            PPRProcessServices registry = PPRProcessServices.getPPRProcessServices();
            // Resetting before registering leaves exactly these three actions, whatever an earlier
            // test registered.
            registry.resetAllActions();
            // The second argument becomes the toolbar item id and the third its label, so this
            // action shows as PartService.review=Review.
            registry.registerActions("Part", new[] { new PPR_Process("ReviewPart", "PartService.review", "Review", "d") });
            registry.registerActions("Document", new[] { new PPR_Process("Print", "DocService.print", "Print", "d"), new PPR_Process("Sign", "DocService.sign", "Sign", "d") });
        }

        /// <summary>
        /// Points each object at the ENOVIA adapter, whose sign-in the widget checks. For example,
        /// P-1?type=Part becomes P-1?type=Part&amp;adapter=ENOVIA.
        /// </summary>
        private static PortalUID Uid(string iText) { return PortalUID.getPortalUID(iText + "&adapter=ENOVIA"); }

        private static string[] Toolbar(TestProperties iPortal)
        {
            CATMenuModel model = ((CATToolbar)iPortal.get(W + "toolbar/CommandsTool")).getModel();
            List<string> items = new List<string>();
            // Collects every item as id=label, in the order the model enumerates them.
            for (java.util.Enumeration e = model.getItems(null, null); e.hasMoreElements();)
            {
                string id = (string)e.nextElement();
                items.Add(id + "=" + model.getItemLabel(id, null));
            }
            return items.ToArray();
        }

        [Fact]
        public void J41_ThePublishedActionShowsTheCardToolbarAndActionsOfAnObjectAndReportsTheCard()
        {
            TestProperties portal = new TestProperties();
            portal.signIn();
            PPRPropertiesWidget widget = portal.widget();
            // As the broker runs the published action: input type 2 is one object.
            ActionDescription action = widget.getSupportedActions()[0];
            Assert.Equal(2, action.getInputType());
            // Calls, by reflection, the method the action names, passing one UID because input
            // type 2 takes a single object.
            widget.GetType().GetMethod(action.getMethodActionName()).Invoke(widget, new object[] { Uid("P-1?type=Part") });
            // The empty request redraws the screen, which is what makes the card read P-1.
            string screen = portal.request("");
            Assert.Contains(Card + "  | Name | Wing |\n  | Revision | 3 |\n  | Owner | ann |\n", screen);
            Assert.Equal(new[] { "PartService.review=Review" }, Toolbar(portal));
            Assert.Contains(W + "actions (ActionListControler) Title=\"actions\" ItemList=[\"Review\"]", screen);
            // The report rows follow the card rows, in the query mask's order Name, Revision,
            // Owner.
            Assert.Equal("<array><row><cell>Name</cell><cell>Wing</cell></row><row><cell>Revision</cell><cell>3</cell></row><row><cell>Owner</cell><cell>ann</cell></row></array>",
                widget.GetReportXMLData());
        }

        [Fact]
        public void WithoutSignInTheAdapterCheckShowsCheckErrorForTheAdapterAndNoCard()
        {
            TestProperties portal = new TestProperties();
            // Without signIn the ENOVIA adapter check fails, so no card is built.
            PPRPropertiesWidget widget = portal.widget();
            widget.EditPerformed(Uid("P-1?type=Part"));
            string screen = portal.request("");
            Assert.Contains("L1 (CATLongText) Title=\"The object cannot be read from its repository ENOVIA.\"", screen);
            Assert.DoesNotContain("IdCard", screen);
            // The report is null here, whereas an object the repository lacks yields
            // <array></array>.
            Assert.Null(widget.GetReportXMLData());
        }

        [Fact]
        public void ASecondObjectReplacesTheFirstInCardToolbarActionsAndReport()
        {
            TestProperties portal = new TestProperties();
            portal.signIn();
            PPRPropertiesWidget widget = portal.widget();
            widget.EditPerformed(Uid("P-1?type=Part"));
            portal.request("");
            widget.EditPerformed(Uid("D-1?type=Document"));
            string screen = portal.request("");
            // The trailing newline and slash prove Title is the card's only row: the next screen
            // line starts another path.
            Assert.Contains(Card + "  | Title | Wing & flaps |\n/", screen);
            Assert.Equal(new[] { "DocService.print=Print", "DocService.sign=Sign" }, Toolbar(portal));
            Assert.Contains("ItemList=[\"Print\",\"Sign\"]", screen);
            Assert.Equal("<array><row><cell>Title</cell><cell>Wing &amp; flaps</cell></row></array>", widget.GetReportXMLData());
            // Two objects before the card is read: the last one shows, its missing revision empty.
            widget.EditPerformed(Uid("P-1?type=Part"));
            widget.EditPerformed(Uid("P-2?type=Part"));
            Assert.Contains(Card + "  | Name | Flap |\n  | Revision |  |\n  | Owner | bob |\n/", portal.request(""));
            // The first card read before the second object: the new card of the same path reads its own object.
            widget.EditPerformed(Uid("P-1?type=Part"));
            // Reading the key count makes the card read P-1 now, giving three rows. The D-1 that
            // follows must still get its own one-row card.
            Assert.Equal(3, ((CATTable)portal.get(W + "zone/Properties/IdCard")).getKeyModel().getKeyCount());
            widget.EditPerformed(Uid("D-1?type=Document"));
            Assert.Contains(Card + "  | Title | Wing & flaps |\n/", portal.request(""));
        }

        [Fact]
        public void AnObjectTheRepositoryLacksShowsCheckErrorOnceAndAnEmptyCard()
        {
            TestProperties portal = new TestProperties();
            portal.signIn();
            PPRPropertiesWidget widget = portal.widget();
            widget.EditPerformed(Uid("P-9?type=Part"));
            // The card is read as the screen is drawn: the box shows on the next screen.
            Assert.Contains(W + "zone/Properties/IdCard (CATTable)\n  |\n/", portal.request(""));
            Assert.Contains("L1 (CATLongText) Title=\"The object cannot be read from its repository ENOVIA.\"", portal.request(""));
            // Closing the box leaves the empty card in place.
            string screen = portal.request("/Root0/ErrorBox/ErrorBox/MessageBox/ButtonArea/Close Activate");
            Assert.Contains(W + "zone/Properties/IdCard (CATTable)\n  |\n/", screen);
            // The error shows once; later redraws do not bring the box back.
            Assert.DoesNotContain("ErrorBox", screen + portal.request(""));
            // An empty array, not null, because this object did pass the adapter check.
            Assert.Equal("<array></array>", widget.GetReportXMLData());
        }

        [Fact]
        public void TheTableSeesTheModelsRulesUidSkippedAtAnyOffsetOwnerALiveNameAndTheWidths()
        {
            TestProperties portal = new TestProperties();
            portal.signIn();
            PPRPropertiesWidget widget = portal.widget();
            widget.setNameWidth(20);
            widget.setValueWidth(35);
            widget.EditPerformed(Uid("P-1?type=Part"));
            CATTable table = (CATTable)portal.get(W + "zone/Properties/IdCard");
            CATKeyTableModel model = table.getKeyModel();
            string[] keys = new string[3];
            // Offset 1 skips Name. Three slots receive the two remaining keys, so the last slot
            // stays null, and no key stands for the object itself.
            model.getKeys(1, keys);
            Assert.Equal(new[] { "Revision", "Owner", null }, keys);
            // Owner counts as a live name only in column 1; column 0 and the Name row do not.
            Assert.True(model.isALiveName("Owner", 1));
            Assert.False(model.isALiveName("Owner", 0) || model.isALiveName("Name", 1));
            // Columns 0 and 1 report the widths set on the widget before the object arrived.
            Assert.Equal(new[] { 20, 35 }, new[] { CATJDialogPrefs.getColWidth(null, table, model, 0), CATJDialogPrefs.getColWidth(null, table, model, 1) });
        }
    }
}
