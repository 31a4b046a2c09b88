/*
 * Drives the web-service engine against a repository held in a temporary XML file. Each test
 * builds a current session whose environment names the engine, maps adapter A to the service
 * "Repository" and points that service at the file. It then registers or withholds a session token
 * for the adapter before calling the engine. Results come back in a ReplicaHolder, which Rows
 * flattens into header and value lines so whole tables can be compared at once. The tests cover
 * token gating, environment and type lists, attribute modes, expansion depth, documents, failure
 * messages and trace output.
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
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.controler;
using com.quavanex.PPRNBregistry.services.register;
using com.quavanex.PPRNPEWS.wscontroler;
using Xunit;

namespace Tests005
{
    public class EngineTests
    {
        /// <summary>
        /// The repository accepts only the token T-1. Design has an ID and Plant has none, and Part
        /// has an ID and Document has none, so the id lists show the ID where one is given and the
        /// name otherwise. Labels use the package alias and the class name. Site is defined for
        /// READ only, and P2 and P3 have no Site value.
        /// </summary>
        private const string Repository = @"<Repository><Session Token='T-1'/>
            <Package Name='Design' ID='ENV-D' Alias='Design office'>
              <Class Name='Part' ID='PLM-PART'>
                <Attribute Name='Name' Type='String'/><Attribute Name='Revision' Type='Integer'/><Attribute Name='Site' Type='String' Modes='READ'/>
                <Mask Name='Short' Attributes='Name,Revision'/>
                <Object ID='P1' Name='Wing' Revision='3' Site='Nantes'/><Object ID='P2' Name='Flap' Revision='1'/><Object ID='P3' Name='Hinge' Revision='2'/>
              </Class>
              <Class Name='Document'><Attribute Name='Name' Type='String'/>
                <Object ID='D1' Name='Spec'><Document URL='http://docs/D1.txt'>Two flaps.</Document></Object>
              </Class>
            </Package>
            <Package Name='Plant' Alias='Manufacturing'/>
            <Relation Name='Contains' From='P1' To='P2'/><Relation Name='Contains' From='P2' To='P3'/><Relation Name='Documents' From='P1' To='D1'/>
            </Repository>";

        /// <summary> A current session whose adapter A goes to service "Repository" over the data file (extra "key=value" entries added). </summary>
        private static CATSession Session(string iData, params string[] iEnv)
        {
            // Each call writes a new file, so every session reads its own copy of the data.
            string file = Path.Combine(Path.GetTempPath(), "repository-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, iData);
            Dictionary<string, string> env = new Dictionary<string, string> {
                { "PPRWSEngine", "com.quavanex.PPRNPEWS.wscontroler.PPRWServiceEngine" }, { "PPRAdapterService.A", "Repository" },
                { "CATService.Repository", "com.quavanex.pprgenericws.PPRGenericServicesImpl" }, { "PPRRepositoryFile", file } };
            // Splits at the first '=' only: "PPRAdapterService.B=Gone" gives the key
            // PPRAdapterService.B and the value Gone. A key that is already present replaces the
            // default.
            foreach (string e in iEnv) env[e.Split('=')[0]] = e.Substring(e.IndexOf('=') + 1);
            CATSession session = new CATSession(new CATEnvironment(env));
            // Becomes the current session, and a later call replaces it; a test that builds a
            // second session must set its own back before going on.
            CATSession.setCurrentSession(session);
            return session;
        }

        private static PPRWServiceEngine Engine() { return (PPRWServiceEngine)PPREngineControler.getPPRWSEngine(); }

        /// <summary>
        /// Builds for example "P1?adapter=A&amp;type=Part"; the adapter in the UID decides which
        /// service mapping and which token are used.
        /// </summary>
        private static PortalUID Uid(string iID, string iAdapter = "A") { return PortalUID.getPortalUID(iID + "?adapter=" + iAdapter + "&type=Part"); }

        /// <summary> Each table of the replica: its name and column names, then each row, comma-separated. </summary>
        private static string[] Rows(ReplicaHolder iHolder)
        {
            List<string> rows = new List<string>();
            ClassDefSet classes = iHolder.getValue().getClasses();
            for (int c = 0; c < classes.getCount(); c++)
            {
                ClassDef t = classes.getItem(c);
                IEnumerable<int> columns = Enumerable.Range(0, t.getAttributes().getCount());
                rows.Add(t.getName() + ":" + string.Join(",", columns.Select(i => t.getAttributes().getItem(i).getName())));
                // string.Join writes a null value as empty, so an object without a Site ends its
                // row with a comma, as in "P2,Flap,1,".
                rows.AddRange(Enumerable.Range(0, t.getInstances().getCount()).Select(r => string.Join(",", columns.Select(i => t.getInstances().getItem(r).getValue(i)))));
            }
            return rows.ToArray();
        }

        [Fact]
        public void J35_RepositoryRequestsThroughTheAdaptersServiceOnceItHasAToken()
        {
            CATSession session = Session(Repository);
            PPRWServiceEngine engine = Engine();
            ReplicaHolder holder = new ReplicaHolder();
            // Without a token nothing is asked.
            engine.getObjectProperties(session, Uid("P1"), "Short", holder);
            Assert.Null(holder.getValue());
            Assert.Empty(engine.getEnvironmentList(session, "A").getIds());

            // T-1 matches the repository's Session Token, so requests are answered from here on.
            WSRegisterManager.getRegisterManager(session).registerSessionToken("A", new SessionToken("T-1"));
            engine.getObjectProperties(session, Uid("P1"), "Short", holder);
            Assert.Equal(new[] { "Part:UID,Name,Revision", "P1,Wing,3" }, Rows(holder));
            engine.getObjectsProperties(session, new[] { Uid("P3"), Uid("P1") }, "Short", holder);
            // Rows follow the order of the requested UIDs, P3 before P1, not the order in the
            // repository.
            Assert.Equal(new[] { "Part:UID,Name,Revision", "P3,Hinge,2", "P1,Wing,3" }, Rows(holder));

            Assert.Equal(new[] { "ENV-D", "Plant" }, engine.getEnvironmentList(session, "A").getIds());
            Assert.Equal(new[] { "Design office", "Manufacturing" }, engine.getEnvironmentList(session, "A").getLabels());
            Assert.Equal(new[] { "PLM-PART", "Document" }, engine.getTypeList(session, "A", "ENV-D").getIds());
            Assert.Equal(new[] { "Part", "Document" }, engine.getTypeList(session, "A", "ENV-D").getLabels());
            // Attribute definitions default to the QUERY mode: Site is defined for READ only.
            engine.getAttributesDefinition(session, "A", "ENV-D", "PLM-PART", null, holder);
            // Attribute definitions have no UID column, unlike object properties.
            Assert.Equal(new[] { "Part:Name,Revision" }, Rows(holder));
            engine.getAttributesDefinition(session, "A", "ENV-D", "PLM-PART", new com.quavanex.pprgenericws.ModeClause("READ"), holder);
            Assert.Equal(new[] { "Part:Name,Revision,Site" }, Rows(holder));

            // The last two arguments give levels 0 to 2. P1 contains P2, which contains P3, so
            // both come back; with 1 only P2 does. No mask is given, so every Part attribute, Site
            // included, becomes a column.
            engine.expandObject(session, Uid("P1"), "Contains", null, 0, 2, holder);
            Assert.Equal(new[] { "Part:UID,Name,Revision,Site", "P2,Flap,1,", "P3,Hinge,2," }, Rows(holder));
            engine.expandObject(session, Uid("P1"), "Contains", null, 0, 1, holder);
            Assert.Equal(new[] { "Part:UID,Name,Revision,Site", "P2,Flap,1," }, Rows(holder));

            // The stream is cast through Array to byte[] so it can be decoded. The text and the
            // URL come from D1's Document element.
            Assert.Equal("Two flaps.", System.Text.Encoding.UTF8.GetString((byte[])(Array)engine.getDocumentStream(session, Uid("D1"))));
            Assert.Equal("http://docs/D1.txt", engine.getDocumentURL(session, Uid("D1")));
        }

        [Fact]
        public void AFailedStatusBecomesTheEnginesErrorWithTheStatusAsKey()
        {
            CATSession session = Session(Repository);
            PPRWServiceEngine engine = Engine();
            WSRegisterManager.getRegisterManager(session).registerSessionToken("A", new SessionToken("T-1"));
            ReplicaHolder holder = new ReplicaHolder();
            // The message id is "Failed: " followed by the repository's status text, which here
            // quotes the whole UID string.
            Assert.Equal("Failed: unknown object P9?adapter=A&type=Part",
                Assert.Throws<CATPPRCtrlError>(() => engine.getObjectProperties(session, Uid("P9"), "Short", holder)).getMsgId());
            Assert.Equal("Failed: unknown mask Long for Part",
                Assert.Throws<CATPPRCtrlError>(() => engine.getObjectsProperties(session, new[] { Uid("P1") }, "Long", holder)).getMsgId());
            // The overload without a holder fails the same way.
            Assert.Equal("Failed: unknown object P9?adapter=A&type=Part",
                Assert.Throws<CATPPRCtrlError>(() => engine.getObjectProperties(session, Uid("P9"), "Short")).getMsgId());
            // No request in this test has succeeded, so the holder was never filled.
            Assert.Null(holder.getValue());
            // A token the repository does not know fails every request.
            WSRegisterManager.getRegisterManager(session).registerSessionToken("A", new SessionToken("T-2"));
            Assert.Equal("Failed: unknown session token",
                Assert.Throws<CATPPRCtrlError>(() => engine.getAttributesDefinition(session, "A", "ENV-D", "PLM-PART", null, holder)).getMsgId());
            // Operations that don't read the status answer nothing: an unknown environment gives no types.
            WSRegisterManager.getRegisterManager(session).registerSessionToken("A", new SessionToken("T-1"));
            Assert.Null(engine.getTypes(session, "A", "Nowhere"));
            Assert.Empty(engine.getTypeList(session, "A", "Nowhere").getIds());
            // P1 is a Part with no Document element, so it has no URL and an empty stream.
            Assert.Null(engine.getDocumentURL(session, Uid("P1")));
            Assert.Empty(engine.getDocumentStream(session, Uid("P1")));
        }

        [Fact]
        public void UnknownAdapterMissingServiceAndUnreadableRepository()
        {
            // B is mapped to a service name that no CATService entry defines, and X has no mapping
            // at all.
            CATSession session = Session(Repository, "PPRAdapterService.B=Gone");
            PPRWServiceEngine engine = Engine();
            // All three adapters get a token, so only the service mapping decides the outcome.
            foreach (string adapter in new[] { "A", "B", "X" })
                WSRegisterManager.getRegisterManager(session).registerSessionToken(adapter, new SessionToken("T-1"));
            ReplicaHolder holder = new ReplicaHolder();
            // An adapter without a service name asks nothing; tokens belong to the session that registered them.
            engine.getObjectProperties(session, Uid("P1", "X"), "Short", holder);
            Assert.Null(holder.getValue());
            // Session(...) builds a second session. It has no token and becomes the current
            // session.
            Assert.Empty(engine.getEnvironmentList(Session(Repository), "A").getIds());
            // A service name no service answers to: the engine's error, or an empty list where the engine checks the proxy.
            CATSession.setCurrentSession(session);
            // The original session was made current again above, so these calls run where the
            // tokens are registered.
            Assert.Equal("MsgWebService_error", Assert.Throws<CATPPRCtrlError>(() => engine.getObjectProperties(session, Uid("P1", "B"), "Short", holder)).getMsgId());
            Assert.Equal("MsgWebService_error", Assert.Throws<CATPPRCtrlError>(() => engine.getDomain(session, "B")).getMsgId());
            Assert.Empty(engine.getEnvironmentList(session, "B").getIds());
            // A repository that can't be read is a service failure, wrapped in the engine's error.
            File.Delete(session.getEnv().getValue("PPRRepositoryFile", null));
            // With the file deleted, environment and domain requests report get_env_error. Object
            // requests carry the service's own message, which begins "getObject error repository
            // data file".
            Assert.Equal("get_env_error", Assert.Throws<CATPPRCtrlError>(() => engine.getEnvironmentList(session, "A")).getMsgId());
            Assert.StartsWith("getObject error repository data file", Assert.Throws<CATPPRCtrlError>(() => engine.getObjectProperties(session, Uid("P1"), "Short", holder)).getMsgId());
            Assert.Equal("get_env_error", Assert.Throws<CATPPRCtrlError>(() => engine.getDomain(session, "A")).getMsgId());
        }

        [Fact]
        public void TracesTellWhetherThereIsATokenNeverTheToken()
        {
            CATSession session = Session(Repository);
            WSRegisterManager.getRegisterManager(session).registerSessionToken("A", new SessionToken("T-7"));
            TextWriter stderr = Console.Error;
            StringWriter traces = new StringWriter();
            // Tracing is switched on through the process environment and stderr is captured. The
            // finally block restores both, so later tests neither trace nor write into this
            // writer.
            Environment.SetEnvironmentVariable("CATJSyTrace", "1");
            Console.SetError(traces);
            try
            {
                Engine().getDocumentStream(session, Uid("D1"));
                Engine().expandObject(session, Uid("P1"), "Contains", null, 0, 1);
            }
            finally { Console.SetError(stderr); Environment.SetEnvironmentVariable("CATJSyTrace", null); }
            // The trace records only whether a token is present; the token text T-7 must not
            // appear.
            Assert.Contains("sessionToken null?=false", traces.ToString());
            Assert.DoesNotContain("T-7", traces.ToString());
        }

        [Fact]
        public void SeveralObjectsGoToTheFirstObjectsAdapterOnly()
        {
            // B maps to the same service, but only A has a token.
            CATSession session = Session(Repository, "PPRAdapterService.B=Repository");
            PPRWServiceEngine engine = Engine();
            WSRegisterManager.getRegisterManager(session).registerSessionToken("A", new SessionToken("T-1"));
            ReplicaHolder holder = new ReplicaHolder();
            // Objects of another adapter are left out of the request.
            engine.getObjectsProperties(session, new[] { Uid("P1"), Uid("P2", "B"), Uid("P3") }, "Short", holder);
            // The request uses A, the adapter of the first UID, so only P1 and P3 come back, in
            // the order they were given.
            Assert.Equal(new[] { "Part:UID,Name,Revision", "P1,Wing,3", "P3,Hinge,2" }, Rows(holder));
            // The first object's adapter has no token: nothing is asked, even for the objects of A.
            ReplicaHolder none = new ReplicaHolder();
            engine.getObjectsProperties(session, new[] { Uid("P2", "B"), Uid("P1") }, "Short", none);
            Assert.Null(none.getValue());
        }
    }
}
