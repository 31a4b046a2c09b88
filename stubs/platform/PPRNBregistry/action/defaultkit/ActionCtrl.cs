// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.defaultkit.ActionCtrl (a dialog to stack with its properties; only built in the project).
namespace com.quavanex.PPRNBregistry.action.defaultkit
{
    public class ActionCtrl : com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF
    {
        public ActionCtrl(string iDialog, int iMode, int iTarget, string iKind, string[] iProperties) { }
    }
}
