/*
 * Static helpers for the dialog framework, plus nested notification types. Per-page objects such
 * as the page hookup and action broker are found by climbing to the topmost document manager. The
 * code then uses that manager's own instance, or one created lazily and stored in the session
 * under a key built from the page ID. Before- and end-of-event processing notifications are also
 * kept as session properties and sent through the session hookup, so callbacks must be registered
 * before the matching fire method runs. Model URLs built by makeModelUrl are parsed back by
 * instanciateModelFromUrl, and both use the shared escape table.
 */
using System.Collections;

namespace com.quavanex.catjdialog
{
    using System;
    using com.quavanex.catjdialog.action;
    using com.quavanex.catjsystem;
    using Class = System.Type;

    public class CATPrivate
    {
        /// <summary>
        /// The text travels as the second attribute, so two clipboard notifications compare equal
        /// only for the same text.
        /// </summary>
        public static CATNotification getClientClipboardNotification(System.String iText)
        {
            // Slot 0 reaches the base constructor as the notification name, and slot 1 carries the
            // text.
            System.String[] args = new System.String[2];
            args[0] = "ClientClipboardNotification";
            args[1] = iText;
            return new CATPrivateNotification(args);
        }

        /// <summary>
        /// There is one shared static instance per refresh or event kind, each named by its string.
        /// </summary>
        public static CATNotification _refreshUrl = new CATNotification("RefreshUrl");
        public static CATNotification _refreshContent = new CATNotification("RefreshContent");
        public static CATNotification _refreshModel = new CATNotification("RefreshModel");
        public static CATNotification _refreshTitle = new CATNotification("RefreshTitle");
        public static CATNotification _refreshImage = new CATNotification("RefreshImage");
        public static CATNotification _refreshState = new CATNotification("RefreshState");
        public static CATNotification _refreshSelection = new CATNotification("RefreshSelection");
        public static CATNotification _refreshText = new CATNotification("RefreshText");
        public static CATNotification _refreshTree = new CATNotification("RefreshTree");
        public static CATNotification _refreshScrollbar = new CATNotification("RefreshScrollbar");
        public static CATNotification _bookmark = new CATNotification("Bookmark");
        public static CATNotification _refreshLayout = new CATNotification("RefreshLayout");
        public static CATNotification _refreshStyle = new CATNotification("RefreshStyle");
        public static CATNotification _refreshButtonArea = new CATNotification("RefreshButtonArea");
        public static CATNotification _refreshWizard = new CATNotification("RefreshWizard");
        public static CATNotification _refreshVisibility = new CATNotification("RefreshVisibility");
        public static CATNotification _getText = new CATNotification("GetText");
        public static CATNotification _asynchronousRefresh = new CATNotification("AsynchronousRefresh");
        public static CATNotification _clipboardChanged = new CATNotification("ClipboardChanged");

        /// <summary>
        /// Returns the callback source for the dialog's page. The top document manager's own source
        /// wins if it is set. Otherwise the source stored in the session under
        /// "CATJDialog.PageHookup." plus the page ID is used. It is created on the first call, so
        /// every later call for that page gets the same instance.
        /// </summary>
        public static CATCallbackSource getPageHookup(CATDialog iDialog)
        {
            CATDocumentManager docMgr = getTopDocMgr(iDialog);

            if (docMgr._internalGetPageHookup() != null)
                return docMgr._internalGetPageHookup();

            CATCallbackSource cs = (CATCallbackSource)iDialog.getSession().getProperty("CATJDialog.PageHookup." + docMgr._internalGetPageID());
            // A missing property means this page has no source yet. The new one is stored before
            // returning so the next call finds it.
            if (cs == null)
            {
                cs = new CATCallbackSource();
                iDialog.getSession().setProperty("CATJDialog.PageHookup." + docMgr._internalGetPageID(), cs);
            }

            return cs;
        }

        /// <summary>
        /// Same lookup order as getPageHookup, using the key "CATJDialog.ActionBroker." plus the
        /// page ID. A CATActionBrokerImpl is created on first need. For example, two dialogs whose
        /// page ID is P share the broker stored at "CATJDialog.ActionBroker.P".
        /// </summary>
        public static CATIActionBroker getActionBroker(CATDialog iDialog)
        {
            CATIActionBroker actionBroker = null;
            CATDocumentManager docMgr = getTopDocMgr(iDialog);

            // The assignment inside the condition keeps the manager's broker so it can be returned
            // directly.
            if ((actionBroker = docMgr._internalGetActionBroker()) != null)
                return actionBroker;

            actionBroker = (CATIActionBroker)iDialog.getSession().getProperty("CATJDialog.ActionBroker." + docMgr._internalGetPageID());

            if (actionBroker == null)
            {
                actionBroker = new CATActionBrokerImpl();
                iDialog.getSession().setProperty("CATJDialog.ActionBroker." + docMgr._internalGetPageID(), actionBroker);
            }

            return actionBroker;
        }

        /// <summary>
        /// Keeps one identifier per session. The first call generates a CATUUID string and stores
        /// it under "JDialog.UUID", and every later call on that session returns the stored string.
        /// </summary>
        public static string getGeneratedID(CATSession iSession)
        {
            string uuid = (string)iSession.getProperty("JDialog.UUID");
            if (uuid != null)
                return uuid;

            uuid = new CATUUID().ToString();
            iSession.setProperty("JDialog.UUID", uuid);
            return uuid;
        }

        /// <summary>
        /// Two dialogs count as on the same page when either top document manager's session holds a
        /// "CATJDialogProxy.URL" property. Otherwise they count only when their page IDs are equal.
        /// If either dialog has no document manager, the result is false.
        /// </summary>
        public static bool areInSamePage(CATDialog iDialog1, CATDialog iDialog2)
        {
            string url;

            CATDocumentManager docMgr1 = getTopDocMgr(iDialog1);
            if (docMgr1 == null)
                return false;

            url = (string)docMgr1.getSession().getProperty("CATJDialogProxy.URL");

            CATDocumentManager docMgr2 = getTopDocMgr(iDialog2);
            if (docMgr2 == null)
                return false;

            // The second session is read only when the first has no URL, so one URL set on either
            // side is enough to return true.
            if (url == null)
                url = (string)docMgr2.getSession().getProperty("CATJDialogProxy.URL");

            if (url == null)
                return docMgr1._internalGetPageID().Equals(docMgr2._internalGetPageID());
            else
                return true;
        }

        /// <summary>
        /// Walks up from iDialog itself, so a dialog counts as a child of itself. A null father
        /// gives false, and the walk stops at a dialog whose getParent returns null.
        /// </summary>
        public static bool isChildOf(CATDialog iDialog, CATDialog iFather)
        {
            if (iFather == null)
                return false;

            CATDialog current = iDialog;

            while (current != null)
            {
                if (iFather == current)
                    return true;
                current = current.getParent();
            }
            return false;
        }

        /// <summary>
        /// Formats an array as "[a, b]", and a null array gives "null". For example, {1, null, "x"}
        /// gives "[1, , x]" because concatenating "" with a null element yields an empty string.
        /// </summary>
        public static string toString(System.Object[] iArray)
        {
            if (iArray == null)
                return "null";

            System.Text.StringBuilder buf = new System.Text.StringBuilder("[");
            for (int i = 0; i < iArray.Length; i++)
            {
                if (i > 0)
                    buf.Append(", ");
                buf.Append("" + iArray[i]);
            }
            buf.Append("]");
            return buf.ToString();
        }

        /// <summary>
        /// Searches for iPath under the directory named by the CATInstallPath environment value and
        /// opens the file for reading. It throws IOException when the search returns null. The
        /// caller owns the returned reader and must dispose it to release the file.
        /// </summary>
        public static System.IO.TextReader getResource(CATSession iSession, string iPath)
        {
            java.io.File file = CATUtilities.searchFile(iSession.getEnv().getValue("CATInstallPath", null), iPath);

            if (file == null)
                throw new System.IO.IOException();

            return new System.IO.StreamReader(new System.IO.FileStream(file.getAbsolutePath(), System.IO.FileMode.Open, System.IO.FileAccess.Read));
        }

        /// <summary>
        /// Depth-first search of the menu tree under iRootID that returns true at the first leaf
        /// item equal to iSearchedCommand. Submenu IDs are only recursed into, never compared, so a
        /// submenu whose ID matches does not count. The recursion depth follows the menu nesting.
        /// </summary>
        public static bool containsCommand(CATMenuModel iMenuModel, object iContext, System.String iRootID, System.String iSearchedCommand)
        {
            IEnumerator enumChildren = iMenuModel.getItems(iRootID, iContext);

            while (enumChildren.MoveNext())
            {
                System.String child = (System.String)enumChildren.Current;
                if (iMenuModel.isSubMenu(child, iContext))
                {
                    if (containsCommand(iMenuModel, iContext, child, iSearchedCommand))
                        return true;
                }
                else if (child.Equals(iSearchedCommand))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the name of the topmost document manager above the dialog.
        /// </summary>
        public static string getRootName(CATDialog iDialog)
        {
            CATDocumentManager docMgr = getTopDocMgr(iDialog);

            return docMgr.getName();
        }

        public static string getMessageCatalog(CATDialog iDialog)
        {
            return iDialog._messageCatalog;
        }

        /// <summary>
        /// Starts from the dialog's own document manager. It then repeatedly takes the manager of
        /// the current manager's parent until none is found, and returns the last one. The result
        /// is null when the dialog itself has no manager. For example, a dialog in M2, whose parent
        /// belongs to M1, whose parent has no manager, gives M1.
        /// </summary>
        public static CATDocumentManager getTopDocMgr(CATDialog iDialog)
        {
            CATDocumentManager docMgr = CATDocumentManager.getDocumentManager(iDialog);

            if (docMgr == null)
                return null;

            // #A0860: to handle command stacking
            while (true)
            {
                CATDocumentManager parentDocMgr = CATDocumentManager.getDocumentManager(docMgr.getParent());
                if (parentDocMgr == null)
                    return docMgr;
                docMgr = parentDocMgr;
            }
        }

        /// <summary>
        /// Builds the model named by a makeModelUrl string: the constructor (CATDialog, String[])
        /// with the decoded arguments, else the no-argument one. Null when neither can be used.
        /// </summary>
        public static object instanciateModelFromUrl(string iUrl, CATDialog iDialog)
        {
            if (iUrl == null)
                return null;
            // Everything after the first '@' is a comma-separated list of encoded arguments, and
            // the part before it is the class name. For example, "a.B@x,y" gives class "a.B" with
            // args decoded from "x" and "y". With no '@', args stays an empty array.
            int at = iUrl.IndexOf('@');
            System.String[] args = new System.String[0];
            if (at >= 0)
            {
                // A trailing '@' with nothing after it yields one empty argument, because
                // splitting an empty string returns one element.
                args = iUrl.Substring(at + 1).Split(',');
                for (int i = 0; i < args.Length; i++)
                    args[i] = CATUtilities.decode(_urlEncodeChar, _urlEncodeTab, args[i]);
                iUrl = iUrl.Substring(0, at);
            }
            try
            {
                java.lang.Class modelClass = java.lang.Class.forName(iUrl);
                try
                {
                    // The (CATDialog, String[]) constructor is tried first. It receives the dialog
                    // and the decoded args, which are empty if the URL had none.
                    return modelClass.getConstructor(new java.lang.Class[] { java.lang.Class.FromType(typeof(CATDialog)), java.lang.Class.FromType(typeof(System.String[])) }).newInstance(new object[] { iDialog, args });
                }
                catch (java.lang.NoSuchMethodException)
                {
                    // Only a missing two-argument constructor falls back here. A failure in this
                    // call, or in forName, is caught by the outer handler and gives null.
                    return modelClass.newInstance();
                }
            }
            catch (java.lang.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the format that instanciateModelFromUrl parses: the class name, '@', then each
        /// argument encoded with the escape table and joined by commas. Null or empty args give the
        /// bare class name. A null element leaves an empty field, so {"a", null} gives the class
        /// name, '@', encoded "a", then a trailing comma.
        /// </summary>
        public static string makeModelUrl(string iClassname, System.String[] iArgs)
        {
            if (iArgs == null || iArgs.Length == 0)
            {
                return iClassname;
            }
            System.Text.StringBuilder buf = new System.Text.StringBuilder(iClassname);
            buf.Append('@');
            for (int i = 0; i < iArgs.Length; i++)
            {
                if (i > 0)
                {
                    buf.Append(',');
                }
                if (iArgs[i] != null)
                {
                    buf.Append(CATUtilities.encode(_urlEncodeChar, _urlEncodeTab, iArgs[i]));
                }
            }
            return buf.ToString();
        }

        /// <summary>
        /// Returns the ancestor of iDialog, or iDialog itself, that lies exactly level steps below
        /// iParent. Leading pointer parentPlus first runs level steps ahead of child, then both
        /// move up together until the leading one reaches iParent. Example: for chain D→C→B→P with
        /// level 1, parentPlus starts at C and the pair moves twice, so B, the direct child of P,
        /// is returned. Level 0 returns P itself.
        /// </summary>
        public static CATDialog getAncestorLevel(CATDialog iDialog, CATDialog iParent, int level)
        {
            CATDialog parentPlus = iDialog;
            // Verify if we are below required level.
            for (int i = 0; i < level; i++)
            {
                // Reaching iParent or the root before taking level steps means iDialog is fewer
                // than level steps below iParent, so there is no answer.
                if (parentPlus == null || parentPlus == iParent)
                {
                    return null;
                }
                parentPlus = parentPlus.getParent();
            }
            // Found aimed parent.
            CATDialog child = iDialog;
            while (parentPlus != null && parentPlus != iParent)
            {
                child = child.getParent();
                parentPlus = parentPlus.getParent();
            }
            // The leading pointer passed the root without meeting iParent, which means iDialog is
            // not under iParent at all.
            if (parentPlus == null)
            {
                // We were below level, case already processed, this case is unexpected.
                return null;
            }
            return child;
        }

        /// <summary>
        /// Returns iRootName when no child has that name, otherwise the first free name from
        /// iRootName2 upward. For example, with children "Btn" and "Btn2" taken, the result is
        /// "Btn3". The suffix 1 is never produced.
        /// </summary>
        public static string getFreeChildrenName(CATDialog iParent, System.String iRootName)
        {
            if (iParent.getChild(iRootName) == null)
                return iRootName;
            int i = 2;
            while (iParent.getChild(iRootName + i) != null)
                i++;
            return iRootName + i;
        }

        /// <summary>
        /// Carries its source dialog and a consumed flag. The flag starts false, and consume() sets
        /// it with no way to clear it, so an instance stays consumed for every handler that checks
        /// isConsumed afterwards.
        /// </summary>
        public class CATConsumableNotification : CATNotification
        {
            private bool _consume;
            private CATDialog _source;

            public CATConsumableNotification(System.String description, CATDialog iSource)
                : base(description)
            {
                this._consume = false;
                this._source = iSource;
            }

            public virtual CATDialog getSource()
            {
                return this._source;
            }

            public virtual void consume()
            {
                this._consume = true;
            }

            public virtual bool isConsumed()
            {
                return this._consume;
            }
        }

        /// <summary>
        /// Equality and hashing go by runtime type only. Any two instances of the same subclass are
        /// equal whatever their description, source or payload, and they share a hash code, so they
        /// are interchangeable as keys.
        /// </summary>
        public class CATTypedConsumableNotification : CATConsumableNotification
        {
            public CATTypedConsumableNotification(System.String description, CATDialog iSource)
                : base(description, iSource)
            {
            }

            public override bool Equals(System.Object iObject)
            {
                return (iObject != null && iObject.GetType() == this.GetType());
            }

            public override int GetHashCode()
            {
                Class c = this.GetType();
                return c.GetHashCode();
            }
        }

        public class CATMessageNotification : CATTypedConsumableNotification
        {
            private CATIDispMessage _msg;

            public CATMessageNotification(System.String iDesc, CATDialog iSource, CATIDispMessage iMessage)
                : base(iDesc, iSource)
            {
                this._msg = iMessage;
            }

            public virtual CATIDispMessage getMessage()
            {
                return this._msg;
            }
        }

        /// <summary>
        /// The description is "Stack Notification" or "Activate Notification", chosen by iStack.
        /// The command instance stays null until setCommandInstance is called on this object.
        /// </summary>
        public class CATActivateNotification : CATTypedConsumableNotification
        {
            private System.String _cmd;
            private System.String _doc;
            private bool _stack;
            private CATDialog _cmdInstance;

            public CATActivateNotification(CATDialog iSource, bool iStack, System.String iCommand, System.String iDocument)
                : base(((iStack) ? "Stack" : "Activate") + " Notification", iSource)
            {
                this._stack = iStack;
                this._cmd = iCommand;
                this._doc = iDocument;
            }

            public virtual System.String getCommand()
            {
                return this._cmd;
            }

            public virtual System.String getDocument()
            {
                return this._doc;
            }

            public virtual bool isStack()
            {
                return this._stack;
            }

            public virtual void setCommandInstance(CATDialog iDialog)
            {
                this._cmdInstance = iDialog;
            }

            public virtual CATDialog getCommandInstance()
            {
                return this._cmdInstance;
            }
        }

        /// <summary>
        /// Like CATActivateNotification, but it names the command by class instead of by string. It
        /// is equal to any other instance of this class.
        /// </summary>
        public class CATStackFromClassNotification : CATTypedConsumableNotification
        {
            private java.lang.Class _class;
            private System.String _doc;
            private CATDialog _cmdInstance;

            public CATStackFromClassNotification(CATDialog iSource, java.lang.Class iClass, System.String iDocument)
                : base("Stack From Class Notification", iSource)
            {
                this._class = iClass;
                this._doc = iDocument;
            }

            public virtual java.lang.Class getCommandClass()
            {
                return this._class;
            }

            public virtual System.String getDocument()
            {
                return this._doc;
            }

            public virtual void setCommandInstance(CATDialog iDialog)
            {
                this._cmdInstance = iDialog;
            }

            public virtual CATDialog getCommandInstance()
            {
                return this._cmdInstance;
            }
        }

        public class BeforeEventProcessingNotif : CATNotification
        {
            public BeforeEventProcessingNotif(System.String iName)
                : base(iName)
            {
            }

            /// <summary>
            /// Holds the list passed to fireBeforeEventProcessing only while this notification is
            /// being sent, and is null at other times.
            /// </summary>
            public CATNotificationList _list;
        }

        /// <summary>
        /// iOnce selects where the shared notification lives: the session's volatile property or
        /// its ordinary property, both under "BeforeEventProcessingNotif". Each place gets its own
        /// notification object, created on the first registration there. The callback is then added
        /// to that object on the session hookup.
        /// </summary>
        public static void registerToBeforeEventProcessing(CATSession iSession, bool iOnce, Object iListener, System.String iMethod, Object iData)
        {
            CATNotification notif = iOnce ? (CATNotification)iSession.getVolatileProperty("BeforeEventProcessingNotif") : (CATNotification)iSession.getProperty("BeforeEventProcessingNotif");

            if (notif == null)
            {
                notif = new BeforeEventProcessingNotif("Before Event Processing");

                if (iOnce)
                    iSession.setVolatileProperty("BeforeEventProcessingNotif", notif);
                else
                    iSession.setProperty("BeforeEventProcessingNotif", notif);
            }
            CATHookup.getHookup(iSession).addCallback(notif, iListener, iMethod, iData);
        }

        public static void unregisterToBeforeEventProcessing(CATSession iSession, bool iOnce, Object iListener, System.String iMethod, Object iData)
        {
            CATNotification notif = iOnce ? (CATNotification)iSession.getVolatileProperty("BeforeEventProcessingNotif") : (CATNotification)iSession.getProperty("BeforeEventProcessingNotif");

            // If nothing was ever registered in the chosen place, removal does nothing.
            if (notif == null)
                return;

            CATHookup.getHookup(iSession).removeCallback(notif, iListener, iMethod, iData);
        }

        /// <summary>
        /// Sends the volatile notification first, then the persistent one, each only if it exists.
        /// _list is set just around each send so callbacks can read the event list. It is then
        /// cleared so the notification does not keep the list between events.
        /// </summary>
        public static void fireBeforeEventProcessing(CATSession iSession, CATNotificationList iList)
        {
            BeforeEventProcessingNotif notif = (BeforeEventProcessingNotif)iSession.getVolatileProperty("BeforeEventProcessingNotif");

            if (notif != null)
            {
                notif._list = iList;
                CATHookup.getHookup(iSession).sendNotification(notif);
                notif._list = null;
            }

            notif = (BeforeEventProcessingNotif)iSession.getProperty("BeforeEventProcessingNotif");

            if (notif != null)
            {
                notif._list = iList;
                CATHookup.getHookup(iSession).sendNotification(notif);
                notif._list = null;
            }
        }

        public static void registerToEndOfEventProcessing(CATSession iSession, Object iListener, System.String iMethod, Object iData)
        {
            // End of event processing uses only a volatile property, created on the first
            // registration.
            CATNotification notif = (CATNotification)iSession.getVolatileProperty("EndOfEventProcessingNotif");

            if (notif == null)
            {
                notif = new CATNotification("End Of Event Processing");
                iSession.setVolatileProperty("EndOfEventProcessingNotif", notif);
            }
            CATHookup.getHookup(iSession).addCallback(notif, iListener, iMethod, iData);
        }

        public static void unregisterToEndOfEventProcessing(CATSession iSession, Object iListener, System.String iMethod, Object iData)
        {
            CATNotification notif = (CATNotification)iSession.getVolatileProperty("EndOfEventProcessingNotif");
            if (notif == null)
                return;
            CATHookup.getHookup(iSession).removeCallback(notif, iListener, iMethod, iData);
        }

        public static void fireEndOfEventProcessing(CATSession iSession)
        {
            CATNotification notif = (CATNotification)iSession.getVolatileProperty("EndOfEventProcessingNotif");
            // No stored notification means no listener was registered, so nothing is sent.
            if (notif == null)
                return;
            CATHookup.getHookup(iSession).sendNotification(notif);
        }

        // To quickly get basic object...
        public static CATDialog getFirstChild(CATDialog iDialog)
        {
            // Returns null for a null dialog, a null enumerator or a dialog with no children,
            // otherwise the first element the enumerator yields.
            if (iDialog == null)
                return null;

            IEnumerator enumChildren = iDialog.getChildren();

            if (enumChildren == null)
                return null;

            if (!enumChildren.MoveNext())
                return null;

            return (CATDialog)enumChildren.Current;
        }

        /// <summary>
        /// Counts by walking the whole enumerator, so the cost grows with the number of children. A
        /// null dialog or a null enumerator gives 0.
        /// </summary>
        public static int countChildren(CATDialog iDialog)
        {
            int counter = 0;

            if (iDialog == null)
                return 0;

            IEnumerator enumChildren = iDialog.getChildren();

            if (enumChildren == null)
                return 0;

            while (enumChildren.MoveNext())
            {
                counter++;
            }

            return counter;
        }

        /// <summary>
		/// Returns short name of class Sent
		/// e.g.: "java.lang.String" returns "String"
		/// </summary>
		public static System.String getShortClassName(Class iClass)
        {
            // Uses Type.FullName, so a name with no dot, or with a dot only at index 0, comes back
            // whole. Nested types keep their '+' separator, so "N.Outer+Inner" gives
            // "Outer+Inner".
            String full = iClass.FullName;
            int index = full.LastIndexOf(".");
            if (index > 0)
            {
                return full.Substring(index + 1);
            }
            else
            {
                return full;
            }
        }

        /// <summary>
        /// Reads the variable from the current session's environment only on the first lookup of
        /// that name. The result is then kept in the static cache and returned on every later call,
        /// whichever session is current and whatever iDefault is passed then.
        /// </summary>
        public static bool getCachedBooleanEnv(System.String iEnvVarName, bool iDefault)
        {
            bool ret = true;

            object value = _cachedEnv[iEnvVarName];
            if (value == null)
            {
                string strValue = CATSession.getCurrentSession().getEnv().getValue(iEnvVarName, null);
                if (strValue != null)
                {
                    // Because ret is true, the XOR gives false only for "false" in any case. With
                    // iDefault true, "FALSE" gives false, while "no" or "1" give true. With
                    // iDefault false, only "true" in any case gives true. An unset variable gives
                    // iDefault.
                    if (iDefault)
                        value = strValue.Equals("false", StringComparison.OrdinalIgnoreCase) ^ ret;
                    else
                        value = strValue.Equals("true", StringComparison.OrdinalIgnoreCase);
                }
                else
                    value = iDefault;

                _cachedEnv[iEnvVarName] = value;
            }

            return (bool)value;   
        }

        /// <summary>
        /// Caches the same way as getCachedBooleanEnv. Int32.Parse throws for text that is not a
        /// 32-bit integer, and nothing is cached then, so the next call reads the environment
        /// again.
        /// </summary>
        public static int getCachedIntEnv(System.String iEnvVarName, int iDefault)
        {

            object value = _cachedEnv[iEnvVarName];
            if (value == null)
            {
                string strValue = CATSession.getCurrentSession().getEnv().getValue(iEnvVarName, null);
                if (strValue != null)
                    value = System.Int32.Parse(strValue);
                else
                    value = iDefault;

                _cachedEnv[iEnvVarName] = value;
            }

            return (int)value;
        }

        /// <summary>
        /// Both cached getters share this table, keyed only by variable name. Hashtable returns
        /// null for an absent key, which the getters use to detect a first lookup.
        /// </summary>
        private static Hashtable _cachedEnv = new Hashtable();

        /// <summary>
		/// URL encode tables (belows that can be directly encoded)
		/// </summary>
		public static char _urlEncodeChar = '%';

        /// <summary>
        /// Escape table used with '%' by both makeModelUrl and instanciateModelFromUrl. It lists
        /// '%' itself plus the ',' and '@' separators of a model URL, each paired with a code
        /// character. Encoding and decoding must therefore keep using the same table.
        /// </summary>
        public static char[][] _urlEncodeTab = new char[][] { new char[] { '%', '0' }, new char[] { ',', '1' }, new char[] { '@', '2' } };

        /// <summary>
        /// Returns the type's full name, '@', then the hash code in lowercase hexadecimal.
        /// </summary>
        public override System.String ToString()
        {
            return this.GetType().FullName + "@" + this.GetHashCode().ToString("x");
        }
    }
}
