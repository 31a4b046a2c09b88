// Stand-in for the platform's widget base: com.quavanex.PPRNBregistry.dialog.PPRWidgetDialog (a user dialog that loads its view from its XMLDlg file).
using com.quavanex.catjdialog;

namespace com.quavanex.PPRNBregistry.dialog
{
    public class PPRWidgetDialog : CATUserDialog
    {
        public PPRWidgetDialog(CATDialog iParent, string iName, string iXMLDlgFile) : base(iParent, iName, iXMLDlgFile) { }
        public PPRWidgetDialog() { }
    }
}
