using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
    /// <summary>
    /// This object describes the clickable link widget. This widget uses the Tooltip of the label to tell the user that clicking
	/// on this link has an effect. The listener will know that the click has occured using CATLink::_navigate notification. 
	/// The text displayed on the label will be the text defined by a call to setTitle. The image displayed if a binding is defined in 
	/// the NLS is defined by the call setImage.
	/// <br><b>Recommended Use</b>: <br> Use a CATLink to create a link in an interface.
	/// </summary>
	public class CATLink : CATLabel
	{
        /// <summary>
        /// Local flag only; setEnable sends no refresh notification.
        /// </summary>
        private bool _enable;

        /// <summary>Notification that the user selected this item.</summary>
        public static CATNotification _navigate = new CATNotification("Navigate");

        /// <summary>createCATLink Constructor
		/// </summary>
		/// <param name="iDialog">parent dialog of this CATLink</param>
        /// <param name="iName">the name of the Button as aggregated to the CATDialogFactory</param>
        public CATLink(CATDialog iDialog, String iName) : base(iDialog, iName)
            {
                _enable   = true;
            }

        /// <summary>Gets the notification that will be sent when the user clicks upon this button.</summary>
        /// <returns>the notification that will be sent when didSelect will be done</returns>
        public virtual CATNotification getNavigateNotification()
            {return _navigate;}

        /// <summary>Gets the state of the item.</summary>
        /// <returns> TRUE if the item's enable state
        ///           FALSE if the item's disable state
        /// </returns>
        public virtual bool getEnable()
            {return _enable;}

        /// <summary>Sets the state of the item.</summary>
        /// <param name="iEnable">TRUE to unlock the item
        ///						FALSE to lock the item
        /// </param>
        public virtual void setEnable(bool iEnable)
            {_enable = iEnable;}

        /// <summary>Internal function to send notification to listeners and record
        /// events.</summary>
        /// <param name="iNotifications">Notification list.</param>
        /// <returns>CATTrue if at least one notification has been done.</returns>
        public virtual bool _internalNavigate(CATNotificationList iNotifications) 
        {
            // With a null list nothing is queued or recorded, but true is still returned.
            if (iNotifications != null)
            {
                // The notification is queued for later delivery rather than sent immediately.
                iNotifications.add(this, getNavigateNotification());
                // Recording is optional; when present, the click is logged as "Navigate" with no
                // arguments for playback.
                if (getRecordSupport() != null)
				    getRecordSupport().addEvent(this, "Navigate", new object[0]);
            }  
            // Always true, so callers cannot tell whether anything was queued.
            return true;
        }
    }
}
