namespace com.quavanex.catjdialog
{
using System;

using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyodt;
using com.quavanex.catjsystem.catjsyscriptengine;

/// This utility class is used by the executable to replay ODT scripts and check the CATIA
/// using java technology. ~
/// The java code is generated ~
/// @version 1.0 ~
/// @since OCTOBER 2003
public class CATReplay
    : CATIOdt
{

    /// <summary>
    /// Failure codes. Codes 2 and 3 travel in ReplayException; code 7 is stored in _returnCode and
    /// does not stop the script.
    /// </summary>
    private static int RC_MISSING_ARG = 1;
    private static int RC_WIDGET_NOT_FOUND = 2;
    private static int RC_WIDGET_NOT_DISPLAYED = 3;
    private static int RC_BAD_OPERATION = 4;
    private static int RC_UNKNOWN_TREE_OP = 5;
    private static int RC_TREE_ELT_NOT_FOUND = 6;
    private static int RC_CHECK_FAILED = 7;
    private CATSessionManager _sessionMgr;
    private CATIOdtSupport _support;
    /// <summary>
    /// In the shown code this is only ever set to RC_CHECK_FAILED. Once a check fails, it stays
    /// failed, because later passing checks do not reset it.
    /// </summary>
    private int _returnCode;
    private CATNotificationList _notifications;
    private CATScriptInterpretor _interpretor;

    public CATReplay(CATIOdtSupport iSupport)
    {
        _support = iSupport;
        _notifications = new CATNotificationList();
        _interpretor = new CATScriptInterpretor();
    }

    /// Runs a recorded script; a ReplayException stops it ~
    /// @return 0, or RC_CHECK_FAILED when a check failed ~
    public virtual int replay(String iScript)
    {
        _interpretor.run(iScript, this);
        return _returnCode;
    }

    /// returns an environment value ~
    /// @param iEnvName The environment name ~
    /// @return The value ~
    public virtual String SCRIPT_GetEnv(String iEnvName)
    {
        return _support.getenv(iEnvName);
    }
    /// Returns theCATIA session ~
    /// @return The session ~
    public virtual CATSession SCRIPT_GetSession()
    {
        return _support.getSession();
    }
    /// Creates a hashtable from a matrix ~
    /// @param iArray The array ~
    /// @return the filled table ~
    public virtual java.util.Hashtable SCRIPT_NewHashtable(Object[] iArray)
    {
        // A null array gives an empty table. Every element must be an Object[] with at least two
        // entries: the key at index 0 and the value at index 1. A null key or value makes
        // Hashtable.put throw. A repeated key keeps the last value, so {{"a",1},{"a",2}} maps "a"
        // to 2.
        java.util.Hashtable table = new java.util.Hashtable();
        if (iArray == null)
        {
            return table;
        }
        for (int i = 0; i < iArray.Length; i++)
        {
            Object[] item = (Object[])iArray[i];
            table.put(item[0], item[1]);
        }
        return table;
    }
    /// Should no more be used  ~
    /// @param iRecordVersion Unused ~
    public virtual void SCRIPT_SetRecordVersion(int iRecordVersion)
    {
    }
    /// Should no more be used  ~
    /// @param iChecksum Unused ~
    public virtual void SCRIPT_Checksum(String iChecksum)
    {
    }
    /// Should no more be used  ~
    /// @return Should no more be used  ~
    public virtual CATSessionManager SCRIPT_NewStackerSessionManager()
    {
        _support.printTrace("Warning: Stack mode not supported anymore. You will probably have to re-record your ODT.");
        // Replaces any previous manager and registers it for the session, so windows found through
        // the old manager are no longer reachable by name.
        _sessionMgr = new CATSessionManager((CATBrowserProperties)null, _support.getSession());
        CATSessionManager.setSessionManager(_support.getSession(), _sessionMgr);
        return _sessionMgr;
    }
    /// Creates a new session manager ~
    /// @return The created session manager ~
    public virtual CATSessionManager SCRIPT_NewSessionManager()
    {
        _sessionMgr = new CATSessionManager((CATBrowserProperties)null, _support.getSession());
        CATSessionManager.setSessionManager(_support.getSession(), _sessionMgr);
        return _sessionMgr;
    }
    /// Returns a top window ~
    /// @param iMgrName The window name ~
    /// @return The returned window ~
    public virtual CATDocumentManager SCRIPT_GetWindow(String iMgrName)
    {
        // Create sessionMgr if not already done (for replay without external pgm) ~
        if (_sessionMgr == null)
        {
            // Lazy creation lets a script fetch windows without calling SCRIPT_NewSessionManager
            // first.
            SCRIPT_NewSessionManager();
        }
        return _sessionMgr.getCommandWindow(iMgrName);
    }
    /// Returns a new top window ~
    /// @param iMgrName The window name ~
    /// @return The returned window ~
    public virtual CATDocumentManager SCRIPT_NewWindow(String iMgrName)
    {
        _support.printTrace("## New Window: " + iMgrName);
        // Create sessionMgr if not already done (for replay without external pgm) ~
        if (_sessionMgr == null)
        {
            SCRIPT_NewSessionManager();
        }
        CATDocumentManager cw = _sessionMgr.newCommandWindow(iMgrName, false);
        // A new window needs the replay support before any command is activated in it.
        cw._internalSetReplaySupport(_support);
        return cw;
    }
    /// Activates a commande ~
    /// @param iCommand The command ~
    /// @param iDocument The document ~
    /// @throws ReplayException if a command can't be launched ~
    public virtual void SCRIPT_ActivateCommand(String iMgrName, String iCommand, String iDocument)
    {
        _support.printTrace("## Activate command: " + iCommand + "/" + iDocument);
        // Create sessionMgr if not already done (for replay without external pgm) ~
        if (_sessionMgr == null)
        {
            SCRIPT_NewSessionManager();
        }
        // Reuses the named window if it exists; otherwise creates it with the same setup as
        // SCRIPT_NewWindow.
        CATDocumentManager cw = _sessionMgr.getCommandWindow(iMgrName);
        if (cw == null)
        {
            cw = _sessionMgr.newCommandWindow(iMgrName, false);
            cw._internalSetReplaySupport(_support);
        }
        cw._internalDoActivate(false, iCommand, iDocument);
    }
    /// Checkcommand
    public virtual void SCRIPT_CheckCommand(String iMgrPath, String iCommand, String iDocument)
    {
        _support.printTrace("## CheckCommand in [" + iMgrPath + "]: " + iCommand + "/" + iDocument);
        CATDocumentManager cw;
        // Search widget (throws an exception if not found) ~
        CATDialog srchWidget = searchWidget(iMgrPath);
        // A path that resolves to any other widget type is reported as not found, not as a check
        // failure.
        if (!(srchWidget is CATDocumentManager))
        {
            throw new ReplayException(RC_WIDGET_NOT_FOUND, "Widget is not a CATDocumentManager: " + iMgrPath);
        }
        cw = (CATDocumentManager)srchWidget;
        CATDialog command = cw.getCommand();
        // A mismatch only records RC_CHECK_FAILED and returns. Checks after the first failing one
        // are skipped. A null expected value matches only a null actual value.
        if (command == null)
        {
            _support.printTrace("## Check failed: command is null");
            _returnCode = RC_CHECK_FAILED;
            return;
        }
        String srchCommand = CATDocumentManager.getCommandName(command);
        String srchDoc = CATDocumentManager.getDocument(command);
        if (!equals(iCommand, srchCommand))
        {
            _support.printTrace("## Check failed: command is [" + srchCommand + "]");
            _returnCode = RC_CHECK_FAILED;
            return;
        }
        if (!equals(iDocument, srchDoc))
        {
            _support.printTrace("## Check failed: document is [" + srchDoc + "]");
            _returnCode = RC_CHECK_FAILED;
            return;
        }
    }
    /// Flushes the notification wating in the list ~
    public virtual void SCRIPT_FlushEvents()
    {
        // Unlike the window methods, this does not create a session manager. It needs one to exist
        // already.
        _notifications.flush();

        // Deletes the volatile properties of the session (bug 347487) ~
        java.util.Enumeration en = _sessionMgr.getSession().getVolatileProperties();
        // Every volatile property the enumeration yields is removed, so none carries over into the
        // next replay step.
        if (en != null)
        {
            while (en.hasMoreElements())
            {
                String name = (String)en.nextElement();
                _sessionMgr.getSession().removeVolatileProperty(name);
            }
        }
    }

    /// Search a full path widget. Search is contextual and from the entry point
    /// session. For instance, in the command tree, the following iDialogPath
    /// points to the selection triangle of object encap03.igr:
    ///
    /// /Document Manager/2D importSubWindow database V2D files importer/importContentArea/Leveltree_List/OrderedList_DP/ExpandItem_CKB ~
    ///
    /// Hence the '/' is the delimiter. For widgets with specific matrix/table
    /// addressing, the delimiter is '#' as in ~
    ///
    /// /Document Manager/2D importSubWindow database V2D files importer/importContentArea/Leveltree_List/OrderedList_DP#0:2/ExpandItem_CKB ~
    ///
    /// in the tree, to select Product part, where Product is target at (0,2) ~
    /// @param iDialogPath The path ~
    /// @return The widget ~
    /// @throws ReplayException if widget not found ~
    private CATDialog searchDisplayedWidget(String iDialogPath)
    {
        // StringTokenizer splits only on '/'. A '#' suffix such as "OrderedList_DP#0:2" stays
        // inside its token and is passed whole to getChild. A path with no tokens makes nextToken
        // throw NoSuchElementException instead of ReplayException.
        java.util.StringTokenizer tok = new java.util.StringTokenizer(iDialogPath, "/");
        // StringBuffer used for error messages.
        // normally unecessary calculations are performed if used with +
        // so for effciency and better error messages StringBuffer is used. ~
        java.lang.StringBuffer sb = new java.lang.StringBuffer();
        String token;
        // The '/' that precedes the top DocumentManager is optional and will
        // generate an empty token we just ignore ~
        token = tok.nextToken();
        if (token.Length == 0)
        {
            token = tok.nextToken();
        }
        // The top of the path must be a documentmanager ~
        CATDocumentManager cw = _sessionMgr.getCommandWindow(token);
        if (cw == null)
        {
            throw new CATReplay.ReplayException(RC_WIDGET_NOT_FOUND, "No DocumentManager with name [" + token + "] found.");
        }
        // sb holds only the part of the path resolved so far, so error messages point at the
        // parent where the lookup stopped.
        sb.append('/');
        sb.append(token);
        // local vars ~
        CATDialog srchWidget = cw;
        // loop on tokens ~
        while (tok.hasMoreTokens())
        {
            token = tok.nextToken();
            // Next widget ~
            CATDialog child = srchWidget.getChild(token);
            // Each step must pass three tests in order: the child exists, its own visibility is
            // set, and its parent reports it displayed. All three failures use
            // RC_WIDGET_NOT_FOUND.
            if (child == null)
            {
                throw new CATReplay.ReplayException(RC_WIDGET_NOT_FOUND, "Widget [" + token + "] not found in [" + sb.ToString() + "]");
            }
            // Must be visible ~
            if (!child.getVisibility())
            {
                throw new CATReplay.ReplayException(RC_WIDGET_NOT_FOUND, "Widget [" + token + "] in [" + sb.ToString() + "] visibility is unset");
            }
            // Must be displayed ~
            if (!srchWidget.isChildDisplayed(child))
            {
                throw new CATReplay.ReplayException(RC_WIDGET_NOT_FOUND, "Widget [" + token + "] not currently displayed by its father [" + sb.ToString() + "]");
            }
            // ok, get next ~
            srchWidget = child;
            sb.append('/');
            sb.append(token);
        }
        // All the path has been used, the value is there ~
        return srchWidget;
    }

    /// Search a full path widget. Search is contextual and from the entry point
    /// session. For instance, in the command tree, the following iDialogPath
    /// points to the selection triangle of object encap03.igr:
    ///
    /// /Document Manager/2D importSubWindow database V2D files importer/importContentArea/Leveltree_List/OrderedList_DP/ExpandItem_CKB ~
    ///
    /// Hence the '/' is the delimiter. For widgets with specific matrix/table
    /// addressing, the delimiter is '#' as in ~
    ///
    /// /Document Manager/2D importSubWindow database V2D files importer/importContentArea/Leveltree_List/OrderedList_DP#0:2/ExpandItem_CKB ~
    ///
    /// in the tree, to select Product part, where Product is target at (0,2) ~
    /// @param iDialogPath The path ~
    /// @return The widget ~
    /// @throws ReplayException if widget not found ~
    private CATDialog searchWidget(String iDialogPath)
    {
        java.util.StringTokenizer tok = new java.util.StringTokenizer(iDialogPath, "/");
        // StringBuffer used for error messages.
        // normally unecessary calculations are performed if used with +
        // so for effciency and better error messages StringBuffer is used. ~
        java.lang.StringBuffer sb = new java.lang.StringBuffer();
        String token;
        // The '/' that preceeds the top DocumentManager is optional and will
        // generate an empty token we just ignore ~
        token = tok.nextToken();
        if (token.Length == 0)
        {
            token = tok.nextToken();
        }
        // The top of the path must be a documentmanager ~
        CATDocumentManager cw = _sessionMgr.getCommandWindow(token);
        if (cw == null)
        {
            throw new CATReplay.ReplayException(RC_WIDGET_NOT_FOUND, "No DocumentManager with name [" + token + "] found.");
        }
        sb.append('/');
        sb.append(token);
        // local vars ~
        CATDialog srchWidget = cw;
        // loop on tokens ~
        while (tok.hasMoreTokens())
        {
            token = tok.nextToken();
            // Next widget ~
            srchWidget = srchWidget.getChild(token);
            if (srchWidget == null)
            {
                throw new CATReplay.ReplayException(RC_WIDGET_NOT_FOUND, "Widget [" + token + "] not found in [" + sb.ToString() + "]");
            }
            sb.append('/');
            sb.append(token);
        }
        // All the path has been used, the value is there ~
        return srchWidget;
    }
    /// Returns a widget ~
    /// @param iDialogPath The path ~
    /// @return The widget ~
    /// @throws ReplayException if no widget found ~
    public virtual CATDialog SCRIPT_GetWidget(String iDialogPath)
    {
        return searchWidget(iDialogPath);
    }
    /// Returns a visible widget ~
    /// @param iDialogPath The path ~
    /// @return The widget ~
    /// @throws ReplayException if no widget found ~
    public virtual CATDialog SCRIPT_GetVisibleWidget(String iDialogPath)
    {
        CATDialog widget = searchDisplayedWidget(iDialogPath);
        if (widget == null)
        {
            throw new CATReplay.ReplayException(RC_WIDGET_NOT_FOUND, "Widget not found: [" + iDialogPath + "]");
        }
        // The last widget also gets its own isDisplayed test. Only this failure uses
        // RC_WIDGET_NOT_DISPLAYED; failures on the path before it use RC_WIDGET_NOT_FOUND.
        if (!widget.isDisplayed())
        {
            throw new CATReplay.ReplayException(RC_WIDGET_NOT_DISPLAYED, "Widget not displayed: [" + iDialogPath + "]");
        }
        return widget;
    }
    /// Loads a data table from a file ~
    /// @param iFilename The file name ~
    /// @return The table ~
    public virtual CATReplay.DataTable SCRIPT_LoadTable(String iFilename)
    {
        // The file is located through the replay support and parsed completely inside the
        // DataTable constructor.
        java.io.InputStream input = _support.readOdtInFile(iFilename);
        try { return new CATReplay.DataTable(input); }
        finally { input.close(); }
    }
    /// Returns the notifications list ~
    /// @return The list ~
    public virtual CATNotificationList SCRIPT_GetEventsList()
    {
        return _notifications;
    }
    /// Creates a virtual cell selection from line and column numbers.
    /// Note that this  will not work for operations that uses only UI
    /// gestures as this functionality works on the ODT interface using
    /// onMap calls with no access to the UI. For editing tables, use
    /// biased column (less than 0) ~
    /// @param iRow The line ~
    /// @param iCol The column ~
    /// @return The selection ~
    public virtual CATCellSelection SCRIPT_CellSelection(int iRow, int iCol)
    {
        return new CATCellSelection(iRow, iCol);
    }
    /// Creates a virtual cell selection from key and column numbers.
    /// Note that this  will not work for operations that uses only UI
    /// gestures as this functionality works on the ODT interface using
    /// onMap calls with no access to the UI. For editing tables, use
    /// biased column (less than 0) ~
    /// @param iKey The key ~
    /// @param iCol The column ~
    /// @return The selection ~
    public virtual CATCellSelection SCRIPT_CellSelection(String iKey, int iCol)
    {
        return new CATCellSelection(iKey, iCol);
    }
    /// Creates a sparse cell selection from key and column numbers (to avoid
    /// crashes events in case of Key was not recorded and transformed to Row )
    /// Note that this  will not work for operations that uses only UI
    /// gestures as this functionality works on the ODT interface using
    /// onMap calls with no access to the UI. For editing tables, use
    /// biased column (less than 0) ~
    /// @param iKey The key ~
    /// @param iCol The column ~
    /// @return The selection ~
    public virtual CATCellSelection SCRIPT_Cell(String iKey, int iCol)
    {
        // Same result as SCRIPT_CellSelection(iKey, iCol).
        return SCRIPT_CellSelection(iKey, iCol);
    }
    /// Trace function ~
    /// @param iMessage The message to trace ~
    public virtual void SCRIPT_Trace(String iMessage)
    {
        _support.printTrace("##Script## " + iMessage);
    }
    /// Checks that two objects are equal ~
    /// @return true if they are equal ~
    public virtual bool SCRIPT_Check(Object obj1, Object obj2)
    {
        // A mismatch does not throw. The script continues and the caller gets false, while
        // _returnCode keeps the failure.
        bool ok = equals(obj1, obj2);
        if (!ok)
        {
            _support.printTrace("## Check failed: [" + obj1 + "] != [" + obj2 + "]");
            _returnCode = RC_CHECK_FAILED;
        }
        return ok;
    }
    /// Activates a trace ~
    /// @param iTraceName The trace name ~
    public virtual void SCRIPT_ActivateTrace(String iTraceName)
    {
        _support.activateTrace(iTraceName);
    }

    /// <summary>
    /// Null-safe equality: two nulls are equal. Otherwise obj1.Equals decides with no type
    /// conversion, so 1 and "1" differ.
    /// </summary>
    private static bool equals(Object obj1, Object obj2)
    {
        if (obj1 == null)
            return (obj2 == null);
        return obj1.Equals(obj2);
    }
    /// <summary>
    /// Follows a dotted chain of public no-argument methods. For "getA.getB" it calls o.getA(),
    /// then getB() on that result. A missing method makes getMethod throw. A null intermediate
    /// result fails on GetType. An empty segment never names a method.
    /// </summary>
    private static Object recurInvoke(Object o, String methods)
    {
        String prefix = null;
        String suffix = null;
        // Only the first '.' is split off here; the rest of the chain is handled by the recursive
        // call.
        int i = methods.IndexOf('.');
        if (i < 0)
        {
            prefix = methods;
        }
        else
        {
            prefix = methods.Substring(0, i);
            suffix = methods.Substring(i + 1);
        }
        java.lang.reflect.Method method = java.lang.Class.FromType(o.GetType()).getMethod(prefix, new java.lang.Class[0]);
        Object result = method.invoke(o, new Object[0]);
        if (suffix == null)
        {
            return result;
        }
        return recurInvoke(result, suffix);
    }

    public class DataTable
        : CATMessageCatalog.CATNlsProperties
    {
        public DataTable(java.io.InputStream iInput)
            : base()
        {
            // Loading in the constructor means a table is filled as soon as it is built, with no
            // separate load step for scripts.
            load(iInput);
        }
        public virtual String @get(String iAbstractKey)
        {
            // The abstract key is looked up exactly as written in the file.
            return getProperty(iAbstractKey);
        }
    }

    public class ReplayException
        : java.lang.Exception
    {
        private int _code;
        public ReplayException(int iCode, String iMessage)
            : base(iMessage)
        {
            // In the shown code this is one of the RC_ constants; scripts read it back through
            // getCode.
            _code = iCode;
        }
        public virtual int getCode()
        {
            return _code;
        }
    }
}
}
