// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.interfaces.ActionAdapterSessionIF (actions offered on objects, given the session).
namespace com.quavanex.PPRNBregistry.action.interfaces
{
    public interface ActionAdapterSessionIF
    {
        com.quavanex.PPRNBregistry.action.defaultkit.ActionRepSet getActionsOn(com.quavanex.catjsystem.CATSession iSession, com.quavanex.PPRNBbase.uid.PortalUID[] iUIDs);
    }
}
