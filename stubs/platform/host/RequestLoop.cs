// Stand-in for the host's request loop: replays "<widget path> <Event> [<arg>...]" lines on the widgets; records and replays ODT scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjsystem.catjsyodt;
using com.quavanex.catjdialog;

namespace PortalHost
{
    public class RequestLoop
    {
        private readonly CATSession _session;
        private readonly CATSessionManager _manager;
        private readonly CATDocumentManager _window;

        /// <summary> A session with its session manager and one command window, as the host builds them
        /// (the session's user is "Anonymous": nobody signed in to the host); with ADL_ODT_OUT set, the window
        /// records the session into that script. </summary>
        public RequestLoop(CATEnvironment iEnv)
        {
            _session = new CATSession(iEnv);
            _session.setUser(new CATSecurityID("Anonymous"));
            CATSession.setCurrentSession(_session);
            _manager = new CATSessionManager(new CATBrowserProperties(), _session);
            CATSessionManager.setSessionManager(_session, _manager);
            _window = _manager.newCommandWindow(null, false);
            string odt = iEnv.getValue("ADL_ODT_OUT", null);
            if (odt != null) _window._internalSetRecordSupport(new CATRecord(odt, _session));
        }

        public CATSession getSession() { return _session; }
        public CATSessionManager getSessionManager() { return _manager; }
        public CATDocumentManager getWindow() { return _window; }

        /// <summary> Runs one request: the action, then the event phases, and returns the screen. </summary>
        public string request(string iLine)
        {
            CATSession.setCurrentSession(_session);
            _session.beginRequest();
            CATNotificationList list = new CATNotificationList();
            try
            {
                string[] words = iLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 0 && words[0] == "activate")
                    _window._internalDoActivate(true, words[1], words.Length > 2 ? words[2] : null);
                else if (words.Length > 1)
                    fire(list, words);
                CATPrivate.fireBeforeEventProcessing(_session, list);
                list.flush();
                if ("true".Equals(_session.getVolatileProperty("CATJDialog_DoUpload"))) upload();
                CATPrivate.fireEndOfEventProcessing(_session);
                foreach (CATDocumentManager window in _manager.getAllCommandWindows())
                    if (window.isTerminated()) _manager.killCommandWindow(window);
                if (_window.getRecordSupport() != null) _window._internalRecordState(_window.getRecordSupport(), true);
                return TextRenderer.render(_manager);
            }
            finally
            {
                _session.endRequest();
            }
        }

        private void fire(CATNotificationList iList, string[] iWords)
        {
            CATDialog widget = _manager.getDialog(iWords[0]);
            if (widget == null) throw new ArgumentException("No widget " + iWords[0]);
            foreach (MethodInfo m in widget.GetType().GetMethods())
            {
                ParameterInfo[] ps = m.GetParameters();
                // A context-menu command takes no notification list: a table's cell ("key,column") or a tree's key or path, then the command.
                int first = ps.Length > 0 && ps[0].ParameterType == typeof(CATNotificationList) ? 1 : 0;
                bool cell = first == 0 && widget is CATTable && ps.Length > 0 && ps[0].ParameterType == typeof(object);
                if (m.Name != "_internal" + iWords[1] || ps.Length != iWords.Length - 2 + first
                    || first == 0 && !(m.Name.StartsWith("_internalFireCommand") && (cell || widget is CATTree && ps[0].ParameterType == typeof(string)))) continue;
                object[] args = new object[ps.Length];
                if (first == 1) args[0] = iList;
                try
                {
                    for (int i = first; i < ps.Length; i++) args[i] = convert(iWords[i + 2 - first], cell && i == 0 ? typeof(CATCellSelection) : ps[i].ParameterType);
                }
                catch (FormatException) { continue; }
                // The client sends only a command of the cell's context menu.
                CATMenuModel menu = cell ? ((CATTable)widget).getMenu(args[0]) : null;
                if (cell && (menu == null || !CATPrivate.containsCommand(menu, args[0], null, iWords[3])))
                    throw new ArgumentException("No command " + iWords[3] + " in the context menu of " + iWords[0] + " at " + iWords[2]);
                try { m.Invoke(widget, args); }
                catch (TargetInvocationException e) { throw e.InnerException; }
                return;
            }
            throw new ArgumentException("No event " + iWords[1] + " with " + (iWords.Length - 2) + " argument(s) on " + iWords[0]);
        }

        /// <summary> Hands each file uploader's named file of this machine to it as the upload, as the client does once the flag is set. </summary>
        private void upload()
        {
            List<CATFileUploader> uploaders = new List<CATFileUploader>();
            foreach (CATDocumentManager window in _manager.getAllCommandWindows()) find(window, uploaders);
            foreach (CATFileUploader uploader in uploaders) uploader._internalUpload(new UploadSupport(uploader.getFileName()));
        }

        private static void find(CATDialog iWidget, List<CATFileUploader> oUploaders)
        {
            if (iWidget is CATFileUploader && ((CATFileUploader)iWidget).getFileName() != null) oUploaders.Add((CATFileUploader)iWidget);
            java.util.Enumeration children = iWidget.getChildren();
            while (children != null && children.hasMoreElements()) find((CATDialog)children.nextElement(), oUploaders);
        }

        /// <summary> Text to a parameter: String, int, bool, arrays as comma lists, else a constructor over the comma list. </summary>
        private static object convert(string iText, Type iType)
        {
            if (iType == typeof(string) || iType == typeof(object)) return iText;
            if (iType == typeof(int)) return int.Parse(iText);
            if (iType == typeof(bool)) return bool.Parse(iText);
            string[] parts = iText.Split(',');
            if (iType.IsArray)
            {
                Array a = Array.CreateInstance(iType.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++) a.SetValue(convert(parts[i], iType.GetElementType()), i);
                return a;
            }
            foreach (ConstructorInfo c in iType.GetConstructors())
            {
                ParameterInfo[] ps = c.GetParameters();
                if (ps.Length != parts.Length) continue;
                object[] args = new object[ps.Length];
                try { for (int i = 0; i < ps.Length; i++) args[i] = convert(parts[i], ps[i].ParameterType); }
                catch (FormatException) { continue; }
                return c.Invoke(args);
            }
            throw new FormatException(iText);
        }

        /// <summary> Activates the command, prints the screen, then one request per input line until "quit"
        /// or a close request of the session; a close with a restart command goes on in a new session. </summary>
        public void run(string iCommand, string iDocument, TextReader iIn, TextWriter iOut)
        {
            iOut.Write(request("activate " + iCommand + (iDocument != null ? " " + iDocument : "")));
            string line;
            while (!_manager.isCloseRequested() && (line = iIn.ReadLine()) != null && line.Trim() != "quit")
            {
                try { iOut.Write(request(line)); }
                catch (Exception e) { iOut.WriteLine("Error: " + e.Message); }
            }
            if (_manager.isCloseRequested() && _manager.getRestartCommand() != null)
                new RequestLoop(_session.getEnv()).run(_manager.getRestartCommand(), _manager.getRestartDocument(), iIn, iOut);
        }

        /// <summary> Replays an ODT script in a fresh session (its tables are read from ADL_ODT_IN, by default
        /// the script's folder); returns 0, 7 when a check failed, or the code of the ReplayException that stopped it. </summary>
        public static int replay(CATEnvironment iEnv, string iScript, TextWriter iOut)
        {
            CATSession session = new CATSession(iEnv);
            session.setUser(new CATSecurityID("Anonymous"));
            CATSession.setCurrentSession(session);
            string input = iEnv.getValue("ADL_ODT_IN", Path.GetDirectoryName(Path.GetFullPath(iScript)));
            try { return new CATReplay(new OdtSupport(session, input, iOut)).replay(File.ReadAllText(iScript)); }
            catch (CATReplay.ReplayException e) { iOut.WriteLine(e.getMessage()); return e.getCode(); }
        }

        /// <summary> A file of this machine as an upload; a missing file is an invalid, empty one. </summary>
        private class UploadSupport : CATIUploadSupport
        {
            private readonly string _name;

            public UploadSupport(string iName) { _name = iName; }
            public string getFileName() { return _name; }
            public string getFileContentType() { return "application/octet-stream"; }
            public bool looksLikeAnInvalidFile() { return !File.Exists(_name); }

            public java.io.InputStream getFileInputStream()
            {
                return looksLikeAnInvalidFile() ? new java.io.ByteArrayInputStream(new sbyte[0]) : new java.io.FileInputStream(_name);
            }
        }

        private class OdtSupport : CATIOdtSupport
        {
            private readonly CATSession _session;
            private readonly string _in;
            private readonly TextWriter _out;

            public OdtSupport(CATSession iSession, string iIn, TextWriter iOut) { _session = iSession; _in = iIn; _out = iOut; }
            public string getenv(string iName) { return iName == "ADL_ODT_IN" ? _in : _session.getEnv().getValue(iName, null); }
            public CATSession getSession() { return _session; }
            public void printTrace(string iText) { _out.WriteLine(iText); }
            public void activateTrace(string iTraceName) { }

            public java.io.InputStream readOdtInFile(string iFileName)
            {
                return new java.io.FileInputStream(Path.Combine(_in, iFileName));
            }
        }
    }
}
