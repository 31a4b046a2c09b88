// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.interfaces.ActionAdapterIF.
namespace com.quavanex.PPRNBregistry.action.interfaces
{
    public interface ActionAdapterIF
    {
        com.quavanex.PPRNBregistry.action.defaultkit.ActionRepSet getActionsOn(com.quavanex.catjwsinfra.SessionToken sessionToken, com.quavanex.PPRNBbase.uid.PortalUID[] uids);
    }
}
