/*
 * Keeps one session's named document managers (command windows) and their per-window renderers,
 * and records requests to close and restart. newCommandWindow registers each window in the
 * _commands table under the window's own name. The first window created becomes the default that a
 * null id resolves to, and each creation fires the shared new-window notification. getDialog
 * resolves a slash path by its first segment to a window, then searches inside that window. The
 * constructor takes a bit mask that combines a session type with a server type; ToString reads it.
 * The manager is stored as a session property so static lookups can find it.
 */
using System;
using com.quavanex.catjsystem;
using java.util;

namespace com.quavanex.catjdialog
{
	public class CATSessionManager : CATCallbackSource
	{
		/// <summary>
		/// Notification that carries the window just created. Only one instance exists per manager,
		/// so each newCommandWindow call overwrites the window it holds.
		/// </summary>
		public class CATNewWindowNotification : CATNotification
		{
			private CATDocumentManager _mgr;

			public CATNewWindowNotification(System.String description)
				: base(description)
			{
			}

			public virtual CATDocumentManager getWindow()
			{
				return _mgr;
			}

			public virtual void setWindow(CATDocumentManager iMgr)
			{
				_mgr = iMgr;
			}
		}

		/// <summary>
		/// Bit flags for _mode: 1 and 2 are session types, and 4 to 32 are server types. 64 and 128
		/// fall outside both masks used by getSessionType and getServerType.
		/// </summary>
		public const int APPSERVER_SESSIONTYPE = 1;

		public const int PORTAL_SESSIONTYPE = 2;

		public const int J2EE_SERVERTYPE = 4;

		public const int DOTNET_SERVERTYPE = 8;

		public const int WP_SERVERTYPE = 16;

		public const int SPS_SERVERTYPE = 32;

		public const int IBM_WPAPI = 64;

		public const int JSR168_WPAPI = 128;

		private int _mode = 0;

		private CATSessionManager.CATNewWindowNotification _newWinNotif = new CATSessionManager.CATNewWindowNotification(
			"New DocumentManager");

		private CATBrowserProperties _browser;

		public CATSession _session;

		public CATDocumentManager _defaultCommand;

		public System.String _clipboard;

		public Hashtable _commands;

		public Hashtable _renderers;

		public bool _terminated = false;

		public System.String _restartCmd;

		public System.String _restartDoc;

		/// <summary>
		/// Defaults to an application-server session on a J2EE server, i.e. mode 1 | 4 = 5.
		/// </summary>
		public CATSessionManager(CATBrowserProperties iBrowser, CATSession iSession)
			: this(iBrowser, iSession, APPSERVER_SESSIONTYPE | J2EE_SERVERTYPE)
		{
		}

		public CATSessionManager(CATBrowserProperties iBrowser, CATSession iSession, int iMode)
		{
			this._browser = iBrowser;
			this._session = iSession;
			_commands = new Hashtable();
			_renderers = new Hashtable();
			this._mode = iMode;
		}

		/// <summary>
		/// Masks out the server bits. For example, mode 5 gives 1, and mode 2 | 16 = 18 gives 2.
		/// </summary>
		public virtual int getSessionType()
		{
			return (_mode & (APPSERVER_SESSIONTYPE | PORTAL_SESSIONTYPE));
		}

		private int getServerType()
		{
			return (_mode & (J2EE_SERVERTYPE | DOTNET_SERVERTYPE | WP_SERVERTYPE | SPS_SERVERTYPE));
		}

		public virtual CATSession getSession()
		{
			return _session;
		}

		/// <summary>
		/// Only the first '/'-separated segment picks the window; the full path then goes to that
		/// window's search. Returns null for a null path, a path with no segments such as "/", or
		/// an unknown window.
		/// </summary>
		public virtual CATDialog getDialog(System.String iPath)
		{
			if (iPath == null)
			{
				return null;
			}

			var tokenizer = new StringTokenizer(iPath, "/");
			if (!tokenizer.hasMoreTokens())
			{
				return null;
			}

			var rootName = tokenizer.nextToken();
			CATDocumentManager manager = getCommandWindow(rootName);
			if (manager == null)
			{
				return null;
			}

			return manager.search(iPath);
		}

		/// <summary>
		/// Only records the request. Callers poll isCloseRequested and then read the restart
		/// command and document.
		/// </summary>
		public virtual void requestClose(System.String iRestartCommand, System.String iRestartDocument)
		{
			_terminated = true;
			_restartCmd = iRestartCommand;
			_restartDoc = iRestartDocument;
		}

		public virtual bool isCloseRequested()
		{
			return _terminated;
		}

		public virtual System.String getRestartCommand()
		{
			return _restartCmd;
		}

		public virtual System.String getRestartDocument()
		{
			return _restartDoc;
		}

		public CATBrowserProperties getBrowser()
		{
			return _browser;
		}

		public virtual CATNotification getNewWindowNotification()
		{
			return _newWinNotif;
		}

		/// <summary>
		/// Copies the windows into an array in the Hashtable's enumeration order, which is
		/// unspecified and need not match creation order.
		/// </summary>
		public virtual CATDocumentManager[] getAllCommandWindows()
		{
			int count = _commands.size();
			CATDocumentManager[] result = new CATDocumentManager[count];
			Enumeration windows = _commands.elements();
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (CATDocumentManager)windows.nextElement();
			}

			return result;
		}

		/// <summary>
		/// A null id returns _defaultCommand directly, without a table lookup.
		/// </summary>
		public virtual CATDocumentManager getCommandWindow(System.String iID)
		{
			if (iID == null)
			{
				return _defaultCommand;
			}

			return (CATDocumentManager)_commands.get(iID);
		}

		/// <summary>
		/// Tries Root0, Root1, and so on, and returns the first name not in the table, so a freed
		/// name is reused. For example, with Root0 and Root2 taken it returns Root1.
		/// </summary>
		private System.String getFreeRootId()
		{
			int i = 0;
			while (_commands.get("Root" + i) != null)
			{
				i++;
			}

			return ("Root" + i);
		}

		/// <summary>
		/// The key is manager.getName(), not iID, and an existing entry with that name is replaced.
		/// Only the first window ever created becomes the default. The notification is sent after
		/// registration, so listeners can already look the window up.
		/// </summary>
		public virtual CATDocumentManager newCommandWindow(System.String iID, bool iAutoKill)
		{
			if (iID == null)
			{
				iID = getFreeRootId();
			}

			var manager = new CATDocumentManager(null, iID, _session, iAutoKill);
			_commands.put(manager.getName(), manager);
			if (_defaultCommand == null)
			{
				_defaultCommand = manager;
			}

			_newWinNotif.setWindow(manager);
			sendNotification(_newWinNotif);
			return manager;
		}

		/// <summary>
		/// Locks the instance so concurrent calls cannot both read the same counter value. Without
		/// an id, a counter stored in the session under this manager's ToString text plus
		/// "URLIndex" is incremented: the first call finds no value, stores 1 and yields WURL1. Any
		/// command window under the id is then removed, and the id is returned.
		/// </summary>
		public virtual System.String newURLWindow(System.String iID, System.String iURL, CATSize iDefaultSize)
		{
			lock (this)
			{
				if (iID == null)
				{
					var index = (java.lang.Integer)_session.getProperty(this + "URLIndex");
					int i = 0;
					if (index != null)
					{
						i = index.intValue();
					}

					_session.setProperty(this + "URLIndex", new java.lang.Integer(i += 1));
					iID = ("WURL" + i);
				}

				_commands.remove(iID);
				return iID;
			}
		}

		/// <summary>
		/// Delegates teardown to the manager; the window is not removed from _commands here.
		/// </summary>
		public virtual void killCommandWindow(CATDocumentManager iMgr)
		{
			if (iMgr == null)
			{
				return;
			}

			iMgr._internalTerminate();
		}

		/// <summary>
		/// Renderers are keyed as window name + '@' + tag, e.g. Root0@grid, so each window holds
		/// one renderer per tag. A null window is ignored.
		/// </summary>
		public virtual void setRenderer(CATDocumentManager iDocumentManager, System.String iTag, System.Object iRenderer)
		{
			if (iDocumentManager == null)
			{
				return;
			}

			_renderers.put(iDocumentManager.getName() + "@" + iTag, iRenderer);
		}

		public virtual System.Object getRenderer(CATDocumentManager iDocumentManager, System.String iTag)
		{
			if (iDocumentManager == null)
			{
				return null;
			}

			return _renderers.get(iDocumentManager.getName() + "@" + iTag);
		}

		/// <summary>
		/// Reads the property that setSessionManager writes; both methods must use the same key.
		/// </summary>
		public static CATSessionManager getSessionManager(CATSession iSession)
		{
			return (CATSessionManager)iSession.getProperty("CATJDialog.CATSessionManager");
		}

		public static void setSessionManager(CATSession iSession, CATSessionManager iSessionManager)
		{
			iSession.setProperty("CATJDialog.CATSessionManager", iSessionManager);
		}

		/// <summary>
		/// Scans every key and collects the renderers whose key ends with '@' + tag, across all
		/// windows.
		/// </summary>
		public virtual Enumeration getRenderers(System.String iTag)
		{
			var found = new Vector();
			var suffix = "@" + iTag;
			var keys = _renderers.keys();
			while (keys.hasMoreElements())
			{
				var key = (System.String)keys.nextElement();
				if (key.EndsWith(suffix, StringComparison.Ordinal))
				{
					found.addElement(_renderers.get(key));
				}
			}

			return found.elements();
		}

		/// <summary>
		/// Formats one window as ID=..;CMD=..;DOC=... The command and document print as null when
		/// the window or its active command is missing.
		/// </summary>
		private System.String commandToString(System.String iID)
		{
			System.String commandName = null;
			System.String document = null;
			CATDocumentManager manager = (CATDocumentManager)_commands.get(iID);
			if (manager != null)
			{
				CATDialog command = manager.getActiveCommand();
				if (command != null)
				{
					commandName = command.getName();
					document = manager.getCommandDocument(command);
				}
			}

			return ("ID=" + iID + ";CMD=" + commandName + ";DOC=" + document);
		}

		/// <summary>
		/// Wraps each window's description in brackets and joins them with " - " in table order.
		/// Returns an empty string when there are no windows.
		/// </summary>
		public virtual System.String commandsToString()
		{
			var result = new System.Text.StringBuilder();
			var count = 1;
			var keys = _commands.keys();
			while (keys.hasMoreElements())
			{
				var key = (System.String)keys.nextElement();
				if (count > 1)
				{
					result.Append(" - ");
				}

				result.Append("[" + commandToString(key) + "]");
				count++;
			}

			return result.ToString();
		}

		public virtual int countWindows()
		{
			return _commands.size();
		}

		/// <summary>
		/// Strips the namespace from the runtime type name, then adds a mode label. Session bits
		/// are tested first, and within each session type the first matching server bit wins, so
		/// mode 1|4|8 prints the J2EE label.
		/// </summary>
		public override System.String ToString()
		{
			var name = this.GetType().FullName;
			int dot = name.LastIndexOf('.');
			name = name.Substring(dot + 1);
			if ((_mode & APPSERVER_SESSIONTYPE) != 0)
			{
				if ((_mode & J2EE_SERVERTYPE) != 0)
				{
					return name + " {J2EE}";
				}

				if ((_mode & DOTNET_SERVERTYPE) != 0)
				{
					return name + " {.Net}";
				}

				return name + " {App. Server}";
			}

			if ((_mode & PORTAL_SESSIONTYPE) != 0)
			{
				if ((_mode & WP_SERVERTYPE) != 0)
				{
					return name + " {WebSphere Portal}";
				}

				if ((_mode & SPS_SERVERTYPE) != 0)
				{
					return name + " {SharePoint Portal Server}";
				}

				return name + " {Portal Server}";
			}

			return name + " {?}";
		}

		public virtual void setBookmark(System.String iURL, System.String iName)
		{
		}

		/// <summary>
		/// Listeners are notified only when the stored text actually changed.
		/// </summary>
		public virtual void setClipboard(System.String iText)
		{
			if (_internalSetClipboard(null, iText))
			{
				sendNotification(CATPrivate._clipboardChanged);
			}
		}

		public virtual System.String getClipboard()
		{
			return _clipboard;
		}

		/// <summary>
		/// Returns false without storing anything when the new text equals the current one,
		/// including when both are null.
		/// </summary>
		public virtual bool _internalSetClipboard(CATNotificationList iNotifications, System.String iText)
		{
			if ((_clipboard != null && _clipboard.Equals(iText)) || (_clipboard == null && iText == null))
			{
				return false;
			}

			_clipboard = iText;
			return true;
		}
	}
}
