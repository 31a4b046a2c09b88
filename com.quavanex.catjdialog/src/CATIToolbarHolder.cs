/*
 * Declares access to a toolbar menu model and its notification, plus _internalActivateToolbar,
 * which returns a bool for a command name.
 */
namespace com.quavanex.catjdialog {

    public interface CATIToolbarHolder {

    CATMenuModel getToolbar ();

    CATToolbarCommandNotification getToolbarNotification ();

    bool _internalActivateToolbar ( CATNotificationList iNotifications , string iCommand );
}
}
