// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.interfaces.ActionControllerSessionIF (what runs an offered action).
namespace com.quavanex.PPRNBregistry.action.interfaces
{
    public interface ActionControllerSessionIF
    {
        ActionCtrlIF getActionController(com.quavanex.catjsystem.CATSession iSession, string iSourceID, string iActionID, com.quavanex.PPRNBbase.uid.PortalUID[] iUIDs);
    }
}
