/*
 * Checks the replica helpers built on the engine. A current session over a temporary Parts file,
 * with a token for adapter A, yields a replica of Part objects. checkReplicaClasses then adds an
 * _AllModel_ table that holds column type codes and sort states. PPRReplicaSortServices reorders
 * the Part table and records the direction there, and the conversions turn a table into a
 * WSDatasResultSet. Table and Rows flatten both into comparable strings, with dates written as
 * yyyy-MM-dd. The last test reads SSO credentials from a session entry as XML and as a Hashtable.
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
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.controler;
using com.quavanex.PPRNBregistry.controler.interfaces.type;
using com.quavanex.PPRNBregistry.services.register;
using com.quavanex.PPRNPEWS.process.method;
using com.quavanex.PPRNPEWS.sso;
using com.quavanex.PPRNPEWS.utils;
using com.quavanex.PPRNPEWS.wscontroler;
using Xunit;

namespace Tests005
{
    public class ReplicaSsoTests
    {
        /// <summary>
        /// The Revision values 3, 9 and 10 order differently as numbers and as text, and Name mixes
        /// lower case (flap) with capitals, so the sort tests can tell both apart.
        /// </summary>
        private const string Parts = @"<Repository><Session Token='T-1'/><Package Name='Design'><Class Name='Part'>
            <Attribute Name='Name' Type='String'/><Attribute Name='Revision' Type='Integer'/><Attribute Name='Modified' Type='Date'/><Attribute Name='Owner' Type='String'/>
            <Mask Name='All' Attributes='Name,Revision,Modified,Owner'/>
            <Object ID='P1' Name='Wing' Revision='3' Modified='2024-03-01' Owner='alice'/><Object ID='P2' Name='flap' Revision='10' Modified='2024-02-11' Owner='bob'/>
            <Object ID='P3' Name='Hinge' Revision='9' Modified='2024-01-20' Owner='bob'/></Class></Package></Repository>";

        /// <summary> A current session: adapter A goes to service "Repository" over the Parts file, plus the given "key=value" entries. </summary>
        private static CATSession Session(params string[] iEnv)
        {
            string file = Path.Combine(Path.GetTempPath(), "repository-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, Parts);
            Dictionary<string, string> env = new Dictionary<string, string> {
                { "PPRWSEngine", "com.quavanex.PPRNPEWS.wscontroler.PPRWServiceEngine" }, { "PPRAdapterService.A", "Repository" },
                { "CATService.Repository", "com.quavanex.pprgenericws.PPRGenericServicesImpl" }, { "PPRRepositoryFile", file } };
            // The key runs up to the first '=' and the value is everything after it, so a value
            // may itself hold ':' and '<'.
            foreach (string e in iEnv) env[e.Substring(0, e.IndexOf('='))] = e.Substring(e.IndexOf('=') + 1);
            CATSession session = new CATSession(new CATEnvironment(env));
            CATSession.setCurrentSession(session);
            // Registers T-1, the repository's token, for A, so every session built here can ask
            // for data.
            WSRegisterManager.getRegisterManager(session).registerSessionToken("A", new SessionToken("T-1"));
            return session;
        }

        private static PortalUID Uid(string iID) { return PortalUID.getPortalUID(iID + "?adapter=A&type=Part"); }

        private static string Cell(object iValue)
        {
            // A Date is written as its UTC calendar day, taken from epoch milliseconds. Any other
            // value is concatenated onto "", which writes null as empty.
            return iValue is java.util.Date d ? DateTimeOffset.FromUnixTimeMilliseconds(d.getTime()).ToString("yyyy-MM-dd") : "" + iValue;
        }

        /// <summary> A table: its name and column names, then each row, comma-separated. </summary>
        private static string[] Table(ReplicaHolder iHolder, string iName)
        {
            ClassDef t = iHolder.getValue().getClasses().getItem(iName);
            IEnumerable<int> columns = Enumerable.Range(0, t.getAttributes().getCount());
            return new[] { iName + ":" + string.Join(",", columns.Select(i => t.getAttributes().getItem(i).getName())) }
                .Concat(Enumerable.Range(0, t.getInstances().getCount()).Select(r => string.Join(",", columns.Select(i => Cell(t.getInstances().getItem(r).getValue(i)))))).ToArray();
        }

        /// <summary>
        /// Casts each element of the Vector in index order.
        /// </summary>
        private static IEnumerable<T> Items<T>(java.util.Vector iVector) { return Enumerable.Range(0, iVector.size()).Select(i => (T)iVector.elementAt(i)); }

        private static string[] Rows(WSDatasResultSet iSet)
        {
            // The first line lists each column as name:typecode, for example Revision:1; then
            // comes one line per row.
            return new[] { string.Join(",", Items<WSColumnDefinition>(iSet.getColumns()).Select(c => c.getName() + ":" + c.getType())) }
                .Concat(Items<object[]>(iSet.getRows()).Select(r => string.Join(",", r.Select(Cell)))).ToArray();
        }

        [Fact]
        public void J38_ObjectsReplicaTypedSortedUpAndDownCleanedAndConverted()
        {
            CATSession session = Session();
            ReplicaHolder holder = new ReplicaHolder();
            ((PPRWServiceEngine)PPREngineControler.getPPRWSEngine()).getObjectsProperties(session, new[] { Uid("P1"), Uid("P2"), Uid("P3") }, "All", holder);
            // Adds the _AllModel_ table for Part. Its first row gives the type codes 0 for UID and
            // Name, 1 for the Integer Revision, 10 for the Date and 11 for Owner. Its second row
            // holds one sort state per column, all 0 before any sort.
            PPRReplicaServices.checkReplicaClasses(holder, "Part");
            // The model: column type codes, then the sort state.
            Assert.Equal(new[] { "_AllModel_:UID,Name,Revision,Modified,Owner", "0,0,1,10,11", "0,0,0,0,0" }, Table(holder, "_AllModel_"));

            Replica before = holder.getValue();
            // Ascending on Revision compares numbers (3, 9, 10), so P2 comes last, and the sort
            // row marks Revision with 1.
            new PPRReplicaSortServices(holder, "Part").sort("Revision", true);
            Assert.Equal(new[] { "Part:UID,Name,Revision,Modified,Owner", "P1,Wing,3,2024-03-01,alice", "P3,Hinge,9,2024-01-20,bob", "P2,flap,10,2024-02-11,bob" }, Table(holder, "Part"));
            Assert.Equal("0,0,1,0,0", Table(holder, "_AllModel_")[2]);
            // The replica held before the sort has no classes left, while the holder now has a
            // Part table, so the sorted table sits in a different replica.
            Assert.Equal(0, before.getClasses().getCount());
            // Descending on Modified gives 03-01, 02-11, 01-20, that is P1, P2, P3. That column's
            // state becomes 2 and Revision goes back to 0.
            new PPRReplicaSortServices(holder, "Part").sort("Modified", false);
            Assert.Equal(new[] { "P1", "P2", "P3" }, Table(holder, "Part").Skip(1).Select(r => r.Split(',')[0]));
            Assert.Equal("0,0,0,2,0", Table(holder, "_AllModel_")[2]);

            ConvertDataSetToWSDatas method = new ConvertDataSetToWSDatas();
            // Takes the holder and the table name. The first result is the converted table: its
            // header carries the type codes and its rows keep the order of the last sort.
            method.run(new object[] { holder, "Part" });
            Assert.Equal(new[] { "UID:0,Name:0,Revision:1,Modified:10,Owner:11", "P1,Wing,3,2024-03-01,alice", "P2,flap,10,2024-02-11,bob", "P3,Hinge,9,2024-01-20,bob" },
                Rows((WSDatasResultSet)method.getResults()[0]));
        }

        [Fact]
        public void ColumnTypesPeopleRulesAndTheModelKeptOrMarkedWithTheCriteriaSort()
        {
            // A replica built by hand without a UID column; ENOPeople and USER_ATTRIBUTE serve as
            // the classes of class-typed attributes.
            Replica replica = new Replica("R");
            ClassDef people = replica.createClassDef("ENOPeople"), users = replica.createClassDef("USER_ATTRIBUTE");
            ClassDef t = replica.createClassDef("Part");
            t.getAttributes().add(new AttributeDef("OwnerName", AttributeType.String));
            t.getAttributes().add(new AttributeDef("owner", AttributeType.String));
            t.getAttributes().add(new AttributeDef("PartC_RESPONSIBLE", AttributeType.String));
            t.getAttributes().add(new AttributeDef("idDesigner", people));
            t.getAttributes().add(new AttributeDef("Designer", people));
            t.getAttributes().add(new AttributeDef("Approver", users));
            t.getAttributes().add(new AttributeDef("Note", (AttributeType)null));
            ReplicaHolder holder = new ReplicaHolder();
            holder.setValue(replica);
            // The criteria sort, Designer descending, is recorded in the new model as state 2 on
            // the fifth column.
            PPRReplicaServices.checkReplicaClasses(holder, "Part", new PPRCriteriaSort("Designer", false));
            // The type row gives 11 to OwnerName, PartC_RESPONSIBLE, idDesigner and Approver, and
            // 0 to owner, Designer and the untyped Note.
            Assert.Equal(new[] { "11,0,11,11,0,11,0", "0,0,0,0,2,0,0" }, Table(holder, "_AllModel_").Skip(1));
            // A model already there is kept; a missing table gets none.
            t.getAttributes().add(new AttributeDef("Count", AttributeType.Integer));
            // Count is added to Part after the model exists; checking again keeps the model at its
            // 7 columns instead of rebuilding it.
            PPRReplicaServices.checkReplicaModels(holder, "Part", null);
            Assert.Equal(7, replica.getClasses().getItem("_AllModel_").getAttributes().getCount());
            ReplicaHolder other = new ReplicaHolder();
            other.setValue(new Replica("R"));
            PPRReplicaServices.checkReplicaModels(other, "Part", null);
            // This replica has no Part table, so no model is added.
            Assert.Equal(0, other.getValue().getClasses().getCount());
        }

        [Fact]
        public void SortIgnoresCaseSkipsTheSameDirectionAndConversionPicksTheTable()
        {
            CATSession session = Session();
            ReplicaHolder holder = new ReplicaHolder();
            ((PPRWServiceEngine)PPREngineControler.getPPRWSEngine()).getObjectsProperties(session, new[] { Uid("P1"), Uid("P2"), Uid("P3") }, "All", holder);
            PPRReplicaServices.checkReplicaClasses(holder, "Part");
            new PPRReplicaSortServices(holder, "Part").sort("Name", true);
            // Case is ignored (flap, Hinge, Wing), which gives P2, P3, P1.
            Assert.Equal(new[] { "P2", "P3", "P1" }, Table(holder, "Part").Skip(1).Select(r => r.Split(',')[0]));
            // Asking the recorded direction again leaves the replica as it is.
            Replica sorted = holder.getValue();
            new PPRReplicaSortServices(holder, "Part").sort("Name", true);
            Assert.Same(sorted, holder.getValue());
            // The replica holds just Part and its model.
            Assert.Equal(2, sorted.getClasses().getCount());
            // Without a table name the first class that is not the model is converted; an unknown table gives none.
            Assert.Equal("UID:0,Name:0,Revision:1,Modified:10,Owner:11", Rows(WSDatasConvertor.convertFrom(holder, null))[0]);
            Assert.Null(WSDatasConvertor.convertFrom(holder, "Tool"));
            // Without a holder, getObjectProperties returns the converted table directly, with the
            // same header as the replica conversion.
            Assert.Equal(new[] { "UID:0,Name:0,Revision:1,Modified:10,Owner:11", "P1,Wing,3,2024-03-01,alice" },
                Rows(((PPRWServiceEngine)PPREngineControler.getPPRWSEngine()).getObjectProperties(session, Uid("P1"), "All")));
        }

        [Fact]
        public void J39_SsoCredentialsAsXmlAndAsATable()
        {
            // The entry for adapter A and service Repository holds the user and the password as
            // "jdoe:s<3:t". Only the first ':' separates them, so the password keeps its colon.
            CATSession session = Session("SSOCredential.A.Repository=jdoe:s<3:t");
            CATTrace trace = new CATTrace("J39");
            // In the XML form the '<' of the password is written as &lt;.
            Assert.Equal("<SSOCredentials><SSOCredential Name=\"UserName\" Value=\"jdoe\"/><SSOCredential Name=\"Password\" Value=\"s&lt;3:t\"/></SSOCredentials>",
                PrereqOnSSO.retreiveSSOCredentialAsXml(trace, session, "A", "Repository"));
            java.util.Hashtable table = PrereqOnSSO.retreiveSSOCredentialAsHashtable(trace, session, "A", "Repository");
            // Two entries, UserName and Password, with the password not escaped.
            Assert.Equal(2, table.size());
            Assert.Equal("jdoe", table.get("UserName"));
            Assert.Equal("s<3:t", table.get("Password"));
            // A service with no credential entry gives an empty string, not null.
            Assert.Equal("", PrereqOnSSO.retreiveSSOCredentialAsXml(trace, session, "A", "Other"));
        }
    }
}
