/*
 * Command container that first offers each activate or stack request to the page hookup as a
 * notification. Only when no listener consumes it does the container create the command itself
 * through _addCommand. Names of commands created on those paths are recorded in _destroyable,
 * which is what makes them closable and lets _internalDoUnstack remove them. Commands added
 * through the public addCommand overloads are not recorded, so unstack refuses them.
 */
using System;
using java.util;

namespace com.quavanex.catjdialog
{
	public class CATStaticCommandContainer : CATCommandContainer
	{
		/// <summary>
		/// Created on the first recorded command; while it is null, nothing is closable.
		/// </summary>
		private Vector _destroyable;

		public CATStaticCommandContainer(CATDialog iDialog, System.String iName)
			: base(iDialog, iName)
		{
		}

		/// <summary>
		/// Returns the created command, or null when _addCommand fails. Unlike the stack paths, it
		/// sends no notification and records nothing.
		/// </summary>
		public virtual CATDialog addCommand(System.String iCommand, System.String iDocument)
		{
			var added = _addCommand(iCommand, iDocument);
			if (added == null)
			{
				return null;
			}

			return added._command;
		}

		public virtual CATDialog addCommand(java.lang.Class iClass, System.String iDocument)
		{
			var added = _addCommand(iClass, iDocument, null);
			if (added == null)
			{
				return null;
			}

			return added._command;
		}

		public override CATDialog _internalDoActivate(bool iRecord, System.String iCommand, System.String iDocument)
		{
			// Built with the stack flag false. If a listener consumes it, that listener supplies
			// the instance and nothing is recorded here.
			CATPrivate.CATActivateNotification notification = new CATPrivate.CATActivateNotification(this, false, iCommand, iDocument);
			CATPrivate.getPageHookup(this).sendNotification(notification);
			if (notification.isConsumed())
			{
				return notification.getCommandInstance();
			}

			var added = _addCommand(iCommand, iDocument);
			if (added == null)
			{
				return null;
			}

			if (_destroyable == null)
			{
				_destroyable = new Vector(1);
			}

			_destroyable.addElement(added._command.getName());
			return added._command;
		}

		public override CATDialog _internalDoStack(bool iCheck, System.String iCommand, System.String iDocument)
		{
			var notification = new CATPrivate.CATActivateNotification(this, true, iCommand, iDocument);
			CATPrivate.getPageHookup(this).sendNotification(notification);
			if (notification.isConsumed())
			{
				return notification.getCommandInstance();
			}

			var added = _addCommand(iCommand, iDocument);
			if (added == null)
			{
				return null;
			}

			if (_destroyable == null)
			{
				_destroyable = new Vector(1);
			}

			_destroyable.addElement(added._command.getName());
			return added._command;
		}

		/// <summary>
		/// Class-based variant: it sends a separate stack-from-class notification and passes
		/// iCommandName on to _addCommand.
		/// </summary>
		public override CATDialog _internalDoStack(bool iCheck, bool iInStacker, java.lang.Class iClass, System.String iDocument, System.String iCommandName)
		{
			CATPrivate.CATStackFromClassNotification notification = new CATPrivate.CATStackFromClassNotification(this, iClass, iDocument);
			CATPrivate.getPageHookup(this).sendNotification(notification);
			if (notification.isConsumed())
			{
				return notification.getCommandInstance();
			}

			var added = _addCommand(iClass, iDocument, iCommandName);
			if (added == null)
			{
				return null;
			}

			if (_destroyable == null)
			{
				_destroyable = new Vector(1);
			}

			_destroyable.addElement(added._command.getName());
			return added._command;
		}

		/// <summary>
		/// Unstacks only the active command, and only if it was recorded as closable. _destroyable
		/// is non-null once isClosable has returned true, and the name is dropped from it only when
		/// the removal succeeded.
		/// </summary>
		public override bool _internalDoUnstack(bool iCheck)
		{
			var active = getActiveCommand();
			if (active == null)
			{
				return false;
			}

			if (!isClosable(active.getName()))
			{
				return false;
			}

			var removed = _removeCommand(active.getName());
			if (removed != null) _destroyable.removeElement(active.getName());
			return (removed != null);
		}

		public override bool isClosable(System.String iCommandName)
		{
			if (_destroyable == null)
			{
				return false;
			}

			return _destroyable.contains(iCommandName);
		}
	}
}
