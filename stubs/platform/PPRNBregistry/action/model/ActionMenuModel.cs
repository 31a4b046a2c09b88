// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.model.ActionMenuModel (the actions the registered action adapters offer on objects, as a toolbar or a table's context menu).
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.defaultkit;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBregistry.services.register;

namespace com.quavanex.PPRNBregistry.action.model
{
    public class ActionMenuModel : CATMenuModel
    {
        private readonly CATDialog _toolbar;
        private readonly bool _menu;
        private bool _all;
        private java.util.Vector _actions = new java.util.Vector();
        private PortalUID[] _uids = new PortalUID[0];
        private string _sourceID;

        public ActionMenuModel(CATToolbar iToolbar, PPRWidgetDialog iWidget) { _toolbar = iToolbar; }

        // A table's context menu: the actions meant for a context menu.
        public ActionMenuModel(CATTable iTable) { _toolbar = iTable; _menu = true; }
        // A widget's table: a chosen command runs through the registered action controllers.
        public ActionMenuModel(CATTable iTable, PPRWidgetDialog iWidget, string iSourceID, int iInputType) : this(iTable)
        {
            _sourceID = iSourceID;
            iTable.addCallback(iTable.getMenuNotification(), this, "onCommand", null);
        }

        // The first controller named in the environment's "PPRActionControllers" (';'-separated ActionControllerSessionIF
        // classes) that has one for the command on the menu's objects runs it.
        public virtual void onCommand(CATDialog iDialog, CATNotification iNotification, object iData)
        {
            foreach (string name in iDialog.getSession().getEnv().getValue("PPRActionControllers", "").Split(';', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries))
            {
                ActionCtrlIF ctrl = ((ActionControllerSessionIF)java.lang.Class.forName(name).newInstance()).getActionController(iDialog.getSession(), _sourceID, ((CATMenuNotification)iNotification).getCommand(), _uids);
                if (ctrl != null) { ((ActionCtrl)ctrl).run(iDialog); return; }
            }
        }

        // True: every action offered; false: only those meant for a toolbar.
        public virtual void showAllCommandsInToolbar(bool iAll) { _all = iAll; }

        public virtual void setObjectUID(PortalUID iUID) { setObjectUID(_toolbar.getSession(), new PortalUID[] { iUID }); }

        public virtual void setObjectUID(CATSession iSession, PortalUID[] iUIDs)
        {
            _actions = new java.util.Vector();
            _uids = iUIDs;
            ActionRepSet actions = getActionsOn(iSession, iUIDs);
            for (int i = 0; i < actions.size(); i++)
                if (_all || (_menu ? ((ActionRepIF)actions.elementAt(i)).addInCtxMenu() : ((ActionRepIF)actions.elementAt(i)).addInToolBar())) _actions.addElement(actions.elementAt(i));
        }

        // What each class named in the environment's "PPRActionAdapters" (';'-separated ActionAdapterIF classes, given the
        // session token of the first object's adapter, or ActionAdapterSessionIF classes) offers on the objects; nothing on no object.
        internal static ActionRepSet getActionsOn(CATSession iSession, PortalUID[] iUIDs)
        {
            ActionRepSet actions = new ActionRepSet();
            if (iUIDs.Length == 0) return actions;
            com.quavanex.catjwsinfra.SessionToken token = WSRegisterManager.getRegisterManager(iSession).getSessionToken(iUIDs[0].getAdapter());
            foreach (string name in iSession.getEnv().getValue("PPRActionAdapters", "").Split(';', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries))
            {
                object adapter = java.lang.Class.forName(name).newInstance();
                ActionRepSet offered = adapter is ActionAdapterSessionIF s ? s.getActionsOn(iSession, iUIDs) : ((ActionAdapterIF)adapter).getActionsOn(token, iUIDs);
                for (int i = 0; i < offered.size(); i++) actions.addElement(offered.elementAt(i));
            }
            return actions;
        }

        private ActionRepIF find(string iID)
        {
            for (int i = 0; i < _actions.size(); i++)
                if (((ActionRepIF)_actions.elementAt(i)).getID() == iID) return (ActionRepIF)_actions.elementAt(i);
            return null;
        }

        // The actions' ids at the top (null) item; actions have no sub-items.
        public virtual java.util.Enumeration getItems(string iItem, object iContext)
        {
            java.util.Vector ids = new java.util.Vector();
            for (int i = 0; iItem == null && i < _actions.size(); i++) ids.addElement(((ActionRepIF)_actions.elementAt(i)).getID());
            return ids.elements();
        }

        public virtual string getItemLabel(string iItem, object iContext) { ActionRepIF a = find(iItem); return a == null ? null : a.getAlias(); }
        public virtual string getItemIcon(string iItem, object iContext) { ActionRepIF a = find(iItem); return a == null ? null : a.getIcon(); }
        public virtual bool isSubMenu(string iItem, object iContext) { return false; }
        public virtual bool isCheckBox(string iItem, object iContext) { return false; }
        public virtual bool isChecked(string iItem, object iContext) { return false; }
    }
}
