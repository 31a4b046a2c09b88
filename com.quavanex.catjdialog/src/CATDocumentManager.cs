/*
 * Keeps a stack of commands, each a child dialog paired with a document string, whose top entry is
 * the only child shown. activate clears the stack and builds one command, while stack and unstack
 * push or pop one entry on top. A command is built either from an XMLDlg file found under the
 * session's CATInstallPath or by reflection on a class with a (CATDialog, string) constructor.
 * When a file is missing, not authorized or not licensed, an error box is pushed as a command of
 * its own. Every push or pop that changes the top sends the shared ActiveCommand notification.
 * When record support exists, a changed stack also stores a one-shot StateRecorder in the session,
 * which records a check of the active command once the current event has been processed.
 */
namespace com.quavanex.catjdialog
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;java/io/Serializable;")]
    public class CATDocumentManager : com.quavanex.catjdialog.CATDialog, java.io.Serializable
    {
        /// <summary>
        /// One static notification shared by every manager, sent after a command is added on top or
        /// after a pop. getActiveCommandChangedNotification hands out this same instance.
        /// </summary>
        private static com.quavanex.catjdialog.CATNotification _activeCommand = new CATNotification("ActiveCommand");
        public const int OK_CANCEL = com.quavanex.catjdialog.CATDialogBox.OKCANCEL;
        private static com.quavanex.catjsystem.catjsymonitor.CATIMonitor _trace = com.quavanex.catjsystem.catjsymonitor.CATJSyMonitorServices.getCATIMonitor("CATDocumentManager");
        /// <summary>
        /// Set by the constructor and returned by the getSession override, so file lookup, message
        /// catalogs and the security check all use it rather than the parent's.
        /// </summary>
        private com.quavanex.catjsystem.CATSession _session;
        private bool _autoKill;
        /// <summary>
        /// Guards _internalTerminate so that the stack is emptied only once.
        /// </summary>
        private bool _terminated;
        /// <summary>
        /// Not serialized. When set, it takes precedence over inherited record support, and on a
        /// root manager it selects RECORD_CTX.
        /// </summary>
        [System.NonSerialized]
        [com.ms.vjsharp.cor.JavaFlags(130)]
        private com.quavanex.catjdialog.CATRecord _record;
        /// <summary>
        /// Not serialized. It is consulted only when this manager has no parent; otherwise replay
        /// support comes from the parent.
        /// </summary>
        [System.NonSerialized]
        [com.ms.vjsharp.cor.JavaFlags(130)]
        private com.quavanex.catjsystem.catjsyodt.CATIOdtSupport _odtSupport;
        /// <summary>
        /// Defaults to the manager's name in the constructor, and _internalSetPageID replaces it.
        /// </summary>
        private string _pageID;
        private com.quavanex.catjdialog.CATCallbackSource _pageHookup;
        private com.quavanex.catjdialog.action.CATIActionBroker _broker;
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public java.util.Vector _stack;
        /// <summary>
        /// The walk starts at iDialog itself, so passing a manager returns that manager. It returns
        /// null when no ancestor is a manager.
        /// </summary>
        public static com.quavanex.catjdialog.CATDocumentManager getDocumentManager(
            com.quavanex.catjdialog.CATDialog iDialog)
        {
            for (com.quavanex.catjdialog.CATDialog dialog = iDialog; dialog != null; dialog = dialog.getParent())
            {
                if (dialog is com.quavanex.catjdialog.CATDocumentManager) return (com.quavanex.catjdialog.CATDocumentManager
                    ) dialog;
            }
            return null;
        }

        /// <summary>
        /// Returns the ancestor that sits directly under the nearest manager. For manager M &gt;
        /// command C &gt; panel P &gt; button B, the loop moves command from B to P to C and stops
        /// when parent is M, so it returns C. A direct child of a manager returns itself, and a
        /// dialog with no manager above it returns null.
        /// </summary>
        public static com.quavanex.catjdialog.CATDialog getCommand(com.quavanex.catjdialog.CATDialog
             iDialog)
        {
            if (iDialog == null) return null;
            com.quavanex.catjdialog.CATDialog command = iDialog;
            com.quavanex.catjdialog.CATDialog parent = iDialog.getParent();
            for (; parent != null && !(parent is com.quavanex.catjdialog.CATDocumentManager); parent = parent.getParent())
            {
                command = parent;
            }
            if (parent == null) return null;
            return command;
        }

        /// <summary>
        /// Returns the same _messageCatalog field that getCommandDocument compares with an entry's
        /// XMLDlg name.
        /// </summary>
        public static string getCommandName(com.quavanex.catjdialog.CATDialog iDialog)
        {
            if (iDialog == null) return null;
            return iDialog._messageCatalog;
        }

        /// <summary>
        /// Starts the search from the parent, so a manager passed in looks up its own enclosing
        /// manager; null when there is none.
        /// </summary>
        public static string getDocument(com.quavanex.catjdialog.CATDialog iDialog)
        {
            if (iDialog == null) return null;
            com.quavanex.catjdialog.CATDocumentManager manager = com.quavanex.catjdialog.CATDocumentManager
                .getDocumentManager(iDialog.getParent());
            // The enclosing manager finds the command root of iDialog among its own stack entries,
            // so a dialog outside any stacked command gets null.
            return manager == null ? null : manager.getCommandDocument(iDialog);
        }

        /// <summary>
        /// The listener is attached to the command that contains iDialog, not to iDialog itself. If
        /// iDialog has no manager above it, nothing is registered and no error is raised.
        /// </summary>
        public static void registerToDocumentChanged(com.quavanex.catjdialog.CATDialog iDialog, object iListener
            , string iMethod, object iData)
        {
            com.quavanex.catjdialog.CATDialog command = com.quavanex.catjdialog.CATDocumentManager
                .getCommand(iDialog);
            if (command == null) return;
            command.addCallback(command.getDocumentChangedNotification(), iListener, iMethod, iData);
        }

        /// <summary>
        /// Returns true as soon as any dialog on the path from iFrom upward, iFrom included,
        /// implements the multi-view interface and allows views. One that refuses does not stop the
        /// walk.
        /// </summary>
        public static bool allowsViews(com.quavanex.catjdialog.CATDialog iFrom)
        {
            if (iFrom == null) return false;
            for (com.quavanex.catjdialog.CATDialog dialog = iFrom; dialog != null; dialog = dialog.getParent())
            {
                if (dialog is com.quavanex.catjdialog.CATIMultiViewedDocMgr && ((com.quavanex.catjdialog.CATIMultiViewedDocMgr
                    ) dialog).allowsViews()) return true;
            }
            return false;
        }

        /// <summary>
        /// The defaults are written first and then overwritten by the arguments, so auto-kill and
        /// page ID always reflect iAutoKill and iName.
        /// </summary>
        public CATDocumentManager(com.quavanex.catjdialog.CATDialog iParent, string iName, com.quavanex.catjsystem.CATSession
             iSession, bool iAutoKill) : base(iParent, iName)
        {
            _autoKill = false;
            _terminated = false;
            _record = null;
            _pageID = null;
            _pageHookup = null;
            _broker = null;
            _stack = new java.util.Vector();
            _session = iSession;
            _autoKill = iAutoKill;
            _pageID = iName;
        }

        public CATDocumentManager(com.quavanex.catjdialog.CATDialog iParent, string iName, com.quavanex.catjsystem.CATSession
             iSession) : this(iParent, iName, iSession, false)
        {
        }

        /// <summary>
        /// The session comes from iParent, so iParent must not be null here.
        /// </summary>
        public CATDocumentManager(com.quavanex.catjdialog.CATDialog iParent, string iName) : this(iParent, 
            iName, iParent.getSession())
        {
        }

        /// <summary>
        /// Passing false means that, with record support present, the change is logged through a
        /// StateRecorder instead of being recorded as an activate call.
        /// </summary>
        public virtual com.quavanex.catjdialog.CATDialog activate(string iCommand, string iDocument)
        {
            return _internalDoActivate(false, iCommand, iDocument);
        }

        /// <summary>
        /// Pushes on top of the existing stack without clearing it. A null command or document is
        /// treated as an empty string.
        /// </summary>
        public virtual com.quavanex.catjdialog.CATDialog stack(string iCommand, string iDocument)
        {
            return _internalDoStack(true, iCommand, iDocument);
        }

        /// <summary>
        /// The pop does not log, so only the push logs record state. On an empty stack the pop does
        /// nothing and this becomes a plain push. A successful pop still sends the ActiveCommand
        /// notification before the new command is added.
        /// </summary>
        public virtual com.quavanex.catjdialog.CATDialog stackReplace(string iCommand, string iDocument)
        {
            _internalDoUnstack(false);
            return _internalDoStack(true, iCommand, iDocument);
        }

        /// <summary>
        /// The command's child name is derived from the simple class name, because no name is
        /// passed.
        /// </summary>
        public virtual com.quavanex.catjdialog.CATDialog stack(java.lang.Class iClass, string iDocument)
        {
            return _internalDoStack(true, true, iClass, iDocument, null);
        }

        /// <summary>
        /// Pops and destroys the top command, notifies listeners, then logs record state if record
        /// support exists. An empty stack is a no-op.
        /// </summary>
        public virtual void unstack()
        {
            _internalDoUnstack(true);
        }

        /// <summary>
        /// Returns null on an empty stack. It also returns null while a file-based entry is being
        /// built, because that entry is pushed before its dialog is assigned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual com.quavanex.catjdialog.CATDialog getActiveCommand()
        {
            if (_stack.size() == 0) return null;
            return ((com.quavanex.catjdialog.CATDocumentManager.Command)_stack.lastElement())._command;
        }

        public virtual com.quavanex.catjdialog.CATDialog getCommand()
        {
            return getActiveCommand();
        }

        /// <summary>
        /// Scans from the bottom and returns the first match. An entry matches when its dialog is
        /// the root of iCommandChild, or when its dialog is still null and its XMLDlg name equals
        /// the root's _messageCatalog. The second case holds while instanciate runs for that entry,
        /// so a command under construction can read its document.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual string getCommandDocument(com.quavanex.catjdialog.CATDialog iCommandChild)
        {
            if (_stack == null) return null;
            com.quavanex.catjdialog.CATDialog root = getCommandRoot(iCommandChild);
            for (int index = 0; index < _stack.size(); index++)
            {
                com.quavanex.catjdialog.CATDocumentManager.Command entry = (com.quavanex.catjdialog.CATDocumentManager.Command
                    )_stack.elementAt(index);
                if (entry._command == root || entry._command == null && com.ms.vjsharp.lang.StringImpl.equals(entry._xmlDlgFile, 
                    root._messageCatalog)) return entry._document;
            }
            return null;
        }

        /// <summary>
        /// The ancestor lookup with this manager and level 1 yields the root that
        /// getCommandDocument compares with stack entries.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual com.quavanex.catjdialog.CATDialog getCommandRoot(com.quavanex.catjdialog.CATDialog
             iCommandChild)
        {
            return com.quavanex.catjdialog.CATPrivate.getAncestorLevel(iCommandChild, this, 1);
        }

        public virtual com.quavanex.catjdialog.CATNotification getActiveCommandChangedNotification()
        {
            return _activeCommand;
        }

        /// <summary>
        /// Uses this session's catalog, or the current session's when this manager has none. A key
        /// missing from the catalog falls back to the given default, and the text is passed through
        /// replaceParameters with iParameter before display.
        /// </summary>
        public virtual void MessageBox(string iCatalog, string iTitleKey, string iTitleDft, string iTextKey, string
             iTextDft, string iParameter, int iSeverity)
        {
            com.quavanex.catjsystem.CATMessageCatalog catalog = getSession() != null ? 
                getSession().getMessageCatalog() : com.quavanex.catjsystem.CATSession.getCurrentSession(
                ).getMessageCatalog();
            string title = catalog.get(iCatalog, iTitleKey);
            string text = catalog.get(iCatalog, iTextKey);
            if (title == null) title = iTitleDft;
            if (text == null) text = iTextDft;
            text = com.quavanex.catjdialog.CATMessage.replaceParameters(text, iParameter);
            MessageBox(title, text, iSeverity);
        }

        /// <summary>
        /// The box is not a separate window: it is pushed on this stack as a class-built command
        /// named "MessageBox" and becomes the active command. If construction fails, null comes
        /// back and no properties are set.
        /// </summary>
        public virtual void MessageBox(string iTitle, string iDetails, int iSeverity)
        {
            _trace.traceText(new java.lang.StringBuffer().append("MessageBox(").append(iTitle).append(", ").append(
                iDetails).append(", ").append(iSeverity).append(")").ToString());
            com.quavanex.catjdialog.CATMessageBox box = (com.quavanex.catjdialog.CATMessageBox)_internalDoStack(
                true, true, java.lang.Class.FromType(typeof(com.quavanex.catjdialog.CATMessageBox)), null
                , "MessageBox");
            if (box != null)
            {
                box.setTitle(iTitle);
                box.setDetails(iDetails);
                box.setSeverity(iSeverity);
            }
        }

        /// <summary>
        /// The error is logged with iSeverity even when the box could not be built. iError is
        /// dereferenced at the end, so it must not be null.
        /// </summary>
        public virtual void errorBox(com.quavanex.catjsystem.CATError iError, string iApplication, int 
            iSeverity)
        {
            _trace.traceText(new java.lang.StringBuffer().append("errorBox(").append(iError).append(", ").append(
                iApplication).append(", ").append(iSeverity).append(")").ToString());
            com.quavanex.catjdialog.CATErrorBox box = (com.quavanex.catjdialog.CATErrorBox)_internalDoStack(
                true, true, java.lang.Class.FromType(typeof(com.quavanex.catjdialog.CATErrorBox))
                , null, "ErrorBox");
            if (box != null) box.setError(iError, iApplication, iSeverity);
            iError.log(iSeverity);
        }

        /// <summary>
        /// Looked up from the session environment on every call, so getSession must not return
        /// null.
        /// </summary>
        public virtual com.quavanex.catjdialog.CATSecurityManager getSecurityManager()
        {
            return (com.quavanex.catjdialog.CATSecurityManager)com.quavanex.catjsystem.CATServerManager
                .getServer(getSession().getEnv(), "CATSecurityManager");
        }

        /// <summary>
        /// A root manager counts as displayed. A nested one defers to the normal parent-based
        /// check.
        /// </summary>
        public override bool isDisplayed()
        {
            if (getParent() == null) return true;
            return base.isDisplayed();
        }

        /// <summary>
        /// Only the top of the stack counts as displayed, so commands buried under it stay hidden.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool isChildDisplayed(com.quavanex.catjdialog.CATDialog iChild)
        {
            return iChild == getActiveCommand();
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool displayChild(com.quavanex.catjdialog.CATDialog iChild)
        {
            // A request to display a buried command is refused with false.
            if (iChild != getActiveCommand()) return false;
            return base.displayChild(iChild);
        }

        /// <summary>
        /// Looks the path up under CATInstallPath and throws IOException when no file is found. The
        /// caller owns the returned reader and must close it.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        public virtual java.io.Reader getResource(string iPath)
        {
            java.io.File file = com.quavanex.catjsystem.CATUtilities.searchFile(_session.getEnv().getValue(
                "CATInstallPath", null), iPath);
            if (file == null) throw new java.io.IOException();
            return new java.io.InputStreamReader(new java.io.FileInputStream(file));
        }

        public override com.quavanex.catjsystem.CATSession getSession()
        {
            return _session;
        }

        /// <summary>
        /// The flag is set before the stack is cleared, so a repeated call returns at once.
        /// Commands are destroyed from the top down.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void _internalTerminate()
        {
            if (_terminated) return;
            _terminated = true;
            _removeAllCommands();
        }

        /// <summary>
        /// A nested manager always defers to its parent. On a root manager, replay takes precedence
        /// over record, and with neither set the result is NO_CTX.
        /// </summary>
        public override int getContext()
        {
            if (getParent() != null) return getParent().getContext();
            if (_odtSupport != null) return REPLAY_CTX;
            if (_record != null) return RECORD_CTX;
            return NO_CTX;
        }

        public override com.quavanex.catjdialog.CATRecord getRecordSupport()
        {
            // Falls back to the inherited record support when none has been set on this manager.
            if (_record == null) return base.getRecordSupport();
            return _record;
        }

        public virtual void _internalSetRecordSupport(com.quavanex.catjdialog.CATRecord iRecord)
        {
            _record = iRecord;
        }

        public override com.quavanex.catjsystem.catjsyodt.CATIOdtSupport getReplaySupport()
        {
            // Only the root's _odtSupport is used; a value set on a nested manager is ignored by
            // this getter.
            if (getParent() == null) return _odtSupport;
            return getParent().getReplaySupport();
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void _internalSetReplaySupport(com.quavanex.catjsystem.catjsyodt.CATIOdtSupport
             iSupport)
        {
            _odtSupport = iSupport;
        }

        public virtual void _internalSetPageID(string iPageID)
        {
            _pageID = iPageID;
        }

        public virtual string _internalGetPageID()
        {
            return _pageID;
        }

        public virtual void _internalSetPageHookup(com.quavanex.catjdialog.CATCallbackSource iSource)
        {
            _pageHookup = iSource;
        }

        public virtual com.quavanex.catjdialog.CATCallbackSource _internalGetPageHookup()
        {
            return _pageHookup;
        }

        public virtual void _internalSetActionBroker(com.quavanex.catjdialog.action.CATIActionBroker iSource
            )
        {
            _broker = iSource;
        }

        public virtual com.quavanex.catjdialog.action.CATIActionBroker _internalGetActionBroker()
        {
            return _broker;
        }

        public virtual bool isAutoKill()
        {
            return _autoKill;
        }

        public virtual bool isTerminated()
        {
            // True only when auto-kill is on and the stack is empty. The _terminated flag is not
            // read here.
            return _autoKill && _stack.size() == 0 && _autoKill;
        }

        /// <summary>
        /// Reuses the top command when its name matches. For example, with top "Edit" on document
        /// "A": activate("Edit","A") returns null because nothing changed, while
        /// activate("Edit","B") stores "B", sends _setDocument and returns the same dialog without
        /// recording. activate("View","A") empties the stack and builds View.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual com.quavanex.catjdialog.CATDialog _internalDoActivate(bool iRecord, string iCommand
            , string iDocument)
        {
            if (iCommand == null) iCommand = "";
            if (iDocument == null) iDocument = "";
            _trace.traceText(new java.lang.StringBuffer().append("activate ").append(iCommand).append("/").append(
                iDocument).ToString());
            com.quavanex.catjdialog.CATDocumentManager.Command top;
            if (_stack.size() > 0)
            {
                top = (com.quavanex.catjdialog.CATDocumentManager.Command)_stack.lastElement();
                // The comparison is against the top dialog's child name, and null was already
                // mapped to the empty string, so compareTo has two non-null values.
                if (com.ms.vjsharp.lang.StringImpl.compareTo(top._command.getName(), iCommand) == 0)
                {
                    if (com.ms.vjsharp.lang.StringImpl.compareTo(top._document, iDocument) == 0) return null;
                    top._document = iDocument;
                    top._command.sendNotification(com.quavanex.catjdialog.CATDialog._setDocument);
                    return top._command;
                }
            }
            // The whole stack is destroyed before the new command is built. If building fails,
            // only the error box it pushed, if any, remains on the stack.
            _removeAllCommands();
            com.quavanex.catjdialog.CATDocumentManager.Command added = _addCommand(iCommand, iDocument);
            if (added == null) return null;
            // With record support, the activation is recorded directly when iRecord is true;
            // otherwise a deferred state check is queued.
            if (getRecordSupport() != null)
            {
                if (iRecord) this.getRecordSupport().recordActivate(this, iCommand, iDocument);
                else logRecordState();
            }
            return added._command;
        }

        /// <summary>
        /// Adds without clearing. iCheck decides whether a deferred state check is queued; internal
        /// callers such as the licensing path pass false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [com.ms.vjsharp.cor.JavaFlags(36)]
        public virtual com.quavanex.catjdialog.CATDialog _internalDoStack(bool iCheck, string iCommand, 
            string iDocument)
        {
            if (iCommand == null) iCommand = "";
            if (iDocument == null) iDocument = "";
            com.quavanex.catjdialog.CATDocumentManager.Command added = _addCommand(iCommand, iDocument);
            if (added == null) return null;
            if (iCheck && getRecordSupport() != null) logRecordState();
            return added._command;
        }

        /// <summary>
        /// Builds the command from a class and pushes it. iCommandName, when null, is derived from
        /// the class name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [com.ms.vjsharp.cor.JavaFlags(36)]
        public virtual com.quavanex.catjdialog.CATDialog _internalDoStack(bool iCheck, bool iInStacker, 
            java.lang.Class iClass, string iDocument, string iCommandName)
        {
            if (iDocument == null) iDocument = "";
            com.quavanex.catjdialog.CATDocumentManager.Command added = _addCommand(iClass, iDocument, iCommandName
                );
            if (added == null) return null;
            if (iCheck && getRecordSupport() != null) logRecordState();
            return added._command;
        }

        /// <summary>
        /// Returns false on an empty stack without notifying listeners. Otherwise it sends
        /// ActiveCommand after removal, so listeners see the new top.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual bool _internalDoUnstack(bool iCheck)
        {
            com.quavanex.catjdialog.CATDocumentManager.Command removed = _removeLastCommand();
            if (removed == null) return false;
            sendNotification(_activeCommand);
            if (iCheck && getRecordSupport() != null) logRecordState();
            return true;
        }

        /// <summary>
        /// At most one recorder per manager path per session is pending at a time. Later stack
        /// changes in the same event find the property and add nothing, so one event yields one
        /// check.
        /// </summary>
        private void logRecordState()
        {
            com.quavanex.catjdialog.CATDocumentManager.StateRecorder recorder = (com.quavanex.catjdialog.CATDocumentManager.StateRecorder
                )getSession().getProperty(new java.lang.StringBuffer().append(getPath()).append("@StateRecorder").ToString());
            if (recorder != null) return;
            getSession().setProperty(new java.lang.StringBuffer().append(getPath()).append("@StateRecorder").ToString(), new com.quavanex.catjdialog.CATDocumentManager.StateRecorder(
                this));
        }

        /// <summary>
        /// Removes the first entry, from the bottom, whose dialog name equals iCommandName,
        /// skipping entries still being built. Unlike unstack, it sends no ActiveCommand
        /// notification and queues no state check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [com.ms.vjsharp.cor.JavaFlags(36)]
        public virtual com.quavanex.catjdialog.CATDocumentManager.Command _removeCommand(string iCommandName
            )
        {
            for (int index = 0; index < _stack.size(); index++)
            {
                com.quavanex.catjdialog.CATDocumentManager.Command entry = (com.quavanex.catjdialog.CATDocumentManager.Command
                    )_stack.elementAt(index);
                if (entry._command != null && com.ms.vjsharp.lang.StringImpl.equals(entry._command.getName(), iCommandName
                    ))
                {
                    entry._command.requestDestruction();
                    _trace.traceText(new java.lang.StringBuffer().append("remove command ").append(entry._command).append(
                        "/").append(entry._document).ToString());
                    _stack.removeElementAt(index);
                    return entry;
                }
            }
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [com.ms.vjsharp.cor.JavaFlags(36)]
        public virtual com.quavanex.catjdialog.CATDocumentManager.Command _removeLastCommand()
        {
            if (_stack.size() == 0) return null;
            com.quavanex.catjdialog.CATDocumentManager.Command last = (com.quavanex.catjdialog.CATDocumentManager.Command
                )_stack.lastElement();
            _trace.traceText(new java.lang.StringBuffer().append("remove last command ").append(
                last._command).append("/").append(last._document).ToString());
            // removeElement uses equality, and Command does not override Equals here, so this
            // removes this very entry.
            _stack.removeElement(last);
            if (last._command != null) last._command.requestDestruction();
            return last;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void _removeAllCommands()
        {
            while (_removeLastCommand() != null) ;
        }

        /// <summary>
        /// Resolves a command name to an XMLDlg file under the install path, checks authorization,
        /// pushes a placeholder entry and then instantiates the dialog. It returns the entry, or
        /// null on any failure after showing an error box.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [com.ms.vjsharp.cor.JavaFlags(36)]
        public virtual com.quavanex.catjdialog.CATDocumentManager.Command _addCommand(string iCommand, string
             iDocument)
        {
            if (iCommand == null) iCommand = "";
            if (iDocument == null) iDocument = "";
            _trace.traceText(new java.lang.StringBuffer().append("add command from file ").append(
                iCommand).append("/").append(iDocument).ToString());
            string installPath = _session.getEnv().getValue("CATInstallPath", null);
            // The name is looked up as resources/dialog/<name>.XMLDlg relative to the
            // CATInstallPath value.
            java.io.File file = com.quavanex.catjsystem.CATUtilities.searchFile(installPath, new java.lang.StringBuffer().append(
                "resources/dialog/").append(iCommand).append(".XMLDlg").ToString());
            // Not found: an error box is stacked with catalog texts, or English ones when the
            // catalog is missing, a line goes to stderr, and null is returned.
            if (file == null)
            {
                java.util.Properties catalog = _session.getMessageCatalog().getCatalog("DocumentManager");
                if (catalog != null) MessageBox(catalog.getProperty("NotFound"), new java.lang.StringBuffer().append(catalog.getProperty("TheCommand")).append(" [").append(iCommand).append(
                    "] ").append(catalog.getProperty("NotExist")).ToString(), com.quavanex.catjdialog.CATMessageBox.ERROR);
                else MessageBox("Not Found", "The command [" + iCommand + "] does not exist.", com.quavanex.catjdialog.CATMessageBox.ERROR
                    );
                java.lang.System.err.println("DocumentManager: command [" + iCommand + "] not found.");
                return null;
            }
            try
            {
                // The canonical file name replaces the requested one so the command is named by
                // the real file casing; on failure the found file's name is kept.
                iCommand = new java.io.File(file.getCanonicalPath()).getName();
            }
            catch (java.io.IOException e)
            {
                e.printStackTrace();
                iCommand = file.getName();
            }
            // Strips the extension by length. For example, "Edit.XMLDlg" has 11 characters minus
            // 7, giving substring(0, 4), which is "Edit".
            iCommand = com.ms.vjsharp.lang.StringImpl.substring(iCommand, 0, com.ms.vjsharp.lang.StringImpl.length(
                iCommand) - com.ms.vjsharp.lang.StringImpl.length(".XMLDlg"));
            // Authorization is checked against the resolved name, not the name the caller passed.
            if (!getSecurityManager().isAuthorized(_session, iCommand))
            {
                java.util.Properties catalog = _session.getMessageCatalog().getCatalog("DocumentManager");
                if (catalog != null) MessageBox(catalog.getProperty("NotAuthorized"), new java.lang.StringBuffer().append(catalog.getProperty("TheCommand")).append(" [").append(iCommand).append(
                    "] ").append(catalog.getProperty("NotAuthorizedText")).ToString(), com.quavanex.catjdialog.CATMessageBox.ERROR);
                else MessageBox("Not Authorized", "The command [" + iCommand + "] is not authorized."
                    , com.quavanex.catjdialog.CATMessageBox.ERROR);
                java.lang.System.err.println("DocumentManager: command [" + iCommand + "] is not authorized."
                    );
                return null;
            }
            // The entry is pushed with a null dialog and its XMLDlg name before instanciate runs.
            // This lets getCommandDocument resolve the document during construction. The child
            // name is reserved before the push.
            com.quavanex.catjdialog.CATDocumentManager.Command entry = new com.quavanex.catjdialog.CATDocumentManager.Command(
                this);
            entry._document = iDocument;
            entry._command = null;
            entry._xmlDlgFile = iCommand;
            string childName = com.quavanex.catjdialog.CATPrivate.getFreeChildrenName(this, iCommand);
            _stack.addElement(entry);
            try
            {
                // After the dialog exists, it is told its document and then listeners learn of the
                // new top.
                entry._command = this.instanciate(iCommand, childName);
                entry._command.sendNotification(com.quavanex.catjdialog.CATDialog._setDocument);
                sendNotification(_activeCommand);
            }
            catch (com.quavanex.catjsystem.CATLicensingError)
            {
                _stack.removeElement(entry);
                com.quavanex.catjdialog.CATDialog child = getChild(childName);
                if (child != null) child.requestDestruction();
                _internalDoStack(false, "CATJadLicenseGroup", null);
                MessageBox("DocumentManager", "NotLicensed", "No License", "NotLicensedText", "No license authorizing command [/p1] is active."
                    , iCommand, 2);
                java.lang.System.err.println("DocumentManager: No license authorizing command [" + iCommand + "] is active."
                    );
            }
            finally
            {
                // Runs for every outcome, including exceptions that are not caught here and
                // propagate afterwards. A null dialog means construction failed, so the entry is
                // removed and any child under the reserved name is destroyed.
                if (entry._command == null)
                {
                    _stack.removeElement(entry);
                    com.quavanex.catjdialog.CATDialog child = getChild(childName);
                    if (child != null) child.requestDestruction();
                    entry = null;
                }
                else if (!_stack.contains(entry))
                {
                    if (entry._command != null) entry._command.requestDestruction();
                    entry = null;
                }
            }
            return entry;
        }

        /// <summary>
        /// Builds a command by reflection instead of from a file. The entry is pushed before
        /// construction; it carries no XMLDlg name, so getCommandDocument can match it only by its
        /// dialog.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [com.ms.vjsharp.cor.JavaFlags(36)]
        public virtual com.quavanex.catjdialog.CATDocumentManager.Command _addCommand(java.lang.Class iClass
            , string iDocument, string iCommandName)
        {
            if (iDocument == null) iDocument = "";
            if (iCommandName == null)
            {
                iCommandName = iClass.getName();
                // 46 is the character '.', so "com.quavanex.catjdialog.CATMessageBox" becomes
                // "CATMessageBox". A name with no dot, or only a leading one, is kept whole.
                int dot = com.ms.vjsharp.lang.StringImpl.lastIndexOf(iCommandName, 46);
                if (dot > 0) iCommandName = com.ms.vjsharp.lang.StringImpl.substring(iCommandName, dot + 1);
            }
            _trace.traceText(new java.lang.StringBuffer().append("add command from class ")
                .append(iClass.getName()).append("/").append(iDocument).ToString());
            com.quavanex.catjdialog.CATDocumentManager.Command entry = new com.quavanex.catjdialog.CATDocumentManager.Command(
                this);
            entry._document = iDocument;
            _stack.addElement(entry);
            // Unlike the file path, the child name is computed after the entry has been pushed.
            string childName = com.quavanex.catjdialog.CATPrivate.getFreeChildrenName(this, iCommandName);
            try
            {
                // The class needs a public constructor taking a CATDialog parent and a string
                // name. Without one, the NoSuchMethodException is swallowed and the result is
                // null.
                java.lang.reflect.Constructor constructor = iClass.getConstructor(new java.lang.Class[] { java.lang.Class.FromType(
                    typeof(com.quavanex.catjdialog.CATDialog)), java.lang.Class.FromType(typeof(string)) })
                    ;
                entry._command = (com.quavanex.catjdialog.CATDialog)constructor.newInstance(new object[] { this, childName }
                    );
                entry._command.sendNotification(com.quavanex.catjdialog.CATDialog._setDocument);
                // The notification is sent only if the new entry is still on top. If the
                // constructor stacked another command above it, that push already notified.
                if (_stack.size() > 0 && _stack.lastElement().Equals(entry)) sendNotification(_activeCommand);
            }
            catch (java.lang.NoSuchMethodException)
            {
            }
            catch (java.lang.reflect.InvocationTargetException e)
            {
                // A CATRuntimeError thrown inside the constructor is rethrown once the finally
                // block has removed the entry. Any other cause is swallowed and the result is
                // null.
                if (e.getTargetException() is com.quavanex.catjsystem.CATRuntimeError) throw (com.quavanex.catjsystem.CATRuntimeError
                    )e.getTargetException();
            }
            catch (java.lang.IllegalAccessException)
            {
            }
            catch (java.lang.InstantiationException)
            {
            }
            finally
            {
                // A null dialog means construction failed or was swallowed, so the placeholder
                // entry is removed and null is returned.
                if (entry._command == null)
                {
                    _stack.removeElement(entry);
                    entry = null;
                }
            }
            return entry;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [System.Obsolete(null, false)]
        public virtual string getDocument()
        {
            com.quavanex.catjsystem.CATTrace.printDeprecatedMessage("public static String getDocument(CATDialog)"
                );
            string document = null;
            java.util.Enumeration elements = _stack.elements();
            com.quavanex.catjdialog.CATDocumentManager.Command entry;
            while (elements.hasMoreElements())
            {
                entry = (com.quavanex.catjdialog.CATDocumentManager.Command)elements.nextElement();
                document = entry._document;
            }
            return document;
        }

        [System.Obsolete(null, false)]
        public virtual void setBookmark(string iURL, string iName)
        {
            // Forwarded to the session manager of this manager's session.
            com.quavanex.catjdialog.CATSessionManager.getSessionManager(getSession()).setBookmark(iURL, 
                iName);
        }

        [System.Obsolete(null, false)]
        public virtual void setClipboard(string iText)
        {
            com.quavanex.catjdialog.CATSessionManager.getSessionManager(getSession()).setClipboard(iText
                );
        }

        [com.ms.vjsharp.cor.JavaFlags(36)]
        [com.ms.vjsharp.cor.InnerAttribute]
        public class StateRecorder
        {
            [com.ms.vjsharp.cor.JavaFlags(32770)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            private com.quavanex.catjdialog.CATDocumentManager _manager;
            public StateRecorder(com.quavanex.catjdialog.CATDocumentManager iManager)
            {
                _manager = iManager;
                if (iManager == null) com.ms.vjsharp.lang.ObjectImpl.getClass(iManager);
                // Registration ties this recorder to the end of event processing for the manager's
                // session.
                com.quavanex.catjdialog.CATPrivate.registerToEndOfEventProcessing(iManager.getSession(), this, "onBeforeRendering"
                    , null);
            }

            /// <summary>
            /// The session property is removed and the listener unregistered first, so the next
            /// stack change in a later event queues a fresh recorder. It records nothing when
            /// record support or an active command is missing.
            /// </summary>
            public virtual void onBeforeRendering(com.quavanex.catjdialog.CATDialog iDialog, com.quavanex.catjdialog.CATNotification
                 iNotification, object iData)
            {
                _manager.getSession().removeProperty(new java.lang.StringBuffer().append(_manager.getPath()).append("@StateRecorder").ToString());
                com.quavanex.catjdialog.CATPrivate.unregisterToEndOfEventProcessing(_manager.getSession(), this
                    , "onBeforeRendering", null);
                if (_manager.getRecordSupport() == null) return;
                com.quavanex.catjdialog.CATDialog command = _manager.getActiveCommand();
                if (command == null) return;
                // The document is found through the static getDocument, which asks this manager,
                // the command's parent, to match the command in its stack.
                _manager.getRecordSupport().recordCheckCommand(_manager, command._messageCatalog, com.quavanex.catjdialog.CATDocumentManager
                    .getDocument(command));
            }

            [com.ms.vjsharp.cor.JavaFlags(4227077)]
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override string ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }

        [com.ms.vjsharp.cor.InnerAttribute]
        [com.ms.vjsharp.cor.JavaFlags(36)]
        [com.ms.vjsharp.cor.JavaInterfaces("1;java/io/Serializable;")]
        public class Command : java.io.Serializable
        {
            public string _document;
            [System.NonSerialized]
            [com.ms.vjsharp.cor.JavaFlags(129)]
            public com.quavanex.catjdialog.CATDialog _command;
            public string _xmlDlgFile;
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            [com.ms.vjsharp.cor.JavaFlags(32770)]
            private com.quavanex.catjdialog.CATDocumentManager _manager;
            [com.ms.vjsharp.cor.JavaFlags(4)]
            public Command(com.quavanex.catjdialog.CATDocumentManager iManager)
            {
                _manager = iManager;
                if (iManager == null) com.ms.vjsharp.lang.ObjectImpl.getClass(iManager);
            }

            [com.ms.vjsharp.cor.JavaFlags(4227077)]
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override string ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }
    }
}
