/*
 * Tests the upload controls and viewers against a TestPortal with three views: an upload button
 * with a file uploader, a legacy frame run by LegacyUpload, and a frame with a 3D and a 2D viewer.
 * Tests drive the portal through text requests of the form "path Command args" or by calling the
 * controls directly. They read results back from listener call logs, returned screens and control
 * getters. UploadListener records one string per upload notification. Update pushes a viewer
 * notification through the session's hookup, which is how host data reaches the viewers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using Xunit;

namespace Tests010
{
    /// <summary>
    /// Logs "done" when a notification carries no upload support. Otherwise it logs the file name,
    /// content type, invalid flag and the first byte read from the stream.
    /// </summary>
    public class UploadListener
    {
        public readonly List<string> Calls = new List<string>();
        public void onUpload(CATDialog iDialog, CATNotification iNotification, object iData)
        {
            CATIUploadSupport s = iNotification is CATIUploadNotification ? ((CATIUploadNotification)iNotification).getUploadSupport() : null;
            // read() gives the first byte, or -1 for an empty stream; e.g. "hello" starts with
            // 'h', logged as 104.
            Calls.Add(s == null ? "done" : s.getFileName() + " " + s.getFileContentType() + " " + s.looksLikeAnInvalidFile() + " " + s.getFileInputStream().read());
        }
    }

    /// <summary> Asks for the legacy upload on Send and keeps what the uploader hands over. </summary>
    public class LegacyUpload : UploadListener
    {
        /// <summary>
        /// The view creates the controller itself, so the constructor publishes each new instance
        /// here for the test to reach.
        /// </summary>
        public static LegacyUpload Last;
        /// <summary>
        /// onSend relies on this being set to the frame's uploader before Send is activated.
        /// </summary>
        public CATFileUploader _File;
        public LegacyUpload() { Last = this; }
        /// <summary>
        /// Only this call hands the named file to onUpload, which is why setting a file name alone
        /// logs nothing.
        /// </summary>
        public void onSend(CATDialog iDialog, CATNotification iNotification, object iData) { _File.proceedWithUpload(); }
    }

    public class UploadViewerTests
    {
        private static TestPortal Portal()
        {
            return new TestPortal(new Dictionary<string, string> {
                { "dialog/Upload.XMLDlg", "<Frame Name=\"Upload\"><UploadButton Name=\"Up\"/><FileUploader Name=\"File\"/></Frame>" },
                { "dialog/Legacy.XMLDlg", "<Frame Name=\"Legacy\" Controller=\"Tests010.LegacyUpload\"><FileUploader Name=\"File\" Upload=\"onUpload\"/><Button Name=\"Send\" ButtonActivated=\"onSend\"/></Frame>" },
                { "dialog/Viewers.XMLDlg", "<Frame Name=\"Viewers\"><Viewer3D Name=\"V3\"/><Viewer2D Name=\"V2\"/></Frame>" } });
        }

        /// <summary>
        /// The reference cast through object lets the byte[] from Encoding be passed where the Java
        /// stream wants sbyte[].
        /// </summary>
        private static java.io.InputStream Content(string iText) { return new java.io.ByteArrayInputStream((sbyte[])(object)System.Text.Encoding.ASCII.GetBytes(iText)); }

        /// <summary>
        /// The payload is a run of records of four newline-ended lines: id, display name, type, and
        /// a fourth line that is "current" for the current viewer or empty. iID names the session
        /// the update is meant for.
        /// </summary>
        private static void Update(CATSession iSession, string iID, string iPayload) { CATHookup.getHookup(iSession).sendNotification(new CATViewerNotification(iPayload, iID)); }

        [Fact]
        public void J17_UploadButtonOpensTheBoxAndTheServletWritesTheFileToItsTarget()
        {
            TestPortal portal = Portal();
            CATUploadButton button = (CATUploadButton)portal.getWindow().activate("Upload", null).getChild("Up");
            string target = Path.Combine(portal.Install, "received.txt");
            button.setTarget(target);
            button.setAcceptedExtensions(new[] { "txt", "csv" });
            UploadListener listener = new UploadListener();
            button.addCallback(button.getUploadNotification(), listener, "onUpload", null);
            // Activating the button opens an UploadBox dialog whose label joins the accepted
            // extensions with ", ".
            string screen = portal.request("/Root0/Upload/Up Activate");
            Assert.Contains("/Root0/UploadBox/DlgBox/Frm/Label1 (CATLabel) Title=\"Select a file with extension: txt, csv\"\n", screen);
            CATUploadForm form = (CATUploadForm)portal.getSessionManager().getDialog("/Root0/UploadBox/DlgBox/Frm/UploadForm");
            Assert.Equal(new[] { "txt", "csv" }, form.getAcceptedExtensions());
            // The servlet finds the form by its ID and writes the stream to the button's target.
            Assert.True(CATUploadServlet.upload(form.getID(), "notes.txt", Content("hello")));
            Assert.Equal("hello", File.ReadAllText(target));
            Assert.Equal("notes.txt", button.getSource());
            // The button's own notification carries no upload support, so the listener logs
            // "done", and the box closes back to the Upload command.
            Assert.Equal(new[] { "done" }, listener.Calls);
            Assert.Equal("Upload", portal.getWindow().getActiveCommand().getName());
        }

        [Fact]
        public void UploadBoxIdsComeFromTheDocumentAndAFinishedUploadTakesNoMoreFiles()
        {
            TestPortal portal = Portal();
            CATDocumentManager window = portal.getWindow();
            window.activate("Upload", null);
            portal.request("/Root0/Upload/Up Activate");
            CATUploadForm form = (CATUploadForm)portal.getSessionManager().getDialog("/Root0/UploadBox/DlgBox/Frm/UploadForm");
            // The form ID defaults to the button's dialog path, and with no extensions set the
            // list is null, not empty.
            Assert.Equal("/Root0/Upload/Up", form.getID());
            Assert.Null(form.getAcceptedExtensions());
            Assert.True(CATUploadServlet.upload("/Root0/Upload/Up", "a.txt", Content("a")));
            // Once the first upload finishes, the same ID refuses a second file, and the source
            // keeps the first name.
            Assert.False(CATUploadServlet.upload("/Root0/Upload/Up", "b.txt", Content("b")));
            Assert.Equal("a.txt", ((CATUploadButton)window.getActiveCommand().getChild("Up")).getSource());

            // Stacking the box with "$Form1" makes the text after '$' the form ID.
            Assert.Equal("Form1", ((CATUploadForm)window.stack("UploadBox", "$Form1").getChild("DlgBox").getChild("Frm").getChild("UploadForm")).getID());
            portal.request("/Root0/UploadBox/DlgBox ClickCLOSE");
            Assert.Equal("Upload", window.getActiveCommand().getName());
        }

        [Fact]
        public void J17_LegacyUploaderHandsTheNamedFileToTheApplicationOnceItAsks()
        {
            TestPortal portal = Portal();
            string file = Path.Combine(portal.Install, "report.txt");
            File.WriteAllText(file, "hello");
            portal.request("activate Legacy");
            // SetFileName only records the name; the file is not read yet.
            portal.request("/Root0/Legacy/File SetFileName " + file);
            Assert.Empty(LegacyUpload.Last.Calls);
            portal.request("/Root0/Legacy/Send Activate");
            // The content type falls back to application/octet-stream, the flag is False, and 104
            // is the 'h' of "hello".
            Assert.Equal(new[] { file + " application/octet-stream False 104" }, LegacyUpload.Last.Calls);
        }

        [Fact]
        public void LegacyUploaderKeepsATrimmedNameAndHandsAnInvalidReplayedFileAsEmpty()
        {
            TestPortal portal = Portal();
            CATFileUploader uploader = (CATFileUploader)portal.getWindow().activate("Upload", null).getChild("File");
            portal.request("/Root0/Upload/File SetFileName report.txt");
            Assert.Equal("report.txt", uploader.getFileName());
            // A name of only spaces trims to nothing and clears the stored name to null.
            uploader._internalSetFileName(new CATNotificationList(), "  ");
            Assert.Null(uploader.getFileName());
            UploadListener listener = new UploadListener();
            uploader.addCallback(uploader.getUploadNotification(), listener, "onUpload", null);
            // With the invalid flag true the listener gets an empty stream, so read gives -1
            // whatever content string is passed.
            Assert.True(uploader._internalReplayUpload("report.txt", "text/plain", true, "ignored"));
            Assert.Equal(new[] { "report.txt text/plain True -1" }, listener.Calls);
        }

        [Fact]
        public void J18_ViewerOpensDocumentsAndAddsToAViewerLearntFromAHostUpdate()
        {
            TestPortal portal = Portal();
            CAT3DViewer viewer = (CAT3DViewer)portal.getWindow().activate("Viewers", null).getChild("V3");
            viewer.load("a.CATPart", CATViewer.CATVIEWER_TYPE_3D);
            // load queues one action that getAction hands out once; the next call returns null.
            CATViewerAction open = viewer.getAction();
            Assert.Equal(CATViewerAction.OPEN_IN_3D, open.getType());
            Assert.Equal(new[] { "a.CATPart" }, open.getDocuments());
            Assert.Null(viewer.getAction());

            // Two records: v1 is a 3D viewer marked current, and v2 is a 2D viewer with an empty
            // fourth line.
            Update(portal.getSession(), portal.getSession().getID(), "v1\nModel\n3D\ncurrent\nv2\nSheet\n2D\n\n");
            Assert.Equal("v1", viewer.getCurrentDescriptor().getViewerID());
            Assert.Equal("Model", viewer.getCurrentDescriptor().getDisplayName());
            Assert.Equal(new[] { "v2" }, viewer.getDescriptors2D().Select(d => d.getViewerID()));
            // addInViewer targets v1, taken from the 3D descriptors, and the viewer keeps every
            // document it has loaded or added.
            viewer.addInViewer(new[] { "b.CATPart" }, viewer.getDescriptors3D()[0].getViewerID());
            CATViewerAction add = viewer.getAction();
            Assert.Equal(new object[] { CATViewerAction.ADD_IN, "v1", "b.CATPart" }, new object[] { add.getType(), add.getViewerID(), add.getDocuments().Single() });
            Assert.Equal(new[] { "a.CATPart", "b.CATPart" }, viewer.getDocuments());
        }

        [Fact]
        public void ViewerRefusesUnknownTypesAndTakesOnlyCompleteRecordsOfItsSessionsUpdates()
        {
            TestPortal portal = Portal();
            CATSession session = portal.getSession();
            CAT2DViewer viewer = (CAT2DViewer)portal.getWindow().activate("Viewers", null).getChild("V2");
            viewer.load("d.CATDrawing", CATViewer.CATVIEWER_TYPE_2D);
            // Type 7 is refused with an exception, and the viewer type and queued action stay as
            // the earlier 2D load left them.
            Assert.Throws<CATViewerException>(() => viewer.load("x", 7));
            Assert.Equal(CATViewer.CATVIEWER_TYPE_2D, viewer.getViewerType());
            Assert.Equal(CATViewerAction.OPEN_IN_2D, viewer.getAction().getType());

            // An update addressed to another session ID is ignored, so the descriptors stay null.
            Update(session, "another session", "d0\nOther\n2D\n\n");
            Assert.Null(viewer.getDescriptors());
            // The trailing "d2\nCut\n" lacks its type and fourth lines, so only d1 is kept.
            Update(session, session.getID(), "d1\nDrawing\n2D\n\nd2\nCut\n");
            Assert.Equal("d1", viewer.getDescriptors().Single().getViewerID());
            // With no 3D records, the 3D list is null rather than empty.
            Assert.Null(viewer.getDescriptors3D());
            viewer.addDocument("e.CATDrawing");
            // addDocument targets the first known descriptor, d1.
            Assert.Equal("d1", viewer.getAction().getViewerID());
            // A payload with no complete record clears the descriptors back to null.
            Update(session, session.getID(), "no record");
            Assert.Null(viewer.getDescriptors2D());
            viewer.addDocument("f.CATDrawing");
            // With no descriptor left, the action targets the session's own ID.
            Assert.Equal(session.getID(), viewer.getAction().getViewerID());
            Assert.Equal(new[] { "d.CATDrawing", "e.CATDrawing", "f.CATDrawing" }, viewer.getDocuments());
        }
    }
}
