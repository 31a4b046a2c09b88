/*
 * Collects display messages sent through the page hookup and the session hookup into a fixed ring
 * of recent entries, and re-broadcasts each arrival so a history view can refresh. The constructor
 * wires four callbacks, and onDestroy removes three of them. Before event processing, activity
 * from a dialog in the same page clears the current message. Ranks count messages since creation,
 * and getMessage maps a rank back to a ring slot, returning null once that slot has been
 * overwritten.
 */
namespace com.quavanex.catjdialog
{
	using com.quavanex.catjsystem;
	using System;
	
	
	public class CATMessageArea : CATDialog
	{
		/// <summary>
		/// Total messages pushed since creation. It keeps growing past the ring size and serves as
		/// the rank counter.
		/// </summary>
		private int _nbMsg;
		
		private int _height;
		
		private CATIDispMessage[] _history;
		
		private CATIDispMessage _curMsg;
		
		/// <summary>
		/// One prototype is shared by every area. It is the key for registering onMessage and also
		/// the notification sent after each push. Its name matches the one that
		/// CATMessageServices.displayMessage builds.
		/// </summary>
		private static CATPrivate.CATMessageNotification _msgNotifProto = new CATPrivate.CATMessageNotification("MessageForCATMessageArea", null, null);
		
		public CATMessageArea(CATDialog iParent, string iName) : 
				base(iParent, iName)
		{
			this._nbMsg = 0;
			this._height = 3;
			// The ring size comes from the environment setting and is 15 when the setting is
			// unset.
			int historyLength = CATPrivate.getCachedIntEnv("CATMessagesHistoryLength", 15);
            this._history = new CATIDispMessage[historyLength];
            _curMsg = null;
			
			// register callbacks
			CATPrivate.getPageHookup(iParent).addCallback(_msgNotifProto, this, "onMessage", null);
			CATPrivate.registerToBeforeEventProcessing(iParent.getSession(), false, this, "onBeforeEvents", null);
			CATHookup hookup = CATHookup.getHookup(iParent.getSession());
			hookup.addCallback(_msgNotifProto, this, "onMessage", null);
			addCallback(getDestroyNotification(), this, "onDestroy", null);
		}
		
		public virtual void  setHeight(int iHeight)
		{
			this._height = iHeight;
		}
		
		public virtual int  getHeight()
		{
			return this._height;
		}
		
		// from CATManageablePage : called just before the death of iDialog (which should 
		// be in the same page as this)
		public virtual void  onDestroy(CATDialog iDialog, CATNotification iNotification, System.Object iData)
		{
			CATPrivate.getPageHookup(this.getParent()).removeCallback(_msgNotifProto, this, "onMessage", null);
			CATPrivate.unregisterToBeforeEventProcessing(iDialog.getSession(), false, this, "onBeforeEvents", null);
			CATHookup.getHookup(iDialog.getSession()).removeCallback(_msgNotifProto, this, "onMessage", null);
		}
		
		// from CATManageablePage : called before display and after extended events of
		// widgets in the same page
		public virtual void  onBeforeEvents(CATDialog iDialog, CATNotification iNotification, System.Object iData)
		{
			CATPrivate.BeforeEventProcessingNotif ev = (CATPrivate.BeforeEventProcessingNotif) iNotification;
			// Walks the event sources in order. A dialog in this page clears the current message
			// and asks for a redraw, a dialog from another page ends the scan, and non-dialog
			// sources are skipped.
			if (ev._list == null || ev._list.size() == 0) return ;
			for (int i = 0; i < ev._list.size(); i++)
			{
				CATCallbackSource source = ev._list.getSource(i);
				if (source is CATDialog)
				{
					if (CATPrivate.areInSamePage(this, (CATDialog) source))
					{
						_curMsg = null;
						sendNotification(CATPrivate._refreshContent);
					}
					else return;
				}
			}
		}
		
		public virtual void  onMessage(CATDialog iDialog, CATNotification iNotification, System.Object iData)
		{
			CATPrivate.CATMessageNotification msg = (CATPrivate.CATMessageNotification) iNotification;
			this.pushMessage(msg.getMessage());
			msg.consume();
		}
		
		private void  pushMessage(CATIDispMessage iMsg)
		{
			// Ring write: with 15 slots and 17 earlier messages, this message lands in slot 17 %
			// 15 = 2 and becomes rank 17.
			_curMsg = iMsg;
			this._history[this._nbMsg % this._history.Length] = this._curMsg;
			this._nbMsg++;
			// Listeners of getMessageNotification, such as an open history view, learn of the new
			// entry here.
			sendNotification(_msgNotifProto);
		}
		
		public virtual CATPrivate.CATMessageNotification getMessageNotification()
		{
			return _msgNotifProto;
		}
		
		public virtual int getLastMessageRank()
		{
			// Returns -1 while no message has arrived.
			return this._nbMsg - 1;
		}
		
		public virtual CATIDispMessage getLastMessage()
		{
			return _curMsg;
		}
		
		public virtual java.util.Vector getMessageHistoryOFF()
		{
			return null;
		}
		
		public virtual int getNbOfMessagesInHistory()
		{
			return Math.Min(_nbMsg, this._history.Length);
		}
		
		public virtual int getMessageRank(int index)
		{
			// Index 0 is the newest. With 20 messages, index 0 gives rank 19 and index 14 gives
			// rank 5.
			return this._nbMsg - 1 - index;
		}
		
		public virtual CATIDispMessage getMessage(int iRank)
		{
			// Counts back from the newest slot, wrapping once. With 20 messages and 15 slots, the
			// newest slot is 19 % 15 = 4, and rank 10 gives 4 - 9 = -5, then 10. A rank older than
			// the ring (below 5 here) has no message.
			if (_nbMsg - 1 - iRank >= this._history.Length) return null;
			int newestSlot = (_nbMsg - 1) % this._history.Length;
			int slot = newestSlot - (_nbMsg - 1 - iRank);
			if (slot < 0) slot += this._history.Length;
			if (slot < 0) return null;
			return this._history[slot];
		}
		
		public virtual bool  _internalShowHistory(CATNotificationList iNotifications)
		{
			// There is nothing to show on an empty area, so this returns false without recording
			// anything.
			if (this.getNbOfMessagesInHistory() == 0) return false;
			// The action is recorded only when notifications were passed in and recording is
			// available.
			if (iNotifications != null && getRecordSupport() != null)
			{
				CATRecord rec = getRecordSupport();
				rec.addEvent(this, "ShowHistory", new System.Object[]{});
			}
			CATMessagesHistory.showMessagesHistory(this);
			return true;
		}
		
		public virtual bool  _internalShowDetails(CATNotificationList iNotifications, int iRank)
		{
			CATIDispMessage theMessage = getMessage(iRank);
			// Fails when the rank has left the ring or when the message offers no details.
			if (theMessage == null || !theMessage.hasDetails()) return false;
			if (iNotifications != null && getRecordSupport() != null)
			{
				CATRecord rec = getRecordSupport();
                rec.addEvent(this, "ShowDetails", new System.Object[]{ new java.lang.Integer(iRank) });
			}
			CATMessagesHistory.showMessageDetails(this, iRank);
			return true;
		}
	}
}
