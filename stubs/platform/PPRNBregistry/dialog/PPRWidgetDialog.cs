// Stand-in for the platform's widget base: com.quavanex.PPRNBregistry.dialog.PPRWidgetDialog (a user dialog that loads its view from its XMLDlg file; its activation hook, close and focus notifications, id, on-top flag, destroy hook).
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBregistry.dialog
{
    public class PPRWidgetDialog : CATUserDialog, com.quavanex.PPRNBbase.interfaces.PPRActivateIF
    {
        private readonly CATNotification _close = new CATNotification("PPRWidgetClose");
        private readonly CATNotification _focus = new CATNotification("PPRWidgetFocus");
        private bool _isOnTop = true;

        public PPRWidgetDialog(CATDialog iParent, string iName, string iXMLDlgFile) : base(iParent, iName, iXMLDlgFile) { }
        public PPRWidgetDialog() { }

        // This widget's own notifications: sent on the widget and on its session's hookup.
        public virtual CATNotification getCloseNotification() { return _close; }
        public virtual CATNotification getFocusNotification() { return _focus; }

        // The close is sent on the hookup only when a session is given.
        public virtual void processCloseNotification(CATSession iSession)
        {
            sendNotification(_close);
            if (iSession != null) CATHookup.getHookup(iSession).sendNotification(_close);
        }

        public virtual void processFocusNotification()
        {
            sendNotification(_focus);
            CATHookup.getHookup(getSession()).sendNotification(_focus);
        }

        // Unique in the session: the widget's path.
        public virtual string getWidgetID() { return getPath(); }

        // True (the default) when the widget is the command on top of the stack, false when embedded.
        public virtual bool isOnTop() { return _isOnTop; }
        public virtual void setIsOnTop(bool iIsOnTop) { _isOnTop = iIsOnTop; }

        // The host's "initialise now" once the widget's properties are set: nothing here.
        public virtual void activate() { }

        // Called when the widget is destroyed, before its children go: subclasses release their listeners.
        public virtual void listenDestroyEvent() { }

        public override void requestDestruction()
        {
            listenDestroyEvent();
            base.requestDestruction();
        }
    }
}
