/*
 * Runs the POMembers web service through CATServiceManager, from a current session whose
 * environment maps the service name to its implementation class and points at a temporary XML
 * members file. The file's Session element declares the token the tests use. Both operations run
 * once with that token and once with an unknown one. Results are read back as the "POMembers"
 * class of a Replica, flattened to comma-separated lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjsystem.catjsyreplica;
using com.quavanex.catjwsinfra;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.collabdesignmanagepomembersws;
using com.quavanex.pprgenericws;
using Xunit;

namespace Tests006
{
    public class POMembersServiceTests
    {
        private const string Name = "CollabDesignManagePOMembersService";
        /// <summary>
        /// Must match the Session Token that Service writes into every members file.
        /// </summary>
        private static readonly SessionToken Token = new SessionToken("S-1001");

        /// <summary> A session whose environment registers the service and names a members file holding iMembers and session S-1001. </summary>
        private static ICollabDesignManagePOMembersService Service(string iMembers)
        {
            // Each call gets its own file, so tests do not share member data.
            string file = Path.Combine(Path.GetTempPath(), "pomembers-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<POMembers><Session Token=\"S-1001\"/>" + iMembers + "</POMembers>");
            // The current session is set before the lookup below, so the lookup runs under the
            // environment that carries the service mapping and the members file.
            CATSession.setCurrentSession(new CATSession(new CATEnvironment(new Dictionary<string, string> {
                { "CATService." + Name, "com.quavanex.collabdesignmanagepomemberswsimpl.CollabDesignManagePOMembersWsImpl" },
                { "CollabDesignPOMembersFile", file } })));
            return (ICollabDesignManagePOMembersService)CATServiceManager.getInstance().findService(Name);
        }

        /// <summary> The "POMembers" table: the column names, then each row, comma-separated. </summary>
        private static string[] Rows(Replica iReplica)
        {
            // The header line lists the attribute names; each instance then gives its values in
            // column order. Two result rows therefore produce three strings.
            ClassDef t = iReplica.getClasses().getItem("POMembers");
            IEnumerable<int> columns = Enumerable.Range(0, t.getAttributes().getCount());
            return new[] { string.Join(",", columns.Select(c => t.getAttributes().getItem(c).getName())) }
                .Concat(Enumerable.Range(0, t.getInstances().getCount()).Select(r => string.Join(",", columns.Select(c => t.getInstances().getItem(r).getValue(c))))).ToArray();
        }

        [Fact]
        public void J31_BothOperationsThroughTheRegisteredServiceAndABadToken()
        {
            ICollabDesignManagePOMembersService service = Service(
                "<Member User=\"alice\" PO=\"Wing\" Role=\"Owner\"/><Member User=\"bob\" PO=\"Wing\" Role=\"Designer\"/><Member User=\"alice\" PO=\"Cockpit\" Role=\"Reviewer\"/>");
            ReplicaHolder results = new ReplicaHolder();
            // "PO=Wing" keeps the two Wing members in file order, and the result arrives through
            // the holder.
            Assert.Equal("OK", service.queryPOMembers(Token, new SelectExpression("PO=Wing"), results).getStatus());
            Assert.Equal(new[] { "User,PO,Role", "alice,Wing,Owner", "bob,Wing,Designer" }, Rows(results.getValue()));
            Identifier alice = new Identifier();
            // The Identifier carries the user name as bytes. A lookup by user returns every PO
            // that user belongs to, here Wing and Cockpit.
            alice.setIdentifier(com.ms.vjsharp.lang.StringImpl.getBytes("alice"));
            Replica data = new Replica("Data");
            Assert.Equal("OK", service.getPOMembersInformation(Token, alice, data).getStatus());
            Assert.Equal(new[] { "User,PO,Role", "alice,Wing,Owner", "alice,Cockpit,Reviewer" }, Rows(data));
            // A token that is not an open session of the server fails both operations and returns nothing.
            SessionToken bad = new SessionToken("S-9999");
            ReplicaHolder none = new ReplicaHolder();
            Assert.Equal("Failed: unknown session token", service.queryPOMembers(bad, new SelectExpression("PO=Wing"), none).getStatus());
            // On failure the holder stays unset.
            Assert.Null(none.getValue());
            Replica untouched = new Replica("Data");
            Assert.Equal("Failed: unknown session token", service.getPOMembersInformation(bad, alice, untouched).getStatus());
            Assert.Equal(0, untouched.getClasses().getCount());
        }
    }
}
