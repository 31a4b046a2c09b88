// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.interfaces.ActionRepIF (an action offered on objects).
namespace com.quavanex.PPRNBregistry.action.interfaces
{
    public interface ActionRepIF
    {
        string getID();
        string getAlias();
        string getPath();
        string getIcon();
        bool isEnabled();
        bool addInToolBar();
        bool addInCtxMenu();
    }
}
