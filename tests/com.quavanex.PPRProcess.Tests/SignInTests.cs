/*
 * Drives the sign-in processes and process widgets end to end through TestProcess. Each test sends
 * text requests of the form "path Action argument" and checks the screen dump each request
 * returns, the session token the register manager holds for ENOVIA, and the process outputs.
 * SignIn writes a fresh repository file on every call and wires the repository service in through
 * environment entries, so every test starts from its own portal and data. CheckedZone is loaded by
 * class name from a widget resource, and its own checks decide whether the process's Next,
 * Previous and Cancel buttons go through.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBregistry.services.register;
using com.quavanex.PPRNPEWS.process.form.interfaces;
using com.quavanex.PPRProcess;
using Xunit;

namespace Tests004
{
    /// <summary> A rendered widget with its own button checks (view CheckedZone.XMLDlg: text field "Text"): activation puts
    /// its Default property in the field; Next needs another text, Previous the Default still there, Cancel Cancellable="true". </summary>
    public class CheckedZone : PPRWidgetDialog, ValidateFormItf, PPRActivateIF
    {
        /// <summary>
        /// Activate and all three button checks go through this field, so it has to be set to the
        /// view's "Text" field before the page is used.
        /// </summary>
        public CATTextField _Text;
        /// <summary>
        /// These are filled through the setters. In J37 the form attributes Default='Wing' and
        /// Cancellable='false' end up here, as the Wing text and the refused Cancel show.
        /// </summary>
        private string _default, _cancellable;

        public CheckedZone(CATDialog iParent, string iName) : base(iParent, iName, "CheckedZone") { }
        public void setDefault(string iDefault) { _default = iDefault; }
        public void setCancellable(string iCancellable) { _cancellable = iCancellable; }
        /// <summary>
        /// Runs each time the page is shown. Going back and then forward again resets the field to
        /// the default: J37 sees Wing again after Previous then Next.
        /// </summary>
        public void activate() { _Text.setText(_default); }
        /// <summary>
        /// Refuses Next while the text is unchanged. With Wing the page stays; with Flap the
        /// process goes on.
        /// </summary>
        public bool onNextButton() { return _Text.getText() != _default; }
        /// <summary>
        /// The reverse of Next: once the user has typed something else, Previous is refused and the
        /// page stays.
        /// </summary>
        public bool onPreviousButton() { return _Text.getText() == _default; }
        /// <summary>
        /// Only the exact string "true" allows Cancel; null, "false" or any other text keeps the
        /// page.
        /// </summary>
        public bool onCancelButton() { return _cancellable == "true"; }
    }

    public class SignInTests
    {
        /// <summary>
        /// Prefix of the process frame inside the PPRSignIn view; the renderer and actions paths
        /// hang below it.
        /// </summary>
        private const string A = "/Root0/PPRSignIn/Process/Process/frame/appli/";
        private const string User = A + "renderer/PPRUserInfoForm/";
        /// <summary>
        /// Close button of the error box shown when a step is refused; tests press it to dismiss
        /// the message before typing the next entry.
        /// </summary>
        private const string Close = "/Root0/ErrorBox/ErrorBox/MessageBox/ButtonArea/Close Activate";

        /// <summary> The shipped sign-in commands over a repository where alice/pw gets token T-1; extra environment entries. </summary>
        private static TestProcess SignIn(params string[] iEnv)
        {
            // A new GUID per call keeps each portal's repository file apart from the others.
            string file = Path.Combine(Path.GetTempPath(), "repository-" + System.Guid.NewGuid().ToString("N") + ".xml");
            // One session: alice with password pw gets token T-1. Design has an ID and Plant has
            // none; the combo in J36 lists them as ENV-D and Plant.
            File.WriteAllText(file, "<Repository><Session Token='T-1' User='alice' Password='pw'/><Package Name='Design' ID='ENV-D' Alias='Design office'/><Package Name='Plant'/></Repository>");
            // The extra entries are appended last, and TestProcess stores entries by key with
            // later ones overwriting earlier ones, so a caller can replace any of these defaults.
            return new TestProcess(new Dictionary<string, string>(), new[] { "PPRRepositoryFile=" + file, "PPRAdapterService.ENOVIA=Repository",
                "CATService.Repository=com.quavanex.pprgenericws.PPRGenericServicesImpl", "PPRWSEngine=com.quavanex.PPRNPEWS.wscontroler.PPRWServiceEngine" }.Concat(iEnv).ToArray());
        }

        [Fact]
        public void J36_SignInRefusesMissingEntriesThenLogsInRegistersTheTokenAndOutputsTheChosenEnvironment()
        {
            TestProcess portal = SignIn();
            string screen = portal.request("activate PPRSignIn");
            Assert.Contains(User + "LabelWelcome (CATLabel) Title=\"Welcome \"", screen);
            Assert.Contains(A + "actions/Next (CATButton) Title=\"Sign in\"", screen);
            // Next with both fields empty is refused, and the user-name message comes first.
            Assert.Contains("L1 (CATLongText) Title=\"Enter your user name.\"", portal.request(A + "actions/Next Activate"));
            portal.request(Close);
            portal.request(User + "TextFieldUser SetText alice");
            // With the user filled in, the next missing entry reported is the password.
            Assert.Contains("L1 (CATLongText) Title=\"Enter your password.\"", portal.request(A + "actions/Next Activate"));
            portal.request(Close);
            portal.request(User + "TextFieldPasswd SetText pw");
            // With both entries right, the login runs and the token lands in the session's
            // register manager under ENOVIA.
            screen = portal.request(A + "actions/Next Activate");
            Assert.Equal("T-1", WSRegisterManager.getRegisterManager(portal.getSession()).getSessionToken("ENOVIA").ToString());
            // The environments come from the repository engine, which answers now that the token is registered.
            Assert.Contains(A + "renderer/PPREnvironmentForm/ComboRole (CATComboBox) Title=\"ComboRole\" ItemList=[\"ENV-D\",\"Plant\"] Selection=\"ENV-D\"", screen);
            Assert.DoesNotContain("Project", screen);
            // Taken now, while PPRSignIn is still on screen, so its outputs can be read after the
            // last Next removes it.
            RunPPRProcessControler runner = (RunPPRProcessControler)portal.get("/Root0/PPRSignIn/Process");
            portal.request(A + "renderer/PPREnvironmentForm/ComboRole SetSelection Plant");
            // Finishing the process takes the sign-in dialog off the screen.
            Assert.DoesNotContain("PPRSignIn", portal.request(A + "actions/Next Activate"));
            // The only output is Environment, and it holds the combo item that was chosen.
            Assert.Equal("Plant", runner.getOutputs().get("Environment"));
            Assert.Equal(1, runner.getOutputs().size());
        }

        [Fact]
        public void J36_SsoSignInLogsInWithTheAdaptersCredentialsThroughTheUserContextOrFailsWithoutThem()
        {
            // The credential entry supplies alice:pw for the Repository adapter, so activating
            // PPRSSOSignIn logs in without a user form and goes straight to the environment
            // choice.
            TestProcess portal = SignIn("SSOCredential.ENOVIA.Repository=alice:pw");
            string screen = portal.request("activate PPRSSOSignIn");
            Assert.Equal("T-1", WSRegisterManager.getRegisterManager(portal.getSession()).getSessionToken("ENOVIA").ToString());
            Assert.Contains("/Root0/PPRSSOSignIn/Process/Process/frame/appli/renderer/PPREnvironmentForm/ComboRole (CATComboBox) Title=\"ComboRole\" ItemList=[\"ENV-D\",\"Plant\"]", screen);
            // No credentials for the adapter: the login has no user and fails, the error box shows, no token.
            portal = SignIn();
            screen = portal.request("activate PPRSSOSignIn");
            // Nothing follows "for " in the error because no user name was supplied.
            Assert.Contains("The process SSOSignIn failed: <BOResult Status=\"-11\" Step=\"Login\"><Error>Failed: invalid user or password for </Error>", screen);
            Assert.DoesNotContain("PPRSSOSignIn", screen);
            Assert.Null(WSRegisterManager.getRegisterManager(portal.getSession()).getSessionToken("ENOVIA"));
        }

        [Fact]
        public void J37_ARenderedWidgetsOwnChecksDecideNextPreviousAndCancel()
        {
            // Query hosts process t.Query with a back button. Its steps are the Plain page First,
            // then the Criteria page Zone whose view holds the CheckedZone widget, then
            // SetParamList; Done is shown afterwards.
            TestProcess portal = new TestProcess(new Dictionary<string, string> {
                { "widget/CheckedZone.XMLWidget", "<Widget Class='Tests004.CheckedZone'/>" },
                { "dialog/CheckedZone.XMLDlg", "<Frame><TextField Name='Text'/></Frame>" },
                { "dialog/Criteria.XMLDlg", "<CheckedZone/>" },
                { "dialog/Plain.XMLDlg", "<Frame><TextField Name='Item'/></Frame>" },
                { "dialog/Query.XMLDlg", "<Frame Name='Query'><PPRProcessWidget Name='Process' ProcessID='t.Query' BackButton='true' NextPage='Done'/></Frame>" },
                { "dialog/Done.XMLDlg", "<Frame Name='Done'/>" },
                { "process/t.Query.xml", "<Process Outputs='Text'>" + Renderer("First", "Plain") + Renderer("Zone", "Criteria", "<Attribute Name='Default' Value='Wing'/><Attribute Name='Cancellable' Value='false'/>")
                    + "<Method Name='End' Class='com.quavanex.PPRNPEWS.process.method.SetParamList'/></Process>" } });
            const string Q = "/Root0/Query/Process/Process/frame/appli/";
            portal.request("activate Query");
            // The Plain page has no checks, so the first Next moves to Criteria, where activate
            // has put Wing.
            string screen = portal.request(Q + "actions/Next Activate");
            Assert.Contains(Q + "renderer/Criteria/Criteria/Text (CATTextField) Text=\"Wing\"", screen);
            // Refused: the text still equals the default.
            Assert.Contains(Q + "renderer/Criteria/Criteria/Text", portal.request(Q + "actions/Next Activate"));
            // Refused: Cancellable is "false".
            Assert.Contains(Q + "renderer/Criteria/Criteria/Text", portal.request(Q + "actions/Cancel Activate"));
            // Accepted: the text is still Wing, so Previous returns to Plain.
            Assert.Contains(Q + "renderer/Plain/Item", portal.request(Q + "actions/Previous Activate"));
            Assert.Contains(Q + "renderer/Criteria/Criteria/Text (CATTextField) Text=\"Wing\"", portal.request(Q + "actions/Next Activate"));
            // With Flap typed, Previous is now refused and Next is accepted.
            portal.request(Q + "renderer/Criteria/Criteria/Text SetText Flap");
            Assert.Contains(Q + "renderer/Criteria/Criteria/Text", portal.request(Q + "actions/Previous Activate"));
            Assert.Contains("/Root0/Done (CATFrame)", portal.request(Q + "actions/Next Activate"));
            // The Done page's document carries the process output named in Outputs='Text', as
            // Text=Flap.
            Assert.Equal("Text=Flap", CATDocumentManager.getDocument(portal.get("/Root0/Done")));
        }

        [Fact]
        public void TheUserFormGreetsTheHostUserAndTakesBlankEntriesAsMissing()
        {
            TestProcess portal = SignIn();
            // The host user is set before activation, so the welcome label greets bob instead of
            // ending at "Welcome ".
            portal.getSession().setUser(new CATSecurityID("bob"));
            Assert.Contains(User + "LabelWelcome (CATLabel) Title=\"Welcome bob\"", portal.request("activate PPRSignIn"));
            ((CATTextField)portal.get(User + "TextFieldUser")).setText("  ");
            ((CATTextField)portal.get(User + "TextFieldPasswd")).setText("pw");
            // A user name made only of spaces counts as missing, even with a password present.
            Assert.Contains("Enter your user name.", portal.request(A + "actions/Next Activate"));
            portal.request(Close);
            ((CATTextField)portal.get(User + "TextFieldUser")).setText(" alice ");
            ((CATTextField)portal.get(User + "TextFieldPasswd")).setText(" ");
            // Spaces around alice still pass the user check, while a password of one space is
            // reported missing.
            string screen = portal.request(A + "actions/Next Activate");
            Assert.Contains("Enter your password.", screen);
            Assert.DoesNotContain("Enter your user name.", screen);
        }

        [Fact]
        public void AWrongPasswordFailsTheLoginStepAndRegistersNoToken()
        {
            TestProcess portal = SignIn();
            portal.request("activate PPRSignIn");
            portal.request(User + "TextFieldUser SetText alice");
            // PW differs from pw only by case, and the login still fails.
            portal.request(User + "TextFieldPasswd SetText PW");
            string screen = portal.request(A + "actions/Next Activate");
            Assert.Contains("The process SignIn failed: <BOResult Status=\"-11\" Step=\"Login\"><Error>Failed: invalid user or password for alice</Error>", screen);
            // The failed process leaves the sign-in dialog off the screen.
            Assert.DoesNotContain("PPRSignIn", screen);
            Assert.Null(WSRegisterManager.getRegisterManager(portal.getSession()).getSessionToken("ENOVIA"));
        }

        [Fact]
        public void ARendererStepThatNamesNoViewShowsNothingAndMovesOn()
        {
            // The renderer form here has no XMLDlgFile attribute.
            TestProcess portal = new TestProcess(new Dictionary<string, string> {
                { "dialog/Query.XMLDlg", "<Frame Name='Query'><PPRProcessWidget Name='Process' ProcessID='t.Query' NextPage='Done'/></Frame>" },
                { "dialog/Done.XMLDlg", "<Frame Name='Done'/>" },
                { "process/t.Query.xml", "<Process><Form Name='Empty' Class='com.quavanex.PPRNPEWS.process.form.JDialogRendererForm'/>"
                    + "<Method Name='End' Class='com.quavanex.PPRNPEWS.process.method.SetParamList'/></Process>" } });
            string screen = portal.request("activate Query");
            // The renderer frame is empty: the next dumped line is already the actions frame.
            Assert.Contains("/Root0/Query/Process/Process/frame/appli/renderer (CATFrame)\n/Root0/Query/Process/Process/frame/appli/actions", screen);
            Assert.Contains("/Root0/Done (CATFrame)", portal.request("/Root0/Query/Process/Process/frame/appli/actions/Next Activate"));
        }

        /// <summary>
        /// Builds a JDialogRendererForm step that names its view in XMLDlgFile, with iAttributes
        /// copied inside the Form element. For example, Renderer("First", "Plain") yields a Form
        /// named First that shows the Plain view.
        /// </summary>
        private static string Renderer(string iName, string iView, string iAttributes = "")
        {
            return "<Form Name='" + iName + "' Class='com.quavanex.PPRNPEWS.process.form.JDialogRendererForm'><Attribute Name='XMLDlgFile' Value='" + iView + "'/>" + iAttributes + "</Form>";
        }
    }
}
