/*
 * Exercises the static action registry and process list. Actions are registered per object type,
 * then removed, reset and offered for objects of the given types. Process XML files in a folder
 * are picked by file-name prefix and registered under All. The registry is also saved to and
 * loaded from an XML file. Each test gets a cleared registry from the constructor and its own
 * temporary folder, and it points the static path and prefix fields at that folder before reading
 * or writing.
 */
using System;
using System.IO;
using System.Linq;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNPEWebSrvRegistry;
using Xunit;

namespace Tests002
{
    // One class: the registry, process list and registry file are static.
    public class RegistryTests
    {
        private readonly PPRProcessServices _svc = PPRProcessServices.getPPRProcessServices();
        private readonly string _dir = Directory.CreateTempSubdirectory("ppr").FullName;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with all actions
        /// cleared. The process list and the static paths are not reset here, so each test that
        /// uses them sets them itself.
        /// </summary>
        public RegistryTests() { _svc.resetAllActions(); }

        /// <summary>
        /// For id b this gives name Nb, alias Ab and description Db, which prints as "PPR_Process[
        /// Nb , b , Ab]".
        /// </summary>
        private static PPR_Process P(string id) { return new PPR_Process("N" + id, id, "A" + id, "D" + id); }

        private static PortalUID Uid(string type) { return PortalUID.getPortalUID("obj?type=" + type); }

        private static object[] Items(java.util.Vector v)
        {
            object[] items = new object[v.size()];
            v.copyInto(items);
            return items;
        }

        private string[] Offered(params string[] types)
        {
            // Passes a null first argument. The offered ids come back in the order of the given
            // UIDs, with each type's actions in registration order.
            return Items(_svc.getActionsOn(null, types.Select(Uid).ToArray())).Cast<PPR_Process>().Select(p => p.getID()).ToArray();
        }

        /// <summary>
        /// Looks up the type's action Vector; a type with no entry would make Items fail.
        /// </summary>
        private PPR_Process[] Registered(string type) { return Items((java.util.Vector)_svc.getListOfRegisteredActions().get(type)).Cast<PPR_Process>().ToArray(); }

        /// <summary>
        /// Uses the id field, where Offered uses getID().
        /// </summary>
        private string[] Ids(string type) { return Registered(type).Select(p => p.id).ToArray(); }

        [Fact]
        public void J32_ActionsRegisteredRemovedResetAndOfferedOnObjectsOfAType()
        {
            PPR_Process a = P("a"), b = P("b");
            _svc.registerActions("Part", new[] { a, b });
            _svc.registerActions("Doc", new[] { P("c") });
            Assert.Equal(new[] { "a", "b", "c" }, Offered("Part", "Doc"));
            _svc.removeActions("Part", new[] { a });
            Assert.Equal(new[] { "b" }, Offered("Part"));
            // resetActions clears Doc's actions, but Doc stays a registered type, as the type list
            // below shows.
            _svc.resetActions("Doc");
            Assert.Empty(Offered("Doc"));
            Assert.Equal(new[] { "Doc", "Part" }, Items(_svc.getListOfRegisteredTypes()).Cast<string>().OrderBy(s => s));
        }

        [Fact]
        public void J33_MainRegistersTheProcessFilesWithThePrefixUnderAll()
        {
            File.WriteAllText(Path.Combine(_dir, "PPR_one.xml"), "<PPR_Process name=\"One\" id=\"svc1\" alias=\"First\" description=\"d\">\n  <monostep stepname=\"s\" inputname=\"in\" inputtype=\"String\"/>\n</PPR_Process>");
            // Only the two files starting with PPR_ are read and other.xml is skipped; PPR_two.xml
            // has no step.
            File.WriteAllText(Path.Combine(_dir, "PPR_two.xml"), "<PPR_Process name=\"Two\" id=\"svc2\" alias=\"Second\"/>");
            File.WriteAllText(Path.Combine(_dir, "other.xml"), "<PPR_Process name=\"Other\" id=\"svc3\"/>");
            PPRProcessServices.theprocesspath = _dir;
            PPRProcessServices.prefix = "PPR_";
            _svc.resetProcessList();
            // main registers every process in the list under the type All.
            PPRProcessServices.main(new string[0]);
            Assert.Equal(new[] { "svc1", "svc2" }, Ids("All").OrderBy(s => s));
            PPR_Process one = _svc.getProcessList().Single(p => p.id == "svc1");
            // A process with a step prints monostep, then its name, id and alias, then its step
            // name, input name and input type.
            Assert.Equal("PPR_Process[ monostep One , svc1 , First / s - in - String]", one.ToString());
        }

        [Fact]
        public void J34_RegistrySavedAndLoadedBackAlsoThroughTheOtherMain()
        {
            PPRProcessDataRegAccess.regpath = _dir;
            PPRProcessDataRegAccess.regname = "registry.xml";
            // The seven-argument constructor makes a process with one step.
            _svc.registerActions("Part", new[] { new PPR_Process("One", "svc1", "First", "d", "s", "in", "String"), P("b") });
            // Doc has no actions but is a registered type, so it comes back with an empty list.
            _svc.registerType("Doc");
            _svc.SaveActionRegistry();
            _svc.resetAllActions();
            // Loading after resetAllActions restores both types and the order of Part's actions.
            _svc.LoadFromActionRegistry();
            Assert.Equal(new[] { "svc1", "b" }, Ids("Part"));
            Assert.Empty(Ids("Doc"));
            Assert.Equal("PPR_Process[ monostep One , svc1 , First / s - in - String]", Registered("Part")[0].ToString());
            StringWriter output = new StringWriter();
            TextWriter saved = Console.Out;
            Console.SetOut(output);
            try { PPRProcessDataRegAccess.main(new string[0]); }
            finally { Console.SetOut(saved); }
            // The other main prints one line per registered action as type and process; Doc has no
            // actions, so it prints nothing.
            Assert.Equal(new[] { "Part PPR_Process[ monostep One , svc1 , First / s - in - String]", "Part PPR_Process[ Nb , b , Ab]" },
                output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void ProcessesWrittenAsXMLReadBackWithTheirStepAndSpecialCharacters()
        {
            // The alias and description hold '&', quotes and angle brackets.
            PPR_Process one = new PPR_Process("One", "svc1", "A & B", "Say \"<hi>\"", "s", "in", "String");
            File.WriteAllText(Path.Combine(_dir, "one.xml"), one.toXML());
            File.WriteAllText(Path.Combine(_dir, "two.xml"), P("b").toXML());
            var builder = javax.xml.parsers.DocumentBuilderFactory.newInstance().newDocumentBuilder();
            PPR_Process back = new PPR_Process(builder.parse(Path.Combine(_dir, "one.xml")).getDocumentElement());
            // The description is not part of ToString, so it is compared as well.
            Assert.Equal(one.ToString() + one.description, back.ToString() + back.description);
            // A process written without a step reads back with monostep false.
            Assert.False(new PPR_Process(builder.parse(Path.Combine(_dir, "two.xml")).getDocumentElement()).monostep);

            PPRProcessDataRegAccess.regpath = _dir;
            PPRProcessDataRegAccess.regname = "registry.xml";
            _svc.registerActions("Part", new[] { one });
            _svc.SaveActionRegistry();
            _svc.LoadFromActionRegistry();
            // The same characters survive a save and load of the registry file.
            Assert.Equal("A & B/Say \"<hi>\"", Registered("Part")[0].alias + "/" + Registered("Part")[0].description);
        }

        [Fact]
        public void OffersEachListedTypesActionsAndNothingForUnknownTypes()
        {
            _svc.registerActions("Part", new[] { P("a") });
            _svc.registerActions("All", new[] { P("x") });
            // Part is listed twice and is offered twice. Tool has no entry and gives nothing, and
            // the actions under All are not added for these types.
            Assert.Equal(new[] { "a", "a" }, Offered("Part", "Tool", "Part"));
        }

        [Fact]
        public void RegistryKeepsDuplicatesRemovesFirstMatchAndKeepsTypesOnReset()
        {
            PPR_Process a = P("a");
            _svc.registerActions("Part", new[] { a, P("b"), a });
            // Removal takes out only the first a. The new P("b") has the same fields as the
            // registered b but is not removed, which leaves b and then the second a.
            _svc.removeActions("Part", new[] { a, P("b") });
            Assert.Equal(new[] { "b", "a" }, Ids("Part"));
            _svc.removeActions("Tool", new[] { a });
            // Removing from a type without actions leaves Tool with an empty list rather than no
            // entry.
            Assert.Empty(Ids("Tool"));
            _svc.registerType("Part");
            // registerType kept Part's actions, and resetActions with null clears nothing.
            _svc.resetActions(null);
            Assert.Equal(new[] { "b", "a" }, Ids("Part"));
            _svc.unregisterType("Part");
            // unregisterType removes the type's entry itself.
            Assert.Null(_svc.getListOfRegisteredActions().get("Part"));
        }

        [Fact]
        public void LoadReplacesTheRegistryAndTheProcessListIsReadOnceUntilReset()
        {
            PPRProcessDataRegAccess.regpath = _dir;
            PPRProcessDataRegAccess.regname = "registry.xml";
            _svc.registerActions("Part", new[] { P("a") });
            _svc.SaveActionRegistry();
            _svc.registerActions("Doc", new[] { P("b") });
            // Loading replaces the whole registry, so Doc, registered after the save, is gone.
            _svc.LoadFromActionRegistry();
            Assert.Null(_svc.getListOfRegisteredActions().get("Doc"));
            Assert.Equal(new[] { "a" }, Ids("Part"));

            PPRProcessServices.theprocesspath = _dir;
            PPRProcessServices.prefix = "p";
            // A PPR_Process root with two monostep children reads as not monostep, and with no
            // name attribute its name is null. p2.xml has another root element and gives no
            // process.
            File.WriteAllText(Path.Combine(_dir, "p1.xml"), "<PPR_Process id=\"one\"><monostep/><monostep/></PPR_Process>");
            File.WriteAllText(Path.Combine(_dir, "p2.xml"), "<Other id=\"two\"/>");
            _svc.resetProcessList();
            PPR_Process one = _svc.getProcessList().Single();
            Assert.True(one.id == "one" && one.name == null && !one.monostep);
            File.WriteAllText(Path.Combine(_dir, "p3.xml"), "<PPR_Process id=\"three\"/>");
            // The list was read once, so p3.xml, written later, is not seen until
            // resetProcessList.
            Assert.Same(one, _svc.getProcessList().Single());
            _svc.resetProcessList();
            // After the reset both p1 and p3 are read.
            Assert.Equal(2, _svc.getProcessList().Length);
        }
    }
}
