/*
 * Saves and edits stored queries through the criteria portal and the PPRPersistencyQueryForm
 * dialog, using a fresh temporary file per test. The first test saves criteria under a name, then
 * opens a second portal on the same file. It reads the query back through the persistency manager
 * and restores it into the criteria step by its persistent id. The second test writes three
 * queries for two users and checks which of them the Save and Edit forms list. It then drives
 * renames, removals, Reset and Cancel through the table's context menu and checks when the file
 * changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.PPRNUIQuery.criteria;
using Xunit;

namespace Tests007
{
    public class SavedQueryTests
    {
        /// <summary>
        /// Path prefix of the saved-query form's controls.
        /// </summary>
        private const string Form = "/Root0/PPRPersistencyQueryForm/";

        /// <summary> The criteria portal (CriteriaTests.cs) whose environment also names the saved-query server and its file. </summary>
        private static CriteriaPortal Portal(string iFile)
        {
            // signIn returns the portal itself, so the call can be chained.
            return new CriteriaPortal(iFile).signIn();
        }

        [Fact]
        public void J43_SaveStoresTheCriteriaUnderTheNameGivenItsProcessRestoresItByItsPersistentIdAndAnUnknownIdLeavesTheFormEmpty()
        {
            // A GUID-based name keeps the tests from sharing one store.
            string file = Path.Combine(Path.GetTempPath(), "saved-" + Guid.NewGuid().ToString("N") + ".xml");
            CriteriaPortal portal = Portal(file);
            portal.step<CriteriaZoneComponent>(1);
            portal.at("tfCriteria", "SetText Wing*");
            portal.at("btSave", "Activate");
            portal.request(Form + "tfName SetText Wings");
            // After OK the form is no longer on the screen.
            Assert.DoesNotContain("PPRPersistencyQueryForm", portal.request(Form + "btOK Activate"));

            // A second portal over the same file, so the query is read back through a new session.
            portal = Portal(file);
            com.quavanex.catjsystem.CATSession session = portal.getSession();
            java.util.Vector saved = com.quavanex.PPRNBregistry.services.query.PPRSettingQuery.getPersistencyQueryManager(session).getPersistencyQueryListFor(session, true);
            var query = (com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQuery)saved.elementAt(0);
            // Exactly one query, named Wings, came from the save above.
            Assert.Equal(new object[] { 1, "Wings" }, new object[] { saved.size(), query.getQueryName() });
            // The saved query's portal UID, passed as PersistentID, restores the criteria text
            // into the step.
            portal.step<CriteriaZoneComponent>(1, "PersistentID", query.getPortalUid().ToString());
            Assert.Contains("frame/tfCriteria (CATTextField) Text=\"Wing*\"", portal.at("btCount", "Activate"));
            // No query with id q0 exists in the file, so the form stays empty.
            portal.step<CriteriaZoneComponent>(1, "PersistentID", "q0?adapter=QueryAdapter&type=QUERYPERSIST");
            Assert.Contains("frame/tfCriteria (CATTextField) Text=\"\"\n", portal.request(""));
        }

        [Fact]
        public void TheEditFormListsTheUsersQueriesAndAppliesRenamesAndRemovalsOnlyOnOK()
        {
            string file = Path.Combine(Path.GetTempPath(), "saved-" + Guid.NewGuid().ToString("N") + ".xml");
            // Shared by q1 and q3: a search-string criteria of search type 1.
            const string Crit = "<Criteria SearchType='1' Adapter='ENOVIA' Environment='Design' Type='Part' SearchString='Wing*'/>";
            File.WriteAllText(file, "<Queries><Query Id='q1' User='ann' Adapter='ENOVIA' Name='Wings'>" + Crit + "</Query>"
                + "<Query Id='q2' User='ann' Adapter='ENOVIA' Name='Mine'><Criteria SearchType='2' Environment='Design' Type='Part'><Condition Attribute='Owner' Operator='=' Operand='ann'/></Criteria></Query>"
                + "<Query Id='q3' User='bob' Adapter='ENOVIA' Name='Flaps'>" + Crit + "</Query></Queries>");
            CriteriaPortal portal = Portal(file);
            // Acting as ann keeps bob's Flaps out of every list.
            portal.getSession().setUser(new com.quavanex.catjsystem.CATSecurityID("ann"));
            // Save lists the user's queries on its adapter of its query type; Edit all the user's.
            string screen = portal.request("activate PPRPersistencyQueryForm Action=Save/AdapterID=ENOVIA/QueryType=2/RegisterId=x");
            // Mine is ann's only query of search type 2; Wings is type 1.
            Assert.Contains("| Mine |", screen);
            Assert.DoesNotContain("Wings", screen);
            portal.request(Form + "btCancel Activate");
            screen = portal.request("activate PPRPersistencyQueryForm Action=Edit");
            // The last column summarises each criteria: conditions appear in brackets, and a
            // search string follows Context.
            Assert.Contains("| ann | ENOVIA | Wings | Environment Design Type Part Context  : Wing* |\n  | ann | ENOVIA | Mine | Environment Design Type Part Context  : [Owner = ann] |", screen);
            Assert.DoesNotContain("Flaps", screen);
            // The table's context menu (no request word reaches it): select the row, then the menu command on it.
            Action<string, string> menu = (key, command) => { portal.request(Form + "tableQueries SetSelectedKeys " + key);
                ((CATTable)portal.getSessionManager().getDialog(Form + "tableQueries"))._internalFireCommand(new CATCellSelection(key, 2), command); };
            menu("q1", "Edit");
            Assert.Contains("tfName (CATTextField) Text=\"Wings\"", portal.request(""));
            portal.request(Form + "tfName SetText Wingparts");
            menu("q2", "Remove");
            screen = portal.request("");
            Assert.Contains("| Wingparts |", screen);
            Assert.DoesNotContain("Mine", screen);
            // The removal has not reached the file yet, because nothing is written before OK.
            Assert.Contains("'Mine'", File.ReadAllText(file).Replace('"', '\''));
            portal.request(Form + "btOK Activate");
            // After OK, Wings is renamed, Mine is gone, and bob's Flaps is kept in its place.
            Assert.Equal(new[] { "Wingparts", "Flaps" }, XElement.Load(file).Elements("Query").Select(q => (string)q.Attribute("Name")));

            // Reset brings a removed row back; Cancel drops every change.
            portal.request("activate PPRPersistencyQueryForm Action=Edit");
            menu("q1", "Remove");
            Assert.DoesNotContain("Wingparts", portal.request(""));
            menu("q1", "Reset");
            Assert.Contains("Wingparts", portal.request(""));
            menu("q1", "Remove");
            portal.request(Form + "btCancel Activate");
            // Cancel left both remaining queries in the file.
            Assert.Equal(2, XElement.Load(file).Elements("Query").Count());
        }
    }
}
