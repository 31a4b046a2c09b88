/*
 * Manages a work area holding two command containers: a persistent one ("CmdArea") and a transient
 * stack ("StackArea"). The constructor subscribes to activate and stack-from-class notifications
 * on the parent's page hookup, and onDestroy unsubscribes them. onActivate sends a command to the
 * persistent area or to the transient stack, depending on the notification's stack flag. The two
 * containers redirect requests to each other through the work area: stack requests on the
 * persistent side go to setTransient, and activate requests on the transient side go to
 * addPersistent. Area visibility is stored as a session property, keyed by the area's path.
 */
using System;
using com.ms.vjsharp;

using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjsystem.catjsyexception;
using com.quavanex.catjsystem.catjsylog;

namespace com.quavanex.catjdialog
{
	/**
	 * CATWorkArea == Cosmos Application Window Work Area
	 */
	public class CATWorkArea : CATDialog
	{
		private const bool AUTO_AREAS_VISIBILITY = true;
		private static CATIMonitor _trace = com.quavanex.catjsystem.catjsymonitor.CATJSyMonitorServices.getCATIMonitor("CATWorkArea");
		private CATPersistentCmdContainer _persistentCmdContainer;
		private CATTransientCmdContainer _transientCmdContainer;
		
		/// <summary>
		/// Both containers take this as both work area and parent, and exist before any callback is
		/// registered. Callbacks are bound by method name, so "onActivate", "onStackFromClass" and
		/// "onDestroy" must match the public methods below.
		/// </summary>
		public CATWorkArea(CATDialog iParent, string iName) : base(iParent, iName) {
			_persistentCmdContainer = new CATPersistentCmdContainer(this, this, "CmdArea");
			_transientCmdContainer  = new CATTransientCmdContainer (this, this, "StackArea");
			CATCallbackSource page = CATPrivate.getPageHookup(iParent);
			page.addCallback( new CATPrivate.CATActivateNotification(null, true, null, null),
							   this, "onActivate", null);				   
			page.addCallback( new CATPrivate.CATStackFromClassNotification(null, null, null),
							   this, "onStackFromClass", null);
			addCallback(getDestroyNotification(), this, "onDestroy", null);
		}

		public virtual void onDestroy(CATDialog iDialog, CATNotification iNotification, System.Object iData) {
			// Removes the two page subscriptions using the same notification shapes, target and
			// method names the constructor used, so the removals match those registrations.
			CATCallbackSource page = CATPrivate.getPageHookup(this);
			page.removeCallback(new CATPrivate.CATActivateNotification(null, true, null, null),
								this, "onActivate", null);
			page.removeCallback(new CATPrivate.CATStackFromClassNotification(null, null, null),
								this, "onStackFromClass", null);
		}

		//--------------------------------------------------
		public virtual CATDialog getPersistentArea() {
			return _persistentCmdContainer;
		}
		public virtual CATDialog getTransientArea() {
			return _transientCmdContainer;
		}

		//--------------------------------------------------
		public virtual void onActivate(CATDialog iDialog, CATNotification iNotification, System.Object iData) {
			// The cast relies on this method being registered only for CATActivateNotification in
			// the constructor.
			CATPrivate.CATActivateNotification config = (CATPrivate.CATActivateNotification)iNotification;
			
			// With isStack() false the command is added beside the other persistent commands. With
			// isStack() true the transient stack is emptied first and then receives only this
			// command.
			CATDialog command = ((!config.isStack())
								 ? addPersistent(config.getCommand(), config.getDocument())
								 : setTransient(config.getCommand(),  config.getDocument()));
			// The created dialog, or null if creation failed, is written back onto the
			// notification so the sender can read it. consume() then marks the notification as
			// handled.
			config.setCommandInstance(command);
			config.consume();
		}

		public virtual void onStackFromClass(CATDialog iDialog, CATNotification iNotification, System.Object iData) {
			CATPrivate.CATStackFromClassNotification config = (CATPrivate.CATStackFromClassNotification)iNotification;
			// Same as onActivate, but the command is built from a class rather than a name, and it
			// always goes to the transient stack.
			CATDialog command = setTransient(config.getCommandClass(), config.getDocument());
			config.setCommandInstance(command);
			config.consume();
		}

		//--------------------------------------------------
		private bool _internalSetAreaVisibility(CATDialog iArea, bool iDisplay) {
			// For an area whose path is "W.CmdArea", this sets the property "W.CmdArea@VISIBILITY"
			// to "true" or "false". The method returns true in every case.
			getSession().setProperty(iArea.getPath() + "@VISIBILITY", iDisplay ? "true" : "false");
			return true;
		}
		public override bool displayChild(CATDialog iChild) {
			// Showing any child only records it as visible in the session and reports success.
			return _internalSetAreaVisibility(iChild, true);
		}


		
		//--------------------------------------------------
		public virtual CATDialog addPersistent(string iCommand, string iDocument) {
			// Commands added without the flag are closable.
			return addPersistent(iCommand, iDocument, true);
		}
		public virtual CATDialog addPersistent(string iCommand, string iDocument, bool iClosable) {
			// The unclosable mark is recorded by command name, and only when activation produced a
			// dialog.
			CATDialog command = _persistentCmdContainer.activate(iCommand, iDocument);
			if (command != null && iClosable == false) {
				_persistentCmdContainer.setUnclosable(command.getName());
			}
			return command;
		}


		public virtual CATDialog setTransient(string iCommand, string iDocument) {
			// unstackAll returns false on an empty stack without side effects, so this call is
			// harmless when nothing is stacked. If stacking succeeds, the new command is then the
			// only entry.
			_transientCmdContainer.unstackAll();
			return _transientCmdContainer.stack(iCommand, iDocument);
		}
		public virtual CATDialog setTransient(java.lang.Class iClass, string iDocument) {
			_transientCmdContainer.unstackAll();
			return _transientCmdContainer.stack(iClass, iDocument);
		}

//--------------------------------------------------
		public class CATPersistentCmdContainer : CATCommandContainer		 {
			/// <summary>
			/// Created on the first setUnclosable call. A null list therefore means every command
			/// is closable. Repeated names are simply appended again.
			/// </summary>
			private java.util.Vector  _unclosable;

			private CATWorkArea _workArea;

			/*inner*/ public CATPersistentCmdContainer(CATWorkArea iWorkArea, CATDialog iParent, string iName):base(iParent, iName) {
				this._workArea = iWorkArea;
			}
			
			public virtual void setUnclosable(string iCommandName) {
				if (_unclosable == null) _unclosable = new java.util.Vector();
				_unclosable.addElement(iCommandName);
			}

			public override bool isClosable(string iCommandName) {
				bool closable = true;
				if (_unclosable == null) return closable;
				// Any name in the unclosable list returns false; every other name returns true.
				return _unclosable.contains(iCommandName) ? false : closable;
			}
			
			/// <summary>
			/// If _addCommand yields null, null is returned and neither the active command nor the
			/// visibility changes. Otherwise the new command becomes active and the persistent area
			/// is marked visible.
			/// </summary>
			public override CATDialog _internalDoActivate(bool iRecord, string iCommand, string iDocument) {
				CATDocumentManager.Command cmd = _addCommand(iCommand, iDocument);
				if (cmd == null) {
					return null;
				}
				setActiveCommand(cmd._command.getName());
				_workArea._internalSetAreaVisibility(this, true);
				return cmd._command;
			}
			public override CATDialog _internalDoStack(bool iCheck, string iCommand, string iDocument) {
				// Stack requests on the persistent area are redirected to the transient area,
				// which is cleared first.
				return _workArea.setTransient(iCommand, iDocument);
			}
			public override CATDialog stackReplace(string iCommand, string iDocument) {
				// Only a closable active command is replaced. An unclosable one stays, and the new
				// command is added next to it.
				if (_activeCommand != null && isClosable(_activeCommand)) {
					this._removeCommand(_activeCommand);
					_activeCommand = null;
				}
				return _workArea.addPersistent(iCommand, iDocument);
			}
			public override CATDialog _internalDoStack(bool iCheck, bool iInStacker, java.lang.Class iClass, string iDocument, string iCommandName) {
				return _workArea.setTransient(iClass, iDocument);
			}
			public override bool _internalDoUnstack(bool iCheck) {
				// Returns false when there is no active command or it is unclosable. Otherwise
				// _activeCommand is cleared even if _removeCommand found nothing, and the result
				// reports whether anything was removed.
				if (_activeCommand != null && isClosable(_activeCommand)) {
					CATDocumentManager.Command removed = _removeCommand(_activeCommand);
					_activeCommand = null;
					return (removed != null);
				}
				return false;
			}
		} // -------------------------------------------------
		public class CATTransientCmdContainer : CATCommandContainer		 {
			private CATWorkArea _workArea;

			/*inner*/ public CATTransientCmdContainer(CATWorkArea iWorkArea, CATDialog iParent, string iName):base(iParent, iName) {
				this._workArea = iWorkArea;
			}

			public override bool isClosable(string iCommandName) {
				// Every command on the transient stack can be closed.
				return true;
			}
			
			private CATDialog getCurrentCommand() {
				// The top of the stack is its last element. An empty stack gives null.
				if (_stack.size()==0) return null;
				CATDocumentManager.Command command = (CATDocumentManager.Command)_stack.lastElement();
				return command._command;
			}

			public override java.util.Enumeration getAccessibleCommands() {
				CATDialog command = getCurrentCommand();
				// Only the top command is exposed. An empty stack yields null rather than an empty
				// enumeration.
				if (command == null) return null;
				java.util.Vector v = new java.util.Vector(1);
				v.addElement(command);
				return v.elements();
			}

			public virtual bool unstackAll() {
				int size = _stack.size();
				if (size == 0) {
					return false;
				}
				// The active command is cleared before the stack entries are removed.
				setActiveCommand(null);
				_removeAllCommands();
				return true;
			}
			public override CATDialog _internalDoActivate(bool iRecord, string iCommand, string iDocument) {
				// Activation requests on the transient area are redirected to the persistent area.
				return _workArea.addPersistent(iCommand, iDocument);
			}
			public override bool _internalDoUnstack(bool iCheck) {
				// After the base unstack, the active command and visibility are resynchronised. An
				// empty stack hides the area; otherwise the new top becomes active.
				bool ret = base._internalDoUnstack(false);
				if (_stack.size() == 0) {
					setActiveCommand(null);
					_workArea._internalSetAreaVisibility(this, false);
				} else {
					setActiveCommand(getCurrentCommand().getName());
				}
				return ret;
			}
			public override CATDialog _internalDoStack(bool iCheck, string iCommand, string iDocument) {
				// When a dialog is created, it becomes the active command and the transient area
				// is marked visible. A null result changes nothing.
				CATDialog cmd = base._internalDoStack(false, iCommand, iDocument);
				if (cmd != null) {
					setActiveCommand(cmd.getName());
					_workArea._internalSetAreaVisibility(this, true);
				}
				return cmd;
			}
			public override CATDialog _internalDoStack(bool iCheck, bool iInStacker, java.lang.Class iClass, string iDocument, string iCommandName) {
				CATDialog cmd = base._internalDoStack(false, iInStacker, iClass, iDocument, iCommandName);
				if (cmd != null) {
					setActiveCommand(cmd.getName());
					_workArea._internalSetAreaVisibility(this, true);
				}
				return cmd;
			}
			
			public override bool _internalCloseCommand(CATNotificationList iNotifications, string iName) {
				// Closing a command resynchronises state exactly as unstacking does: the area is
				// hidden when empty, or the top command is made active.
				bool ret = base._internalCloseCommand(iNotifications, iName);
				if (_stack.size() == 0) {
					setActiveCommand(null);
					_workArea._internalSetAreaVisibility(this, false);
				} else {
					setActiveCommand(getCurrentCommand().getName());
				}
				return ret;
			}
		}
	}
}
