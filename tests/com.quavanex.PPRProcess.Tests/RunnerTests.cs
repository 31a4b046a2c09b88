/*
 * Runs process t.Order through the runner widget, stepping its forms with Next, Previous and
 * Cancel. On completion the runner either opens the next page, with the outputs as its document,
 * or reports to an embedding parent. Files builds the installation: a Run command that hosts the
 * runner with per-test attributes, two forms and a tail step. By default that step is the Pack
 * method, which needs Item and Quantity. It also includes a message catalog that retitles Second's
 * Next and an Inner widget that can close itself. RunListener subscribes after Run is active, so
 * each test can count how the run ended.
 */
using System.Collections.Generic;
using System.Linq;
using com.quavanex.catjdialog;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRProcess;
using Xunit;

namespace Tests004
{
    /// <summary> A widget a form renders that can close itself (its view: Inner.XMLDlg). </summary>
    public class InnerWidget : PPRWidgetDialog
    {
        /// <summary>
        /// The view name Inner matches dialog/Inner.XMLDlg among the test files.
        /// </summary>
        public InnerWidget(CATDialog iParent, string iName) : base(iParent, iName, "Inner") { }
    }

    /// <summary> Counts a runner's terminated and close notifications and keeps the step notifications. </summary>
    public class RunListener
    {
        public int Terminated, Closed;
        public readonly List<PPRProcessStepNotification> Steps = new List<PPRProcessStepNotification>();

        public RunListener(TestProcess iPortal)
        {
            // The runner only exists once Run has been activated, so a listener must be built
            // after that request.
            RunPPRProcessControler runner = (RunPPRProcessControler)iPortal.get("/Root0/Run/Process");
            runner.addCallback(runner.getProcessTerminatedNotification(), this, "onTerminated", null);
            runner.addCallback(runner.getCloseNotification(), this, "onClose", null);
            // Step notifications are caught on the session hookup through a template notification,
            // not on the runner.
            CATHookup.getHookup(iPortal.getSession()).addCallback(new PPRProcessStepNotification(null, null), this, "onStep", null);
        }

        public void onTerminated(CATDialog iDialog, CATNotification iNotification, object iData) { Terminated++; }
        public void onClose(CATDialog iDialog, CATNotification iNotification, object iData) { Closed++; }
        public void onStep(CATDialog iDialog, CATNotification iNotification, object iData) { Steps.Add((PPRProcessStepNotification)iNotification); }
    }

    public class RunnerTests
    {
        private const string A = "/Root0/Run/Process/Process/frame/appli/";
        /// <summary>
        /// Pack's inputs name both outputs; a variant listing only Item makes the step report a
        /// missing parameter.
        /// </summary>
        private const string Pack = "<Method Name='Pack' Class='com.quavanex.PPRNPEWS.process.method.InitGetUserInformation' Inputs='Item,Quantity'/>";

        /// <summary> Command Run: the runner (iRunner: its attributes) on process t.Order: forms First (Item) and Second
        /// (Quantity), then iTail; outputs Item and Quantity. </summary>
        private static Dictionary<string, string> Files(string iRunner, string iTail = Pack)
        {
            // {0} gives both the form name and its XMLDlg file.
            string form = "<Form Name='{0}' Class='com.quavanex.PPRNPEWS.process.form.JDialogRendererForm'><Attribute Name='XMLDlgFile' Value='{0}'/></Form>";
            // Order.properties sets Second.Next.Title, which is why Next on the second form reads
            // Order.
            return new Dictionary<string, string> {
                { "dialog/Run.XMLDlg", "<Frame Name='Run'><PPRProcessWidget Name='Process' ProcessID='t.Order' " + iRunner + "/><GC Name='Process' X='0' Y='0'/></Frame>" },
                { "dialog/Done.XMLDlg", "<Frame Name='Done'/>" },
                { "dialog/First.XMLDlg", "<Frame Name='First'><TextField Name='Item'/><GC Name='Item' X='0' Y='0'/></Frame>" },
                { "dialog/Second.XMLDlg", "<Frame Name='Second'><TextField Name='Quantity'/><GC Name='Quantity' X='0' Y='0'/></Frame>" },
                { "dialog/InnerForm.XMLDlg", "<Inner Name='InnerForm'/>" },
                { "dialog/Inner.XMLDlg", "<Frame Name='Inner'/>" },
                { "widget/Inner.XMLWidget", "<Widget Class='Tests004.InnerWidget'/>" },
                { "msgcatalog/Order.properties", "Second.Next.Title=Order" },
                { "process/t.Order.xml", "<Process Outputs='Item,Quantity'>" + string.Format(form, "First") + string.Format(form, "Second") + iTail + "</Process>" } };
        }

        [Fact]
        public void RunsEachFormThenGoesToTheNextPageWithTheOutputs()
        {
            TestProcess portal = new TestProcess(Files("BackButton='true' NextPage='Done'"));
            string screen = portal.request("activate Run");
            Assert.Contains(A + "renderer/First/Item (CATTextField)", screen);
            Assert.Contains(A + "actions/Next (CATButton) Title=\"Next\"", screen);
            // The first form has no earlier form, so Previous is absent even with BackButton.
            Assert.DoesNotContain("Previous", screen);
            portal.request(A + "renderer/First/Item SetText Bolt");
            screen = portal.request(A + "actions/Next Activate");
            Assert.Contains(A + "actions/Previous (CATButton)", screen);
            Assert.Contains(A + "actions/Next (CATButton) Title=\"Order\"", screen);
            portal.request(A + "renderer/Second/Quantity SetText 12");
            screen = portal.request(A + "actions/Next Activate");
            Assert.Contains("/Root0/Done (CATFrame)", screen);
            Assert.DoesNotContain("/Root0/Run", screen);
            // Done's document holds the outputs joined by &. They are sorted so the comparison
            // does not depend on their order.
            Assert.Equal(new[] { "Item=Bolt", "Quantity=12" }, CATDocumentManager.getDocument(portal.get("/Root0/Done")).Split('&').OrderBy(p => p));
        }

        [Fact]
        public void PreviousIsShownWhenAllowedAndGoesBackToTheEarlierForm()
        {
            TestProcess portal = new TestProcess(Files("NextPage='Done'"));
            portal.request("activate Run");
            // Without BackButton, the second form offers no Previous either.
            Assert.DoesNotContain("Previous", portal.request(A + "actions/Next Activate"));

            portal = new TestProcess(Files("BackButton='true' NextPage='Done'"));
            portal.request("activate Run");
            portal.request(A + "renderer/First/Item SetText Bolt");
            portal.request(A + "actions/Next Activate");
            string screen = portal.request(A + "actions/Previous Activate");
            Assert.Contains(A + "renderer/First/Item (CATTextField)", screen);
            Assert.DoesNotContain("Previous", screen);
            portal.request(A + "renderer/First/Item SetText Nut");
            portal.request(A + "actions/Next Activate");
            portal.request(A + "renderer/Second/Quantity SetText 3");
            portal.request(A + "actions/Next Activate");
            // The value typed after going back, Nut, replaces Bolt in the outputs.
            Assert.StartsWith("Item=Nut", string.Join("&", CATDocumentManager.getDocument(portal.get("/Root0/Done")).Split('&').OrderBy(p => p)));

            // A form that is the last step is a result page: no Next.
            portal = new TestProcess(Files("", ""));
            portal.request("activate Run");
            screen = portal.request(A + "actions/Next Activate");
            Assert.Contains(A + "renderer/Second", screen);
            // With an empty tail, Second is the last step, so it shows Cancel but no Next.
            Assert.DoesNotContain("actions/Next", screen);
            Assert.Contains(A + "actions/Cancel", screen);
        }

        [Fact]
        public void CancelOrTheRenderedWidgetClosingEndsTheProcessAndClosesTheRunner()
        {
            TestProcess portal = new TestProcess(Files(""));
            portal.request("activate Run");
            RunListener run = new RunListener(portal);
            Assert.DoesNotContain("/Root0/Run", portal.request(A + "actions/Cancel Activate"));
            // A top-level cancel closes the runner without a terminated notification.
            Assert.Equal((0, 1), (run.Terminated, run.Closed));
            // The single step notification carries no exception and the process key alone.
            Assert.Null(Assert.Single(run.Steps).getException());
            Assert.Equal("t.Order", run.Steps[0].getProcessKey());

            // Embedded: the parent hears that the process terminated and the command stays.
            portal = new TestProcess(Files("IsOnTop='false' Step='Second'"));
            portal.request("activate Run");
            run = new RunListener(portal);
            string screen = portal.request(A + "actions/Cancel Activate");
            // The runner's frame stays while its application part is removed.
            Assert.Contains("/Root0/Run/Process/Process/frame (CATFrame)", screen);
            Assert.DoesNotContain("appli", screen);
            Assert.Equal((1, 1), (run.Terminated, run.Closed));
            // Step='Second' makes the key t.Order/Second.
            Assert.Equal("t.Order/Second", Assert.Single(run.Steps).getProcessKey());

            // A rendered widget that closes itself cancels the process.
            Dictionary<string, string> files = Files("");
            // A process whose only form renders InnerForm, which holds the self-closing Inner
            // widget.
            files["process/t.Order.xml"] = "<Process><Form Name='Inner' Class='com.quavanex.PPRNPEWS.process.form.JDialogRendererForm'><Attribute Name='XMLDlgFile' Value='InnerForm'/></Form>" + Pack + "</Process>";
            portal = new TestProcess(files);
            portal.request("activate Run");
            ((PPRWidgetDialog)portal.get(A + "renderer/InnerForm")).processCloseNotification(portal.getSession());
            Assert.DoesNotContain("/Root0/Run", portal.request(""));
        }

        [Fact]
        public void AFailedProcessClosesOnceTellsTheParentAndShowsTheErrorBoxWhenAsked()
        {
            string failing = "<Method Name='Pack' Class='com.quavanex.PPRNPEWS.process.method.InitGetUserInformation' Inputs='Item'/>";
            TestProcess portal = new TestProcess(Files("IsOnTop='false'", failing));
            portal.request("activate Run");
            RunListener run = new RunListener(portal);
            // The first Next reaches Second; the second runs Pack, which has only Item and fails.
            portal.request(A + "actions/Next Activate");
            string screen = portal.request(A + "actions/Next Activate");
            // Even when embedded and failing, each notification arrives once.
            Assert.Equal((1, 1), (run.Terminated, run.Closed));
            Assert.DoesNotContain("appli", screen);
            Assert.Contains("The process Order failed: <BOResult Status=\"-11\" Step=\"Pack\"><Error>Missing parameter", screen);
            // The failure reaches the step notification as process_error.
            Assert.Equal("process_error", Assert.Single(run.Steps).getException().getMsgId());

            // With DisplayError false, the failure closes the runner but shows no box.
            portal = new TestProcess(Files("DisplayError='false'", failing));
            portal.request("activate Run");
            run = new RunListener(portal);
            portal.request(A + "actions/Next Activate");
            screen = portal.request(A + "actions/Next Activate");
            Assert.DoesNotContain("ErrorBox", screen);
            Assert.DoesNotContain("/Root0/Run", screen);
            // The step's exception still names the failing step in its message.
            Assert.Contains("Step=\"Pack\"", Assert.Single(run.Steps).getException().getNLSMessage(portal.getSession()));
        }
    }
}
