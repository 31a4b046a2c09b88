/*
 * Drives the messages-history dialog: a table of the entries held by one CATMessageArea, with a
 * details link per message. Requests arrive as a CATShowMessageNotification on the session hookup.
 * The static show methods send the request once; if no open history dialog consumed it, they open
 * the "MessagesHistory" command in the "MsgWin" window and send it again. onCreate registers the
 * handler, onHookupMessage attaches to the requesting area and subscribes to its new-message and
 * destroy notifications, and onDestroy or error undo those links. The nested MessageTableModel
 * reads its rows straight from the attached area by rank.
 */
namespace com.quavanex.catjdialog
{
    using System;

    using com.quavanex.catjsystem;


    public class CATMessagesHistory
    {
        #region Fields

        /// <summary>
        /// Must be non-null by the time onCreate runs, since onCreate configures it.
        /// </summary>
        public CATTable _History;
        /// <summary>
        /// The area currently shown. It is null until the first request is taken and again after
        /// onDestroy or error, and while it is null the model reports no rows.
        /// </summary>
        private CATMessageArea _area;
        private CATDialog _dialog;

        #endregion

        #region Public Interface

        public static void showMessageDetails(CATMessageArea iArea, int iRank)
        {
            // A rank of 0 or more asks for one message's details.
            CATMessagesHistory.CATShowMessageNotification notif = new CATMessagesHistory.CATShowMessageNotification(iArea, iRank);
            CATHookup hookup = CATHookup.getHookup(iArea.getSession());
            hookup.sendNotification(notif);
            // An open history dialog took the request, so nothing more is needed.
            if (notif.isConsumed()) return;

            //not found so far -> pop the history up
            CATSessionManager sessionManager = CATSessionManager.getSessionManager(iArea.getSession());
            // Reuses the message window if it exists, otherwise creates it, then activates the
            // history command there.
            CATDocumentManager dm = sessionManager.getCommandWindow("MsgWin");
            if (dm == null) dm = sessionManager.newCommandWindow("MsgWin", true);
            dm.activate("MessagesHistory", null);

            //now send again the notification so that the history take it
            hookup.sendNotification(notif);
        }

        public static void showMessagesHistory(CATMessageArea iArea)
        {
            // A rank of -1 asks for the whole list without opening any details. Otherwise the flow
            // is the same as in showMessageDetails.
            CATMessagesHistory.CATShowMessageNotification notif = new CATMessagesHistory.CATShowMessageNotification(iArea, -1);
            CATHookup hookup = CATHookup.getHookup(iArea.getSession());
            hookup.sendNotification(notif);
            if (notif.isConsumed()) return;

            //not found so far -> pop the history up
            CATSessionManager sessionManager = CATSessionManager.getSessionManager(iArea.getSession());
            CATDocumentManager dm = sessionManager.getCommandWindow("MsgWin");
            if (dm == null) dm = sessionManager.newCommandWindow("MsgWin", true);
            dm.activate("MessagesHistory", null);

            //now send again the notification so that the history take it
            hookup.sendNotification(notif);
        }

        /// <summary>
        /// Detaches the model, the area callbacks and the show requests so the table no longer reads
        /// from the area.
        /// </summary>
        public virtual void error(String iMessage)
        {
            System.Console.WriteLine(iMessage);
            _History.setKeyModel(null);
            if (_area != null)
            {
                _area.removeCallback(_area.getDestroyNotification(), this, "onDestroyMsgArea", null);
                _area.removeCallback(_area.getMessageNotification(), this, "onNewMsg", null);
                _area = null;
            }
            CATHookup hookup = CATHookup.getHookup(_dialog.getSession());
            hookup.removeCallback(new CATMessagesHistory.CATShowMessageNotification(null, -1), this, "onHookupMessage", null);
        }

        public virtual void onCreate(CATDialog iDialog, CATNotification iNotification, System.Object iData)
        {
            _dialog = iDialog;
            // The model reads from _area, which stays null until a request arrives, so the table
            // starts empty.
            _History.setKeyModel(new MessageTableModel(this));
            _History.setHeight(10);
            // Clicks on a details link go to onDetails, and rows cannot be selected.
            _History.addCallback(_History.getActionLinkNotification(), this, "onDetails", null);
            _History.setSelectionMode(CATTable.NO_SELECTION_MODE);

            iDialog.addCallback(iDialog.getDestroyNotification(), this, "onDestroy", null);
            CATHookup hookup = CATHookup.getHookup(iDialog.getSession());
            // Any instance of this notification type serves as the registration key, because its
            // Equals ignores area and rank. onDestroy and error remove the registration with
            // another new instance.
            CATMessagesHistory.CATShowMessageNotification notif = new CATMessagesHistory.CATShowMessageNotification(null, -1);
            hookup.addCallback(notif, this, "onHookupMessage", null);
        }

        public virtual void onDestroy(CATDialog iDialog, CATNotification iNotification, System.Object iData)
        {
            // Releases the area subscriptions, then the hookup handler registered in onCreate.
            if (_area != null)
            {
                _area.removeCallback(_area.getDestroyNotification(), this, "onDestroyMsgArea", null);
                _area.removeCallback(_area.getMessageNotification(), this, "onNewMsg", null);
                _area = null;
            }
            CATHookup hookup = CATHookup.getHookup(iDialog.getSession());
            CATMessagesHistory.CATShowMessageNotification notif = new CATMessagesHistory.CATShowMessageNotification(null, -1);
            hookup.removeCallback(notif, this, "onHookupMessage", null);
        }

        public virtual void onHookupMessage(CATDialog iDialog, CATNotification iNotification, System.Object iData)
        {
            // if not the active dialog, don't take this notif	
            if (!CATDocumentManager.getDocumentManager(_dialog).getActiveCommand().Equals(_dialog))
                return;

            CATMessagesHistory.CATShowMessageNotification notif = (CATMessagesHistory.CATShowMessageNotification)iNotification;
            // On a request from a different area, both subscriptions move from the old area to the
            // new one. A repeat request from the same area keeps them as they are.
            if (!Object.ReferenceEquals(_area, notif._area))
            {
                if (_area != null)
                {
                    _area.removeCallback(_area.getDestroyNotification(), this, "onDestroyMsgArea", null);
                    _area.removeCallback(_area.getMessageNotification(), this, "onNewMsg", null);
                }

                _area = notif._area;
                _area.addCallback(_area.getDestroyNotification(), this, "onDestroyMsgArea", null);
                _area.addCallback(_area.getMessageNotification(), this, "onNewMsg", null);
            }
            //model set at creation...
            _History.getKeyModel().refreshContent();
            // Consuming tells the sending show method that this dialog handled the request, so it
            // neither opens a window nor sends the request again.
            notif.consume();
            // A details request also opens that message's details, with the table as parent. A
            // rank that is no longer in the ring yields null and shows nothing.
            if (notif._rank >= 0)
            {
                CATIDispMessage theMsg = _area.getMessage(notif._rank);
                if (theMsg != null) theMsg.showDetails(_History);
            }
        }

        public virtual void onDestroyMsgArea(CATDialog iDialog, CATNotification iNotification, System.Object iData)
        {
            // The area is going away, so the history dialog closes itself.
            CATDocumentManager.getDocumentManager(_dialog).unstack();
        }

        public virtual void onNewMsg(CATDialog iDialog, CATNotification iNotification, System.Object iData)
        {
            // Each push in the attached area refreshes the table.
            _History.getKeyModel().refreshContent();
        }

        public virtual void onClose(CATDialog iDialog, CATNotification iNotification, System.Object iData)
        {
            CATDocumentManager.getDocumentManager(iDialog).unstack();
        }

        public virtual void onDetails(CATDialog iDialog, CATNotification iNotification, System.Object iData)
        {
            CATCellSelection sel = ((CATCellActionNotification)iNotification).getSelection();
            // Row keys are ranks written by getKeys, so the key parses back to a rank.
            int rank = Int32.Parse(sel._key);
            CATIDispMessage msg = _area.getMessage(rank);

            if (msg != null) msg.showDetails(_History);
        }

        public virtual CATIDispMessage getMessage(System.String iID)
        {
            // These helpers read the attached area and need _area to be set.
            return _area.getMessage(Int32.Parse(iID));
        }

        public virtual System.String getMessageId(int index)
        {
            return Convert.ToString(_area.getMessageRank(index));
        }

        public virtual int getNbOfMessages()
        {
            return _area.getNbOfMessagesInHistory();
        }
        #endregion

        #region
        //-----------------------------------------
        // CATMessagesHistory.MessageTableModel
        //-----------------------------------------  
        [com.ms.vjsharp.cor.InnerAttribute]
        public class MessageTableModel : CATKeyTableModel
        {
            /// <summary>
            /// NBCOLS is 3, so the table shows rank, severity icon and message text.
            /// </summary>
            public override int getColumnCount()
            { return NBCOLS; }

            public override System.String getColumnTitle(int iColumn)
            {
                if (iColumn == 0) return f._History.getSession().getMessageCatalog().get("MessagesHistory", "column.Rank");
                else if (iColumn == 1) return f._History.getSession().getMessageCatalog().get("MessagesHistory", "column.Type");
                else if (iColumn == 2) return f._History.getSession().getMessageCatalog().get("MessagesHistory", "column.Message");
                else return f._History.getSession().getMessageCatalog().get("MessagesHistory", "column.Details");
            }

            public override int getKeyCount()
            {
                if (f._area == null) return 0;
                // The row count is capped by the ring size, so overwritten messages drop off the
                // end.
                return f._area.getNbOfMessagesInHistory();
            }

            public override void getKeys(int iOffset, System.String[] oKeys)
            {
                // Rows run newest first: with 20 messages and offset 0, the keys are "19", "18"
                // and so on.
                for (int i = 0; i < oKeys.Length; i++)
                    oKeys[i] = Convert.ToString(f._area.getMessageRank(iOffset + i));
            }

            public override int getType(String iKey, int iColumn)
            {
                if (iColumn == 0) return tSTRING;
                else if (iColumn == 1) return tIMAGE;
                else if (NBCOLS == 3)
                {
                    CATIDispMessage msg = f._area.getMessage(Int32.Parse(iKey));
                    return (msg.hasDetails()) ? tACTIONLINK : tSTRING;
                }
                else if (iColumn == 2) return tSTRING;
                else return tACTIONLINK;
            }

            public override System.String getCell(System.String iKey, int iColumn)
            {
                // The rank itself is the cell text. The icon column has no text, since its picture
                // comes from getImage.
                if (iColumn == 0) return iKey;
                else if (iColumn == 1) return null;
                else
                {
                    CATIDispMessage msg = f._area.getMessage(Int32.Parse(iKey));
                    if (iColumn == 2)
                        return msg.getMessage(f._area.getSession());
                    else
                    {
                        if (msg.hasDetails()) return f._area.getSession().getMessageCatalog().get("MessagesHistory", "cell.ShowDetails");
                        else return null;
                    }
                }
            }

            public override System.String getImage(String iKey, int iColumn)
            {
                if (iColumn != 1) return null;
                CATIDispMessage msg = f._area.getMessage(Int32.Parse(iKey));
                // Status 3 and any unknown severity fall through to the OK icon.
                switch (msg.getSeverity())
                {
                    case CATMessageServices.ERROR_MSGTYPE:
                        return "I_Msg_Error.gif";

                    case CATMessageServices.INFO_MSGTYPE:
                        return "I_Msg_Info.gif";

                    case CATMessageServices.WARNING_MSGTYPE:
                        return "I_Msg_Warning.gif";

                    case CATMessageServices.NOT_OK_STATUS_MSGTYPE:
                        return "I_Msg_KO.gif";

                    default:
                        return "I_Msg_OK.gif";
                }
            }

            public override int getColumnWidth(int iColumn)
            {
                if (iColumn == 0) return -3;
                if (iColumn == 1) return -4;
                if (iColumn == 2) return 20;
                return -6;
            }

            public override int getCellTruncatePolicy(CATTable iTable)
            {
                return WRAP_POLICY;
            }

            public override int getColumnAlignment(int iColumn)
            {
                // The icon and details columns are centered, and the rest are left aligned.
                if (iColumn == 1 || iColumn == 3) return ALIGN_CENTER;
                return ALIGN_LEFT;
            }
       
            /// <summary>
            /// Set to 3 in the constructor and not changed in this model.
            /// </summary>
            private int NBCOLS;


            //*************
            // fields
            //*************
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            private CATMessagesHistory f;
            //*************
            // constructors
            //*************
            public MessageTableModel(CATMessagesHistory iHistory)
            {
                f = iHistory;
                NBCOLS = 3;
            }

        } //end class MessageTableModel


        //-----------------------------------------
        // CATMessagesHistory.ShowMessageNotification
        //-----------------------------------------  
        public class CATShowMessageNotification : CATNotification
        {
            /// <summary>
            /// Set by the first handler that takes the request. The senders read it to decide
            /// whether to open the history window.
            /// </summary>
            private bool _consume;

            [com.ms.vjsharp.cor.JavaFlags(2)]
            public CATMessageArea _area;
            [com.ms.vjsharp.cor.JavaFlags(2)]
            public int _rank;

            /// <summary>
            /// The notification name follows the rank: "ShowMsgDetails" for 0 or more,
            /// "ShowMsgHistory" for negative values.
            /// </summary>
            public CATShowMessageNotification(CATMessageArea iArea, int iRank)
                : base((iRank >= 0) ? "ShowMsgDetails" : "ShowMsgHistory")
            {
                _consume = false;
                _area = iArea;
                _rank = iRank;
            }

            public virtual void consume()
            {
                _consume = true;
            }

            public virtual bool isConsumed()
            {
                return _consume;
            }

            public override bool Equals(Object iObject)
            {
                // All instances are equal regardless of area and rank.
                return (iObject != null && iObject.GetType() == this.GetType()) ? true : false;
            }

            /// <summary>
            /// The hash is taken from the runtime type, in line with Equals comparing types only.
            /// </summary>
            public override int GetHashCode()
            {
                // extract the hashcode of the jlo
                Object toHash = this.GetType();
                return (toHash is String) ? ((String)toHash).GetHashCode() : toHash.GetHashCode();
            }
        } //end class CATShowMessageNotification
        #endregion
    } //end class CATMessagesHistory
} //end namespace catjdialog
