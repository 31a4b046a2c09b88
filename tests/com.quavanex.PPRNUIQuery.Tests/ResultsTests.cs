using System;
using System.Collections.Generic;
using System.IO;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNPEWebSrvRegistry;
using com.quavanex.PPRProcess;
using com.quavanex.PPRNUIQuery.result;
using com.quavanex.pprgenericws;
using Xunit;

namespace Tests007
{
    /// <summary> A portal over a temporary install folder (a command Host, an empty frame), then the folders of 007, 004, 005
    /// and the framework; the repository service answers from a file holding ann/pw (token T-1) and, in environment Design,
    /// parts P-1 Wing (revision 3, ann), P-2 Flap (1, bob), P-3 Rib (2, ann), P-4 Spar (no revision, bob) whose Note is
    /// a query-only attribute; the ENOVIA executor is the repository's; the action adapter is 002's process registry. </summary>
    public class ResultsPortal : CriteriaPortal
    {
        public ResultsPortal() : base("<Repository><Session Token='T-1' User='ann' Password='pw'/><Package Name='Design'>"
            + "<Class Name='Part'><Attribute Name='Name'/><Attribute Name='Revision' Type='Integer'/><Attribute Name='Owner'/><Attribute Name='Note' Modes='QUERY'/>"
            + "<Mask Name='_QUERYMASK' Attributes='Name'/><Object ID='P-1' Name='Wing' Revision='3' Owner='ann'/><Object ID='P-2' Name='Flap' Revision='1' Owner='bob'/>"
            + "<Object ID='P-3' Name='Rib' Revision='2' Owner='ann'/><Object ID='P-4' Name='Spar' Owner='bob' Note='x'/></Class></Package></Repository>", null,
            new Dictionary<string, string> { { "PPRActionAdapters", "com.quavanex.PPRNPEWebSrvRegistry.PPRProcessServices" } }) { }

        public CATDialog get(string iPath) { return getSessionManager().getDialog(iPath); }

        /// <summary> The results process as the query tabs' Execute runs it: its shipped view as a command, given adapter ENOVIA and
        /// the criteria as a select expression, started (its panel has no licence check of its own). </summary>
        public PPRQueryTableResultLB results(PPRCriteria iCriteria)
        {
            RunPPRProcessControler runner = process("PPRQueryResultsProcess", "SelectExpression", new SelectExpression(PPRCriteria.getXmlApplication().getXml(iCriteria, false)));
            runner.start(runner);
            return (PPRQueryTableResultLB)get("/Root0/PPRQueryResultsProcess/PPRQueryResultsProcess/frame/appli/renderer/PPRQueryResultsStep");
        }
    }

    // One class: 002's action registry is static.
    public class ResultsTests
    {
        private const string T = "/Root0/PPRQueryResultsProcess/PPRQueryResultsProcess/frame/appli/renderer/PPRQueryResultsStep/PPRQueryResultsStep/frame/table";
        private const string Uid = "?type=Part&adapter=ENOVIA";

        public ResultsTests()
        {
            PPRProcessServices registry = PPRProcessServices.getPPRProcessServices();
            registry.resetAllActions();
            registry.registerActions("Part", new[] { new PPR_Process("ReviewPart", "PartService.review", "Review", "d") });
        }

        // Parts owned by ann or below revision 2.
        private static PPRCriteria Criteria(string iType = "Part")
        {
            PPRCriteria criteria = new PPRCriteria(2);
            criteria.setEnvironment("Design");
            criteria.setTypeName(iType);
            criteria.setMultiOperator("OR");
            criteria.addCondition(new PPRCriteriaCondition("Owner", "=", "ann"));
            criteria.addCondition(new PPRCriteriaCondition("Revision", "<", "2"));
            return criteria;
        }

        private static string[] Menu(ResultsPortal iPortal, string iKey)
        {
            CATMenuModel menu = ((CATTable)iPortal.get(T)).getMenu(new CATCellSelection(iKey, 0));
            List<string> items = new List<string>();
            for (java.util.Enumeration e = menu.getItems(null, null); e.hasMoreElements();) items.Add((string)e.nextElement());
            return items.ToArray();
        }

        [Fact]
        public void J44_TheResultsTableShowsTheMatchesAttributesPagesSortsAndOffersTheActionsOnTheSelection()
        {
            ResultsPortal portal = new ResultsPortal();
            portal.signIn();
            PPRQueryTableResultLB widget = portal.results(Criteria());
            // The columns are the type's attributes in mode READ (Note is QUERY only).
            Assert.Contains(T + " (CATTable)\n  | Name | Revision | Owner |\n  | Wing | 3 | ann |\n  | Flap | 1 | bob |\n  | Rib | 2 | ann |\n", portal.request(""));
            Assert.Contains("  | Wing | 3 | ann |\n  | Rib | 2 | ann |\n  | Flap | 1 | bob |\n", portal.request(T + " Sort 1 false"));
            portal.request(T + " SetSelectedKeys P-3" + Uid);
            Assert.Equal(new[] { "PartService.review" }, Menu(portal, "P-3" + Uid));
            Assert.Equal("P-3" + Uid, widget.getSelectedUID());
            // A page of two rows from the second one, as the table asks for the rows it shows.
            string[] page = new string[2];
            ((CATTable)portal.get(T)).getKeyModel().getKeys(1, page);
            Assert.Equal(new[] { "P-3" + Uid, "P-2" + Uid }, page);
        }

        [Fact]
        public void OnlyTheLastSortAppliesNothingSelectedOffersNoActionAndTheFirstSelectedKeyIsTheUid()
        {
            ResultsPortal portal = new ResultsPortal();
            portal.signIn();
            PPRQueryTableResultLB widget = portal.results(Criteria());
            portal.request(T + " Sort 0 true");
            Assert.Contains("  | Flap | 1 | bob |\n  | Wing | 3 | ann |\n  | Rib | 2 | ann |\n", portal.request(T + " Sort 2 false"));
            Assert.Empty(Menu(portal, "P-1" + Uid));
            Assert.Equal("", widget.getSelectedUID());
            portal.request(T + " SetSelectedKeys P-2" + Uid + ",P-1" + Uid);
            Assert.Equal("P-2" + Uid, widget.getSelectedUID());
        }

        [Fact]
        public void WithoutSignInTheAdapterCheckShowsCheckErrorAndNoTable()
        {
            ResultsPortal portal = new ResultsPortal();
            portal.results(Criteria());
            Assert.Contains("Title=\"The repository ENOVIA cannot be searched: sign in first.\"", portal.request(""));
            Assert.Contains(T + " (CATTable)\n/", portal.request("/Root0/ErrorBox/ErrorBox/MessageBox/ButtonArea/Close Activate"));
        }

        [Fact]
        public void AQueryTheRepositoryRefusesShowsItsReasonAndAnEmptyTable()
        {
            ResultsPortal portal = new ResultsPortal();
            portal.signIn();
            portal.results(Criteria("Tool"));
            // The failures are shown as the screen is drawn: the boxes show on the next screen.
            Assert.Contains(T + " (CATTable)\n  |\n", portal.request(""));
            Assert.Contains("(CATLongText) Title=\"The repository refused the query: Failed: unknown type Tool\"", portal.request(""));
        }
    }
}
