using System;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.lang;
using java.util;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
    /// <summary>
    ///<exnote>
    ///<p>
    /// Handles a set of dialog children that are displayed according to a command paradigm.
    /// </p>
    ///</exnote>
    ///<seealso cref="#setActiveCommand"/>
    ///<seealso cref="#getCommandTitle"/>
    ///</summary>
	public abstract class CATCommandContainer : CATDocumentManager
	{
        /// <summary>
        /// <exnote>
        ///<p>
		/// The active command.
        ///</p>
        /// </exnote>
        /// </summary>
		public System.String _activeCommand;

        /// <summary>
        /// <exnote>
        ///<p>
		/// Indicates the command validity status.
        /// </p>
        /// </exnote>
        ///<param name="iCommandName">
		/// The command name
        ///</param>
        /// </summary>
		public abstract bool isClosable(System.String iCommandName);

        /// <summary>
        ///<exnote>
        ///<p>
		/// Constructs the command container.
        ///</p>
        /// </exnote>
		///<param name="iDialog">
		/// The dialog for which this dialog object is created.
		/// </param>
		///<param name="iName">
		/// The name of this dialog object.
		/// </param>
        /// </summary>
		public CATCommandContainer(CATDialog iDialog, System.String iName) : base(iDialog,iName)
		{
		}

		/// <summary>
		///<exnote>
		/// <p>
		/// Sets the name of the command to be displayed.
		/// </p>
		///</exnote>
		///<param name="iCommandName">
		/// The command name
		///</param>
		///<seealso cref="#getActiveCommand"/>
		///</summary>
		public virtual void setActiveCommand(System.String iCommandName)
		{
			// Notifies only when the active command really changes to a valid child or to null.
			if (_internalSetActiveCommand(null,iCommandName))
				sendNotification(CATPrivate._refreshSelection);
		}

		/// <summary>
		///<exnote>
		/// <p>
		/// Returns the (graphical) object devoted to the command
		/// currently activated.
		/// </p>
		///</exnote>
		///<returns>
		/// the active command.
		/// </returns>
		///<seealso cref="#setActiveCommand"/>
		///</summary>
		public override CATDialog getActiveCommand()
		{
			// The name may refer to a child that is already gone, in which case getChild decides
			// the result.
			if (_activeCommand != null)
				return getChild(_activeCommand);
	
			// With no explicit choice, the first accessible command is treated as active without
			// changing _activeCommand.
			Enumeration items = getAccessibleCommands();
	
			if (items == null || !items.hasMoreElements())
				return null;
	
			return (CATDialog)items.nextElement();
		}

		/// <summary>
		///<exnote>
		/// <p>
		/// Returns the list of command which can be displayed.
		/// </p>
		///</exnote>
		///<returns>
		/// An enumeration of strings
		///</returns>
		///<seealso cref="#getActiveCommand"/>
		///</summary>
		public virtual Enumeration getAccessibleCommands()
		{
			return getChildren();
		}

		/// <summary>
		///<exnote>
		/// <p>
		/// Returns the title of the command named.
		/// </p>
		/// <p>
		/// If the named command has been instanciated and implements the 
		/// <tt>CATITitleDialog</tt> interface, the method returns the title returned
		/// by the <tt>getTitle</tt> method.
		/// </p>
		/// <p>
		/// If the command has not been instanciated or does not implement the interface,
		/// the returned title is retrieved from the current resource file as a translated
		/// string for the <tt>Title</tt> attribute,of the command name.
		/// </p>
		///</exnote>
		///<param name="iCommandName">
		/// The command name
		///</param>
		/// <returns>
		/// The nls attribute associated with command.
		/// </returns>
		///<seealso cref="#getActiveCommand"/>
		///</summary>
		public virtual System.String getCommandTitle(System.String iCommandName)
		{
			CATDialog dlg = getChild(iCommandName);
	
			// An unknown command shows its own name as its title.
			if (dlg == null)
				return iCommandName;
	
			if (dlg is CATITitleDialog)
				return ((CATITitleDialog)dlg).getTitle();
	
			return dlg.getNLS("Title",iCommandName);
		}

		/// <summary>
		///<exnote>
		/// <p>
		/// Allow to close all commands or not.
		/// By default it returns false.  
		/// </p>
		///</exnote>
		/// <returns>
		/// The test value.
		/// </returns>
		///</summary>
		public virtual bool isMultiClosable()
		{
			return false;
		}


		// ---------------------------------------------------------
		//
		// Methods used internally.
		// Please do not use them.
		//
		// ---------------------------------------------------------

		/// @see CATDialog#isChildDisplayed
		public override bool isChildDisplayed(CATDialog iChild)
		{
			// Only one child is displayed at a time: the active command.
			return (getActiveCommand() == iChild);
		}

		/// @see CATDialog#displayChild
		public override bool displayChild(CATDialog iChild)
		{
			// Displaying a child also makes it the active command.
			setActiveCommand(iChild.getName());
			return base.displayChild(iChild);
		}

		/// <summary>
		///<exnote>
		/// Used to restore operation on record/session.
		///</exnote>
		///</summary>
		public virtual bool _internalSetActiveCommand(CATNotificationList iNotifications,
		System.String iName)
		{
			// Returns false when nothing changes: null while already null, the same name again, or
			// a name with no child.
			if (iName == null)
			{
				if (_activeCommand == null)
					return false;
			}
			else
			{
				if (iName.Equals(_activeCommand))
					return false;
				if (getChild(iName) == null)
					return false;
			}
	
			_activeCommand = iName;
				
			// The event is recorded only when a notification list is given and record support
			// exists.
			if (iNotifications != null)
				if (getRecordSupport() != null)
					getRecordSupport().addEvent(this,"SetActiveCommand",new Object[] { iName });
	
			return true;
		}

		/// <summary>
		///<exnote>
		/// Used to restore operation on record/session.
		///</exnote>
		///</summary>
		public virtual bool _internalCloseCommand(CATNotificationList iNotifications,
		System.String iName)
		{
			// clean all components accessing to the command.
			CATDialog dlg = getChild(iName);
			// The close or cancel callback runs before the command is removed, while the dialog is
			// still reachable.
			_triggerCloseButton(dlg);
			// if the command is currently shown, the active
			// command is set to null
			if (iName.Equals(_activeCommand))
				_activeCommand = null;

			// effective command removal does occur here
			Command command = _removeCommand(iName);
		
			// command removal failed ...
			if (command == null)
				return false;
		
			// Record command close into record/session.
			if (iNotifications != null)
				if (getRecordSupport() != null)
					getRecordSupport().addEvent(this,"CloseCommand",new Object[] { iName });
		
			return true;
		}

		/// <summary>
		///<exnote>
		/// Trigger the Close button if possible.
		///</exnote>
		///</summary>
		public virtual bool _triggerCloseButton(CATDialog iDialog)
		{
			// Returns true for any dialog box, even when neither close nor cancel has a callback.
			if (iDialog == null)
				return false;
				
			if (iDialog is CATDialogBox)
			{
				CATDialogBox box = (CATDialogBox) iDialog;
				CATNotification closeNotif = box.getCLOSENotification();
    			
    			// use of CLOSE Notification ...
				if (box.hasCallback(closeNotif))
				{
					// CLOSE takes precedence; CANCEL is sent only when CLOSE has no callback.
					box.sendNotification(closeNotif);
					return true;
				}
					
    			// use of CANCEL Notification ...
				CATNotification cancelNotif = box.getCANCELNotification();
				if (box.hasCallback(cancelNotif))
					box.sendNotification(cancelNotif);
					
				return true;
			}
				
			return false;
		}

		/// <summary>
		///<exnote>
		/// Used to restore operation on record/session.
		///</exnote>
		///</summary>
		public virtual bool _internalCloseAll(CATNotificationList iNotifications)
		{
			// Clears the active command without sending close or cancel notifications to the
			// boxes.
			_activeCommand = null;
			_removeAllCommands();
			
			// Record close all into record/session.
			if (iNotifications != null)
				if (getRecordSupport() != null)
					getRecordSupport().addEvent(this,"CloseAll",new Object[0]);
				
			return true;
		}
	}
}
