// Stand-in for the platform's action list widget: com.quavanex.PPRNBJdialog.ActionListControler (a user dialog, view ActionList, listing the actions offered on an object).
using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.defaultkit;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.action.model;

namespace com.quavanex.PPRNBJdialog
{
    public class ActionListControler : CATUserDialog
    {
        private string[] _items = new string[0];

        public ActionListControler(CATDialog iParent, string iName) : base(iParent, iName, "ActionList") { }

        // Lists the labels of the actions offered on the object.
        public virtual void setObject(PortalUID iUID)
        {
            ActionRepSet actions = ActionMenuModel.getActionsOn(getSession(), new PortalUID[] { iUID });
            _items = new string[actions.size()];
            for (int i = 0; i < _items.Length; i++) _items[i] = ((ActionRepIF)actions.elementAt(i)).getAlias();
        }

        public virtual string[] getItemList() { return _items; }
    }
}
