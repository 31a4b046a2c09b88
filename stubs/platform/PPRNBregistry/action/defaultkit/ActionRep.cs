// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.defaultkit.ActionRep (an offered action: id, label, icon, message id, enabled; in the menu and/or toolbar).
namespace com.quavanex.PPRNBregistry.action.defaultkit
{
    public class ActionRep : com.quavanex.PPRNBregistry.action.interfaces.ActionRepIF
    {
        private readonly string _id, _alias, _icon, _path;
        private readonly bool _enabled;
        private bool _inCtxMenu = true, _inToolBar = true;

        public ActionRep(string iID, string iAlias, string iIcon, string iPath, bool iEnabled) { _id = iID; _alias = iAlias; _icon = iIcon; _path = iPath; _enabled = iEnabled; }

        public virtual string getID() { return _id; }
        public virtual string getAlias() { return _alias; }
        public virtual string getPath() { return _path; }
        public virtual string getIcon() { return _icon; }
        public virtual bool isEnabled() { return _enabled; }
        public virtual bool addInToolBar() { return _inToolBar; }
        public virtual bool addInCtxMenu() { return _inCtxMenu; }
        public virtual void setInToolBar(bool iIn) { _inToolBar = iIn; }
        public virtual void setInCtxMenu(bool iIn) { _inCtxMenu = iIn; }
    }
}
