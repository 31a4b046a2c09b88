/*
 * Entry point for posting a message to the session. Each overload wraps its input (plain text, a
 * catalog message or an error) in a private CATIDispMessage adapter. It then broadcasts the
 * adapter on the session hookup as a notification named for the message area, which
 * CATMessageArea.onMessage stores. The call returns true whatever happens to the notification. The
 * adapters differ only in how they localize text, whether they offer details and how they build an
 * ID.
 */
namespace com.quavanex.catjdialog
{
	using com.quavanex.catjsystem;
	using System;
	
	
	
	public class CATMessageServices
	{
		/// <summary>
		/// Codes 0 to 2 have the same values as CATMessageBox's INFO, WARNING and ERROR. Codes 3
		/// and 4 are status kinds that the history table shows with OK and KO icons.
		/// </summary>
		public const int INFO_MSGTYPE       = 0;
		public const int WARNING_MSGTYPE    = 1;
		public const int ERROR_MSGTYPE      = 2;
		public const int OK_STATUS_MSGTYPE  = 3;
		public const int NOT_OK_STATUS_MSGTYPE = 4;
		
		public static bool  displayMessage(CATDialog iFrom, int iMsgType, System.String iMsgText)
		{
			return CATMessageServices.displayMessage(iFrom, new CATMessageServices.SimpleMessage(iMsgType, iMsgText));
		}

		[Obsolete]
		public static bool  displayMessage(CATDialog iFrom, CATMessage iMessage)
		{
			// Uses the message's own severity as the type.
			return CATMessageServices.displayMessage(iFrom, iMessage.getSeverity(), iMessage);
		}

		public static bool  displayMessage(CATDialog iFrom, int iMsgType, CATMessage iMessage)
		{
			return CATMessageServices.displayMessage(iFrom, new CATMessageServices.Message(iMsgType, iMessage));
		}

		public static bool  displayError(CATDialog iFrom, int iSeverity, CATError iError)
		{
			return CATMessageServices.displayMessage(iFrom, new CATMessageServices.Error(iSeverity, iError));
		}

		public static bool  displayMessage(CATDialog iFrom, CATIDispMessage iMessage)
		{
			// Carries the sender dialog and the message, and goes out on the sender's session
			// hookup.
			CATPrivate.CATMessageNotification msg = new CATPrivate.CATMessageNotification("MessageForCATMessageArea", iFrom, iMessage);
            CATHookup hookup = CATHookup.getHookup(iFrom.getSession());
            hookup.sendNotification(msg);
			return true;
		}

		/// <summary>
		/// Adapter for fixed text: no localization, no details and a null ID.
		/// </summary>
		[com.ms.vjsharp.cor.JavaInterfaces("1;com/quavanex/catjdialog/CATIDispMessage;")]
		private class SimpleMessage : CATIDispMessage
		{
			private System.String _msg;
			private int _type;

            public SimpleMessage(int iType, System.String iMsg)
            {
                _msg = iMsg;
                _type = iType;
            }

			public  virtual  System.String getMessage(CATSession iSession)
			{
				return _msg;
			}
			
			public virtual  int getSeverity()
			{
				return _type;
			}
			
			public virtual  bool hasDetails()
			{
				return false;
			}
			
			public virtual  void  showDetails(CATDialog iFrom)
			{
            }

            public virtual System.String getID()
            {
                return null;
            }
		} //end private class SimpleMessage


		/// <summary>
		/// Adapter for a catalog message. Its text is localized for the given session on each call,
		/// and its ID joins the component and the message id with " - ".
		/// </summary>
		[com.ms.vjsharp.cor.JavaInterfaces("1;com/quavanex/catjdialog/CATIDispMessage;")]
		private class Message : CATIDispMessage
		{
			private CATMessage _msg;
			private int _type;
			
			public Message(int iType, CATMessage iMsg)
			{
				_msg = iMsg;
				_type = iType;
			}
			
			public  virtual  System.String getMessage(CATSession iSession)
			{
				return _msg.getNLSMessage(iSession);
			}
			
			public virtual  int getSeverity()
			{
				return _type;
			}
			
			public virtual  bool hasDetails()
			{
				return false;
			}
			
			public virtual  void  showDetails(CATDialog iFrom)
			{
			}

            public virtual  System.String getID()
            {
               return _msg.getComponent() + " - " + _msg.getMsgId();
            }
		} //end private class Message

		
		/// <summary>
		/// Adapter for an error. Details exist only when its father error is itself a CATError, and
		/// showing them opens an error box with this adapter's severity.
		/// </summary>
		[com.ms.vjsharp.cor.JavaInterfaces("1;com/quavanex/catjdialog/CATIDispMessage;")]
		private class Error : CATIDispMessage
		{
			private CATError _err;
			private int _sev;
			
			public Error(int iSev, CATError iError)
			{
				_err = iError;
				_sev = iSev;
			}
			
			public virtual  System.String getMessage(CATSession iSession)
			{
				return _err.getNLSMessage(iSession);
			}
			
			public virtual  int getSeverity()
			{
				return _sev;
			}
			
			public virtual  bool hasDetails()
			{
				return (_err.getFatherError() != null && _err.getFatherError() is CATError) ? true : false;
			}
			
			public virtual  void  showDetails(CATDialog iFrom)
			{
				CATDocumentManager.getDocumentManager(iFrom).errorBox(_err, null, _sev);
			}
			
			public virtual  System.String getID()
            {
               return _err.getComponent() + " - " + _err.getMsgId();
            }
		} //end private class Error

	} //end CATMessageServices
}
