/*
 * Declares _internalNextCommand and _internalPreviousCommand, each taking a CATNotificationList,
 * plus an isScrollable flag.
 */
namespace com.quavanex.catjdialog {
    
    public interface CATICmdContainerScrollable {
       
    void _internalNextCommand ( CATNotificationList iNotifications );

    void _internalPreviousCommand ( CATNotificationList iNotifications );
    
    bool isScrollable ();
}
}
