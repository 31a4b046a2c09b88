// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.interfaces.ActionDescription (an action a widget publishes).
namespace com.quavanex.PPRNBregistry.action.interfaces
{
    public interface ActionDescription
    {
    }
}
