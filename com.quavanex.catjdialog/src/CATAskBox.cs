using System;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.lang;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
	/// <summary>
	/// Yes/no confirmation box whose reply is delivered through a single reply notification object
	/// that is reused for every reply.
	/// </summary>
	public class CATAskBox : CATUserDialog, CATITitleDialog
	{
		public const int INFO = 0;
		public const int WARNING = 1;
		public const int ERROR = 2;

		public CATDialogBox _DlgBox;
		public CATLabel _Details;
		public CATLabel _Image;
		public CATCheckBox _StoreReply;

		private int _severity;
		private System.String _replyRepository;
		private CATReplyNotification _replyNotif;

		/**
		 * Constructs an AskBox.
		 */
		public CATAskBox(CATDialog iParent, System.String iName) : base(iParent,iName,"AskBox")
		{
			// A new box starts at INFO until setSeverity is called.
			_severity = INFO;
			// One notification instance per box; each reply only changes its reply value before it
			// is sent again.
			_replyNotif = new CATReplyNotification("AskBox Reply Notification");
		}


		/**
		 * Constructs an AskBox.
		 */
		public CATAskBox() : base()
		{
			_severity = INFO;
			_replyNotif = new CATReplyNotification("AskBox Reply Notification");
		}


		/**
		 * <exnote>
         *
	     * Handles the CreationNotification.
 
         * </exnote>
		 *
		 * @param iDialog
		 *            The dialog firing the notification.
		 * @param iNotification
		 *            The notification fired by the dialog.
		 * @param iData
		 *            The data attached to the notification.
		 * @see CATCreationNotification
		 * @see CATNotification#getPublicNotification
		 * @see CATDialog#sendNotification
		 */
	    public virtual void onCreate(CATDialog iDialog, CATNotification iNotification, Object iData)
        {
			// Runs on creation so the OK and CANCEL buttons read as the localized Yes and No from
			// the message catalog.
			CATMessageCatalog catalog = iDialog.getSession().getMessageCatalog();
			_DlgBox.setOKTitle(catalog.get("JDialogMessages","DialogButton.YES"));
			_DlgBox.setCANCELTitle(catalog.get("JDialogMessages","DialogButton.NO"));
		}

		/**
		 * Sets the repository of the default reply.
         * @param iRepository
	     *           The repository of the default reply.
		 */
		public virtual void setDefaultReplyRepository(System.String iRepository)
		{
			CATSetting setting =
				new CATSetting(_DlgBox.getSession().getEnv(), false);

            int reply = CATJDialogPrefs.getDefaultReply(setting, iRepository);

			// A stored default reply answers at once, so the repository is not kept and the
			// store-reply check box stays hidden.
			if (reply == CATJDialogPrefs.REPLY_NO) {
				onReplyNo(null, null, null);
				return;
			}

			else if (reply == CATJDialogPrefs.REPLY_YES) {
				onReplyYes(null, null, null);
				return;
			}

			// Only in the remaining cases is the repository kept and the store-reply check box
			// shown.
			_replyRepository = iRepository;
			_StoreReply.setVisibility(true);
		}

		/**
		 * @param iDialog
		 *            The dialog firing the notification.
		 * @param iNotification
		 *            The notification fired by the dialog.
		 * @param iData
		 *            The data attached to the notification.
		 * @see CATNotification#getPublicNotification
		 * @see CATDialog#sendNotification
		 */
		public virtual void onReplyYes(CATDialog iDialog, CATNotification iNotification, Object iData)
		{
			storeReply(CATJDialogPrefs.REPLY_YES);
			// Unstacks from the document manager before notifying, so listeners see the box
			// already removed from the stack.
			CATDocumentManager.getDocumentManager(_DlgBox).unstack();
			_replyNotif.setReply(CATJDialogPrefs.REPLY_YES);
			sendNotification(_replyNotif);
			// Calls the base destruction directly, because this class's own requestDestruction
			// override does nothing.
			base.requestDestruction();
		}

		/**
		 * @param iDialog
		 *            The dialog firing the notification.
		 * @param iNotification
		 *            The notification fired by the dialog.
		 * @param iData
		 *            The data attached to the notification.
		 * @see CATNotification#getPublicNotification
		 * @see CATDialog#sendNotification
		 */
		public virtual void onReplyNo(CATDialog iDialog, CATNotification iNotification, Object iData)
		{
			// Same order as the Yes reply: store, unstack, set the reply, notify, then destroy.
			storeReply(CATJDialogPrefs.REPLY_NO);
			CATDocumentManager.getDocumentManager(_DlgBox).unstack();
			_replyNotif.setReply(CATJDialogPrefs.REPLY_NO);
			sendNotification(_replyNotif);
			base.requestDestruction();
		}

		// A checked store-reply box keeps the reply as the default of the repository.
		private void storeReply(int iReply)
		{
			if (_replyRepository == null || !_StoreReply.getState()) return;
			CATSetting setting = new CATSetting(_DlgBox.getSession().getEnv(), false);
			if (CATJDialogPrefs.setDefaultReply(setting, _replyRepository, iReply)) CATJDialogPrefs.save(setting);
		}

		/**
		 * @see CATUserDialog#requestDestruction
		 */
		public override void requestDestruction()
		{
		}

		/**
		 * @return the reply notification
		 */
		public virtual CATReplyNotification getReplyNotification()
		{
			return _replyNotif;
		}

		/**
		 * Sets the title of the Reply Awareness dialog box.
         * @param iTitle
	     *           The title of the Reply Awareness dialog box.
		 * @see #getTitle
		 */
		public virtual void setTitle(System.String iTitle)
		{
			_DlgBox.setTitle(iTitle);
		}

		/**
		 * @return The title of the dialog.
		 * @see #setTitle
		 */
		public override System.String getTitle()
		{
			return _DlgBox.getTitle();
		}

		/* doc-inherit */
		public virtual void setDetails(System.String iDetails)
		{
			_Details.setTitle(iDetails);
		}

		/* doc-inherit */
		public virtual System.String getDetails()
		{
			return _Details.getTitle();
		}

		/**
		 * @return The severity.
		 * @see #setSeverity
		 */
		public virtual int getSeverity()
		{
			return _severity;
		}

		/**
		 * <exnote>
		 *
		 * Sets the severity.
		 * Valid values are {@link #INFO} {@link #WARNING}
		 * or {@link #ERROR}.
		 * 
		 * </exnote>
		 *
		 * @see #getSeverity
		 */
		public virtual void setSeverity(int iSeverity)
		{
			// Any value is stored as given; values outside INFO, WARNING and ERROR show the info
			// icon but getSeverity still returns the raw value.
			_severity = iSeverity;
			switch (_severity)
			{
				case INFO:
					_Image.setImage("I_Msg_Info_Big.gif");
					break;
				case WARNING:
					_Image.setImage("I_Msg_Warning_Big.gif");
					break;
				case ERROR:
					_Image.setImage("I_Msg_Error_Big.gif");
					break;
				default:
					_Image.setImage("I_Msg_Info_Big.gif");
					break;
			}
			// Clears the label text so that only the icon is displayed.
			_Image.setTitle(null);
		}
	}
}
