/*
 * Drives the UDDI dialog through a TestUDDI portal whose registry file answers on the inquiry URL.
 * Each step sends a text request such as "SetSelection" or "Activate" and checks the rendered
 * screen text that the request returns. Every test builds its own portal, so no registry or
 * settings carry over from one test to the next. setRegistry rewrites the file in place, and the
 * next query activation reads the new content. Tests select the inquiry tab and run a query before
 * using the combo box, because the combo's items come from the interfaces of the last query.
 */
using System;
using System.Linq;
using com.quavanex.catjdialog;
using com.quavanex.catjwsnameserver.catjwsuddiui;
using Xunit;

namespace Tests008
{
    public class UDDITests
    {
        /// <summary>
        /// Two interfaces and two implementations: Nasdaq implements Quote (uuid:A) and Paris
        /// implements Weather (uuid:B). Only Quote and Nasdaq carry an OverviewURL, so only their
        /// rows show WSDL and the others show "No data".
        /// </summary>
        private const string Registry =
            "<TModel Key=\"uuid:A\" Name=\"Quote\" OverviewURL=\"http://w/quote.wsdl\"/><TModel Key=\"uuid:B\" Name=\"Weather\"/>" +
            "<Service Key=\"uuid:S1\" Name=\"Nasdaq\" TModelKey=\"uuid:A\" OverviewURL=\"http://s/nasdaq?wsdl\"/><Service Key=\"uuid:S2\" Name=\"Paris\" TModelKey=\"uuid:B\"/>";

        /// <summary>
        /// Settings store passwords as Base64 of their UTF-8 bytes, and the dialog must show them
        /// decoded, as the "p@ss" check on the settings page shows.
        /// </summary>
        private static string B64(string iText) { return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(iText)); }

        [Fact]
        public void J26_DialogOpensOnItsPagesWithUrlsAndStoredCredentialsAndTabSwitchRefreshesLabels()
        {
            // Publisher user and password plus a remote user are stored, but no remote password,
            // so that text field must render empty.
            TestUDDI portal = new TestUDDI(Registry, "CATUDDIPublisherUsr=pub\nCATUDDIPublisherPwd=" + B64("p@ss") + "\nCATUDDIRemoteUsr=reader\n");
            CATTabPage tabs = (CATTabPage)portal.get("/Root0/UDDI");
            // The tabs are read by index and must come in the order publish, inquiry, settings.
            Assert.Equal(new[] { "UserDialogPublish", "UserDialogInquiry", "UserDialogSettings" }, Enumerable.Range(0, tabs.getTabCount()).Select(tabs.getTabAt));
            // request returns the whole rendered screen after the command, so assertions use
            // Contains on path fragments rather than exact equality.
            string screen = portal.request("/Root0/UDDI SetSelection UserDialogPublish");
            Assert.Contains("/UserDialogPublish/FrameUddiInfo/LabelUddiPublishUrlValue (CATLabel) Title=\"http://uddi/publish\"", screen);
            Assert.Contains("/UserDialogPublish/FrameUddiInfo/LabelUddiInquiryUrlValue (CATLabel) Title=\"http://uddi/inquiry\"", screen);
            screen = portal.request("/Root0/UDDI SetSelection UserDialogSettings");
            Assert.Contains("/TextFieldPublisherUsername (CATTextField) Text=\"pub\"", screen);
            Assert.Contains("/TextFieldPublisherPassword (CATTextField) Text=\"p@ss\"", screen);
            Assert.Contains("/TextFieldRemoteUsername (CATTextField) Text=\"reader\"", screen);
            Assert.Contains("/TextFieldRemotePassword (CATTextField) Text=\"\"", screen);
            Assert.Contains("/TextFieldInquiryUrl (CATTextField) Text=\"http://uddi/inquiry\"", screen);
            // A tab switch to publish or inquiry resets both pages' labels: the URL and the query feedback.
            portal.request("/Root0/UDDI SetSelection UserDialogInquiry");
            // The query fills the inquiry feedback label, so the tab switch below has something to
            // reset.
            portal.request(TestUDDI.Inquiry + "ButtonQuery Activate");
            ((UDDIPublish)portal.get("/Root0/UDDI/UserDialogPublish"))._labelUddiPublishUrlValue.setTitle("stale");
            // The label was overwritten directly on the field, so only the tab switch can restore
            // it from the environment's publish URL.
            screen = portal.request("/Root0/UDDI SetSelection UserDialogPublish");
            Assert.Contains("LabelUddiPublishUrlValue (CATLabel) Title=\"http://uddi/publish\"", screen);
            // The reset feedback is a single space, not an empty string.
            Assert.Equal(" ", ((UDDIInquiry)portal.get("/Root0/UDDI/UserDialogInquiry"))._labelFeedback.getTitle());
        }

        [Fact]
        public void J27_QueryFillsTablesAndFeedbackAndTheComboFiltersImplementations()
        {
            // No settings are passed, so no credentials are stored.
            TestUDDI portal = new TestUDDI(Registry);
            portal.request("/Root0/UDDI SetSelection UserDialogInquiry");
            string screen = portal.request(TestUDDI.Inquiry + "ButtonQuery Activate");
            Assert.Contains("  | Quote | WSDL | Unpublish |\n", screen);
            Assert.Contains("  | Weather | No data | Unpublish |\n", screen);
            Assert.Contains("  | Nasdaq | Quote | WSDL | Unpublish |\n", screen);
            Assert.Contains("  | Paris | Weather | No data | Unpublish |\n", screen);
            // The pattern rejects 0 and leading zeros, so the query must report at least 1 ms. The
            // counts equal the rows found.
            Assert.Matches("/LabelFeedback \\(CATLabel\\) Title=\"Query duration: [1-9][0-9]* ms / Interfaces\\(2\\), Implementations\\(2\\)\"", screen);
            // Picking Weather keeps every interface but limits the implementations table to
            // services whose TModel is named Weather, giving Interfaces(2), Implementations(1).
            screen = portal.request(TestUDDI.Combo + " SetSelection Weather");
            Assert.DoesNotContain("Nasdaq", screen);
            Assert.Contains("  | Paris | Weather | No data | Unpublish |\n", screen);
            Assert.Contains("Interfaces(2), Implementations(1)", screen);
            // "(all)" is the combo's first item and brings back every implementation.
            screen = portal.request(TestUDDI.Combo + " SetSelection (all)");
            Assert.Contains("  | Nasdaq | Quote | WSDL | Unpublish |\n", screen);
            Assert.Contains("Interfaces(2), Implementations(2)", screen);
            // With an empty registry each table keeps one placeholder row of "No data" cells:
            // three columns for interfaces and four for implementations.
            portal.setRegistry("");
            screen = portal.request(TestUDDI.Inquiry + "ButtonQuery Activate");
            Assert.Contains("  | No data | No data | No data |\n", screen);
            Assert.Contains("  | No data | No data | No data | No data |\n", screen);
            Assert.Contains("Interfaces(0), Implementations(0)", screen);
        }

        [Fact]
        public void FilterMatchesTheInterfaceNameOfEveryTModelOfThatName()
        {
            // Adds a second TModel also named Quote (uuid:A2), with service Dax bound to it, so a
            // filter by name must match both keys.
            TestUDDI portal = new TestUDDI(Registry + "<TModel Key=\"uuid:A2\" Name=\"Quote\"/><Service Key=\"uuid:S3\" Name=\"Dax\" TModelKey=\"uuid:A2\"/>");
            portal.request("/Root0/UDDI SetSelection UserDialogInquiry");
            portal.request(TestUDDI.Inquiry + "ButtonQuery Activate");
            string[] items = ((CATComboBox)portal.get(TestUDDI.Combo)).getItemList();
            // The items after "(all)" are compared sorted, so their order does not matter; the
            // duplicate name Quote must appear only once.
            Assert.Equal(new[] { "(all)", "Quote", "Weather" }, items.Take(1).Concat(items.Skip(1).OrderBy(i => i)));
            string screen = portal.request(TestUDDI.Combo + " SetSelection Quote");
            Assert.Contains("  | Nasdaq | Quote | WSDL | Unpublish |\n", screen);
            Assert.Contains("  | Dax | Quote | No data | Unpublish |\n", screen);
            Assert.DoesNotContain("Paris", screen);
        }

        [Fact]
        public void ComboSelectionIsKeptAcrossQueriesEvenWhenItsInterfaceIsGone()
        {
            TestUDDI portal = new TestUDDI(Registry);
            portal.request("/Root0/UDDI SetSelection UserDialogInquiry");
            portal.request(TestUDDI.Inquiry + "ButtonQuery Activate");
            portal.request(TestUDDI.Combo + " SetSelection Weather");
            // Alpha and Beta raise the interface count to 4, while the kept Weather filter still
            // leaves only Paris.
            portal.setRegistry(Registry + "<TModel Key=\"uuid:C\" Name=\"Alpha\"/><TModel Key=\"uuid:D\" Name=\"Beta\"/>");
            string screen = portal.request(TestUDDI.Inquiry + "ButtonQuery Activate");
            Assert.Contains("Selection=\"Weather\"", screen);
            Assert.Contains("Interfaces(4), Implementations(1)", screen);
            // Weather is gone now: the combo keeps "Weather" selected although its items are only
            // (all) and Quote, and the filter matches no implementation.
            portal.setRegistry("<TModel Key=\"uuid:A\" Name=\"Quote\"/>");
            screen = portal.request(TestUDDI.Inquiry + "ButtonQuery Activate");
            Assert.Contains("ComboBoxInterfaces (CATComboBox) Title=\"ComboBoxInterfaces\" ItemList=[\"(all)\",\"Quote\"] Selection=\"Weather\"", screen);
            Assert.Contains("Interfaces(1), Implementations(0)", screen);
        }

        [Fact]
        public void RefusedConnectionShowsNoDataAndIsRetriedOnTheNextQuery()
        {
            // The stored remote password is "secret" while the registry requires "other", so the
            // first query is refused.
            TestUDDI portal = new TestUDDI(Registry, "CATUDDIRemoteUsr=reader\nCATUDDIRemotePwd=" + B64("secret") + "\n");
            portal.setRegistry(Registry, " User=\"reader\" Password=\"other\"");
            portal.request("/Root0/UDDI SetSelection UserDialogInquiry");
            string screen = portal.request(TestUDDI.Inquiry + "ButtonQuery Activate");
            // A refused connection leaves one placeholder row and an empty feedback label with no
            // duration.
            Assert.Contains("/TableInterfaces (CATTable)\n  | Interface |  |  |\n  | No data | No data | No data |\n", screen);
            Assert.Contains("/LabelFeedback (CATLabel) Title=\"\"", screen);
            // The registry now accepts the stored password, so the next activation connects again
            // and reports full counts.
            portal.setRegistry(Registry, " User=\"reader\" Password=\"secret\"");
            screen = portal.request(TestUDDI.Inquiry + "ButtonQuery Activate");
            Assert.Contains("Interfaces(2), Implementations(2)", screen);
        }
    }
}
