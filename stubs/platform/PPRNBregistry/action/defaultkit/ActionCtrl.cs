// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.defaultkit.ActionCtrl (runs an action by stacking a dialog with its properties).
namespace com.quavanex.PPRNBregistry.action.defaultkit
{
    public class ActionCtrl : com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF
    {
        private readonly string _dialog;
        private readonly string[] _properties;

        public ActionCtrl(string iDialog, int iMode, int iTarget, string iKind, string[] iProperties) { _dialog = iDialog; _properties = iProperties; }

        // Stacks the dialog over the source's command, its document the first property string.
        public virtual void run(com.quavanex.catjdialog.CATDialog iSource)
        {
            com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(iSource).stack(_dialog, _properties.Length > 0 ? _properties[0] : null);
        }
    }
}
