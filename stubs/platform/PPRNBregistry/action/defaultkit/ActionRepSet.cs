// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.defaultkit.ActionRepSet, the actions offered, in order.
namespace com.quavanex.PPRNBregistry.action.defaultkit
{
    public class ActionRepSet : java.util.Vector
    {
        // Adds each given action; a null stands for none.
        public virtual void addActionRep(params com.quavanex.PPRNBregistry.action.interfaces.ActionRepIF[] iActions)
        {
            foreach (com.quavanex.PPRNBregistry.action.interfaces.ActionRepIF action in iActions)
                if (action != null) addElement(action);
        }
    }
}
