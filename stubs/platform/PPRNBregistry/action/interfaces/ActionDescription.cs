// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.interfaces.ActionDescription (an action a widget publishes).
namespace com.quavanex.PPRNBregistry.action.interfaces
{
    public interface ActionDescription
    {
        // How the broker passes the objects: 2 = one PortalUID argument.
        int getInputType();
        // The widget's method the broker invokes by name.
        string getMethodActionName();
    }
}
