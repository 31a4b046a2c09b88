// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF (how an offered action runs; only named in the project).
namespace com.quavanex.PPRNBregistry.action.interfaces
{
    public interface ActionCtrlIF
    {
    }
}
