using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNPEWS.process.form;
using com.quavanex.PPRProcess;
using com.quavanex.PPRNUIQuery.criteria;
using Xunit;

namespace Tests007
{
    /// <summary> A portal over a temporary install folder (a command Host, an empty frame), then 007, 004, 005 and the framework;
    /// the repository file holds ann/pw (token T-1) and, in environment Design, parts P-1 Wing (revision 3, ann), P-2 Flap
    /// (bob), P-3 Wing tip (revision 5, ann) and document D-1; adapter ENOVIA's executor is the generic one. </summary>
    public class CriteriaPortal : TestsShared.SignedInPortal
    {
        /// <summary>
        /// "Wing*" matches P-1 Wing and P-3 Wing tip, giving 2. Owner ann holds P-1 and P-3, and
        /// P-2 has no revision.
        /// </summary>
        private const string Repository = "<Repository><Session Token='T-1' User='ann' Password='pw'/><Package Name='Design'>"
            + "<Class Name='Part'><Attribute Name='Name'/><Attribute Name='Revision' Type='Integer'/><Attribute Name='Owner'/>"
            + "<Object ID='P-1' Name='Wing' Revision='3' Owner='ann'/><Object ID='P-2' Name='Flap' Owner='bob'/><Object ID='P-3' Name='Wing tip' Revision='5' Owner='ann'/></Class>"
            + "<Class Name='Document'><Attribute Name='Title'/><Object ID='D-1' Title='Wing'/></Class></Package></Repository>";

        public CriteriaPortal(string iSavedQueries = null) : this(null, null, null, iSavedQueries) { }

        /// <summary> The same portal with another repository, more files in the install folder (relative path, content)
        /// and more environment entries. </summary>
        protected CriteriaPortal(string iRepository, IDictionary<string, string> iFiles, IDictionary<string, string> iEnv, string iSavedQueries = null)
            : base("com.quavanex.PPRNUIQuery", iRepository ?? Repository, iFiles, Env(iEnv, iSavedQueries)) { }

        private static IDictionary<string, string> Env(IDictionary<string, string> iEnv, string iSavedQueries)
        {
            var env = new Dictionary<string, string> {
                { "PPRQueryResultModel.ENOVIA", "com.quavanex.pprgenericws.PPRGenericQueryResultModel" },
                { "CATServer.CATPPRPersistencyQuery", "com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQueryServer" } };
            // Each portal gets a fresh saved-queries file unless one is given, so queries saved by
            // one portal are never seen by another.
            env["PPRPersistencyQueryFile"] = iSavedQueries ?? Path.Combine(Path.GetTempPath(), "saved-" + Guid.NewGuid().ToString("N") + ".xml");
            // The caller's entries are applied last, so they override the defaults.
            if (iEnv != null) foreach (var e in iEnv) env[e.Key] = e.Value;
            return env;
        }

        /// <summary> The sign-in command (J36) as ann, to its end. </summary>
        public new CriteriaPortal signIn()
        {
            // Hides the base method only to return this portal, so calls can be chained.
            base.signIn();
            return this;
        }

        /// <summary> The shipped view of a query process (e.g. PPRQueryProcess1) activated as a command and given adapter ENOVIA and
        /// the other parameters (name, value...), as the query tabs hand them; not started. </summary>
        public RunPPRProcessControler process(string iView, params object[] iParameters)
        {
            request("activate " + iView);
            RunPPRProcessControler runner = (RunPPRProcessControler)getWindow().getActiveCommand();
            java.util.Hashtable parameters = new java.util.Hashtable();
            // AdapterID is set first, so a pair with the same key in iParameters replaces it.
            parameters.put("AdapterID", "ENOVIA");
            // The parameters come as name and value pairs, so their number must be even.
            for (int i = 0; i < iParameters.Length; i += 2) parameters.put(iParameters[i], iParameters[i + 1]);
            runner.setParamList(parameters);
            return runner;
        }

        /// <summary> The form of the query process of that search type (1, 2, 4 or 6), started: its widget refuses the licence as
        /// its step builds it, and the test goes on behind the check. </summary>
        public T step<T>(int iSearchType, params object[] iParameters) where T : CATDialog
        {
            RunPPRProcessControler runner = process("PPRQueryProcess" + iSearchType, iParameters);
            // Starting throws at the licence check, so the form is taken from behind it.
            Assert.Throws<CATLicensingError>(() => runner.start(runner));
            T form = (T)behind(runner);
            // at() prefixes every widget path with this frame, so step must come before any at().
            _frame = form.getPath() + "/" + form.getName() + "/frame/";
            return form;
        }

        /// <summary> Behind the licence check of the step a process shows: the widget its view built before the check threw, given
        /// the properties the process hands the step and activated, as the step's renderer (JDialogRendererForm) goes on. </summary>
        public static CATDialog behind(RunPPRProcessControler iRunner)
        {
            JDialogRendererForm step = (JDialogRendererForm)iRunner._output;
            // The widget is found under appli/renderer by the step's xmlFile name.
            CATDialog widget = iRunner._frame.getChild("appli").getChild("renderer").getChild(step.xmlFile);
            for (java.util.Enumeration e = step.wigdetproperties.keys(); e.hasMoreElements();)
            {
                string name = (string)e.nextElement();
                object value = step.wigdetproperties.get(name);
                // Each property N calls setN with a parameter of the value's exact runtime type.
                widget.GetType().GetMethod("set" + name, new[] { value.GetType() }).Invoke(widget, new[] { value });
            }
            ((PPRActivateIF)widget).activate();
            return widget;
        }

        private string _frame;

        public string at(string iWidget, string iAction) { return request(_frame + iWidget + " " + iAction); }
    }

    public class CriteriaTests
    {
        [Fact]
        public void J42_TheSimpleFormComesUpAsItsProcessStepBuildsItsCriteriaFromEnvironmentTypeAndTextAndCountsTheMatches()
        {
            CriteriaPortal portal = new CriteriaPortal().signIn();
            CriteriaZoneComponent form = portal.step<CriteriaZoneComponent>(1);
            portal.at("tfCriteria", "SetText Wing*");
            Assert.Contains("frame/wpfCount/lblCount (CATLabel) Title=\"2 object(s) found matching Wing*.\"", portal.at("btCount", "Activate"));
            PPRCriteria criteria = PPRCriteria.readCriteria(new java.io.StringReader(form.getSelectExpression().getValue()));
            Assert.Equal(new object[] { 1, "ENOVIA", "Design", "Part", "Wing*" },
                new object[] { criteria.getSearchType(), criteria.getAdapter(), criteria.getEnvironment(), criteria.getTypeName(), criteria.getSearchString() });
        }
    
        private static string[] Conditions(PPRCriteria iCriteria)
        {
            List<string> c = new List<string>();
            for (int i = 0; i < iCriteria.getNumConditions(); i++) c.Add(iCriteria.getConditionAttributeAt(i) + " " + iCriteria.getConditionOperatorAt(i) + " " + iCriteria.getConditionOperandAt(i));
            return c.ToArray();
        }

        private static string Count(int iCount, string iMatching) { return "wpfCount/lblCount (CATLabel) Title=\"" + iCount + " object(s) found matching " + iMatching + ".\""; }

        [Fact]
        public void TheConditionFormAddsUpdatesAndRemovesConditionsJoinedByAndOrAndAddsItsRootContextOnce()
        {
            CriteriaPortal portal = new CriteriaPortal().signIn();
            PPRIntermediateCriteriaZoneComponent form = portal.step<PPRIntermediateCriteriaZoneComponent>(2);
            Assert.Contains("cbOperator (CATComboBox) Title=\"cbOperator\" ItemList=[\"=\",\"!=\",\"like\"]", portal.at("cbOperator", "SetSelection like"));
            // Field0 and Field2 follow the positions of Name and Owner among the Part attributes.
            portal.at("frameOperand/Field0", "SetText Wing*");
            portal.at("btAdd", "Activate");
            portal.at("cbAttribute", "SetSelection Owner");
            portal.at("frameOperand/Field2", "SetText bob");
            portal.at("btAdd", "Activate");
            Assert.Contains(Count(0, "Part"), portal.at("btCount", "Activate"));
            portal.at("cbMultiOperator", "SetSelection OR");
            Assert.Contains(Count(3, "Part"), portal.at("btCount", "Activate"));
            // Editing row 1 brings its attribute, operator and operand back; Update replaces it.
            portal.at("tableCriteria", "ActivateCell 1,0");
            portal.at("frameOperand/Field2", "SetText ann");
            portal.at("tableCriteria", "SetSelectedKeys 1");
            portal.at("btUpdate", "Activate");
            portal.at("cbMultiOperator", "SetSelection AND");
            // With AND, "Name like Wing*" and "Owner = ann" match P-1 and P-3, giving 2.
            Assert.Contains(Count(2, "Part"), portal.at("btCount", "Activate"));
            Assert.Equal(new[] { "Name like Wing*", "Owner = ann" }, Conditions(form.getPPRCriteria()));
            portal.at("tableCriteria", "SetSelectedKeys 0");
            portal.at("tableCriteria", "ActivateToolbar Remove");
            form.setRootContext("P-1?type=Part&adapter=ENOVIA");
            // Called before getSelectExpression to add the root context; the single context
            // asserted below shows it is added once.
            form.getPPRCriteria();
            PPRCriteria criteria = PPRCriteria.readCriteria(new java.io.StringReader(form.getSelectExpression().getValue()));
            Assert.Equal(new object[] { 2, "AND", 1, "P-1?type=Part&adapter=ENOVIA" },
                new object[] { criteria.getSearchType(), criteria.getMultiOperator(), criteria.getNumContexts(), criteria.getContextAt(0).getRoot() });
            Assert.Equal(new[] { "Owner = ann" }, Conditions(criteria));
        }

        [Fact]
        public void TheGridAndTheEditorsGiveEqualsConditionsJoinedByAnd()
        {
            CriteriaPortal portal = new CriteriaPortal().signIn();
            PPRSimpleListCriteriaZoneComponent list = portal.step<PPRSimpleListCriteriaZoneComponent>(4);
            portal.at("frameAttributes/tableAttributes", "SetCell Owner,1 ann");
            Assert.Contains(Count(2, "Part"), portal.at("btCount", "Activate"));
            portal.at("frameAttributes/tableAttributes", "SetCell Revision,1 5");
            Assert.Contains(Count(1, "Part"), portal.at("btCount", "Activate"));
            PPRCriteria criteria = list.getPPRCriteria();
            Assert.Equal(new object[] { 4, "AND" }, new object[] { criteria.getSearchType(), criteria.getMultiOperator() });
            // Sorted, because the order of the grid's conditions is not asserted.
            Assert.Equal(new[] { "Owner = ann", "Revision = 5" }, Conditions(criteria).OrderBy(c => c));

            // A new portal for each form, since each portal runs only one step here.
            portal = new CriteriaPortal().signIn();
            PPRSimpleIdCardCriteriaZoneComponent card = portal.step<PPRSimpleIdCardCriteriaZoneComponent>(6);
            // Field2 is Owner and Field1 is Revision, so ann with revision 3 matches P-1 alone.
            portal.at("wpfAttributes/frameAttributes/Field2", "SetText ann");
            portal.at("wpfAttributes/frameAttributes/Field1", "SetText 3");
            Assert.Contains(Count(1, "Part"), portal.at("btCount", "Activate"));
            criteria = card.getPPRCriteria();
            Assert.Equal(new object[] { 6, "AND" }, new object[] { criteria.getSearchType(), criteria.getMultiOperator() });
            Assert.Equal(new[] { "Owner = ann", "Revision = 3" }, Conditions(criteria));
        }

        [Fact]
        public void AnAttributeWithoutNameGetsNoEditorAndTheNextOnesKeepTheirOwnType()
        {
            CriteriaPortal portal = new CriteriaPortal().signIn();
            // The repository file is rewritten after sign-in and before the step, so the form is
            // built from this content.
            File.WriteAllText(portal.RepositoryFile, "<Repository><Session Token='T-1' User='ann' Password='pw'/><Package Name='Design'><Class Name='Part'>"
                + "<Attribute Type='Date'/><Attribute Name='Revision' Type='Integer'/><Attribute Name='Owner'/><Object ID='P-1' Revision='3' Owner='ann'/></Class></Package></Repository>");
            PPRSimpleIdCardCriteriaZoneComponent card = portal.step<PPRSimpleIdCardCriteriaZoneComponent>(6);
            // Field2 is still Owner, because the unnamed first attribute keeps its position
            // without getting an editor.
            portal.at("wpfAttributes/frameAttributes/Field2", "SetText ann");
            Assert.Contains(Count(1, "Part"), portal.at("btCount", "Activate"));
            Assert.Equal(new[] { "Owner = ann" }, Conditions(card.getPPRCriteria()));
        }

        [Fact]
        public void TheStepCheckShowsTheFirstMissingEnvironmentTypeTextOrConditionAndCountsNothing()
        {
            CriteriaPortal portal = new CriteriaPortal().signIn();
            CriteriaZoneComponent simple = portal.step<CriteriaZoneComponent>(1);
            string screen = portal.at("btCount", "Activate");
            // The environment and type are already chosen, so the text is the first thing missing.
            Assert.Contains("Type a text to search for.", screen);
            Assert.DoesNotContain("lblCount", screen);
            // A failing check also keeps the step from moving on.
            Assert.False(simple.onNextButton());

            portal = new CriteriaPortal().signIn();
            PPRIntermediateCriteriaZoneComponent conditions = portal.step<PPRIntermediateCriteriaZoneComponent>(2);
            Assert.Contains("Give at least one condition.", portal.at("btCount", "Activate"));
            // An operand left empty is refused before it becomes a condition.
            Assert.Contains("Give a value.", portal.at("btAdd", "Activate"));
            Assert.Equal(0, conditions.getPPRCriteria().getNumConditions());

            portal = new CriteriaPortal().signIn();
            // An environment with no class leaves no type to choose.
            File.WriteAllText(portal.RepositoryFile, "<Repository><Session Token='T-1' User='ann' Password='pw'/><Package Name='Empty'/></Repository>");
            portal.step<PPRSimpleListCriteriaZoneComponent>(4);
            Assert.Contains("Choose a type.", portal.at("btCount", "Activate"));

            portal = new CriteriaPortal().signIn();
            // With no package there is no environment to choose, which is reported before the
            // type.
            File.WriteAllText(portal.RepositoryFile, "<Repository><Session Token='T-1' User='ann' Password='pw'/></Repository>");
            portal.step<PPRSimpleIdCardCriteriaZoneComponent>(6);
            Assert.Contains("Choose an environment.", portal.at("btCount", "Activate"));
        }
    }
}
