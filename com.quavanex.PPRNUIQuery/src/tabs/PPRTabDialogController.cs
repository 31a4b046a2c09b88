/*
 * Wraps one query dialog in a tab of an enclosing CATTabPage. activateDialog hooks a widget
 * dialog's close notification to onButtonClose and activates the dialog if it implements
 * PPRActivateIF. onButtonClose removes this controller's tab by the name given through setTabName,
 * so that name must be set before the close fires.
 */
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.catjdialog;

namespace com.quavanex.PPRNUIQuery.tabs
{
//Tab manager
public class PPRTabDialogController : CATUserDialog
{

    public CATFrame         _frame;     // CATFrame of the controller
    public CATFrame         _workarea;
    private string 			_tabName;

    public PPRTabDialogController() {
        _tabName = null;
    } 
    public PPRTabDialogController(CATDialog iParent, string iName) : base(iParent, iName, "PPRTabDialog")
    {
        _tabName = null;
    }
    
    
    /**
     * Overloaded CATUserDialog
     * Activate the inner dialog if the dialog passed is a PPRWidgetDialog
     * and add a callback on the close notification of the inner dialog
     * @param dialog the dialog to instanciate.
     */
    public void activateDialog(CATDialog dialog)
    {
        // Dialogs that are not PPRWidgetDialog get no close callback, so this controller never
        // removes their tab.
        if (dialog is PPRWidgetDialog)
        {
            PPRWidgetDialog widgetDialog = ((PPRWidgetDialog)dialog);
            widgetDialog.setIsOnTop(false);
            widgetDialog.addCallback(widgetDialog.getCloseNotification(), this, "onButtonClose", null);
        }
        if (dialog is PPRActivateIF)
            ((PPRActivateIF) dialog).activate();
    }
    
    public virtual void onButtonClose(CATDialog iDialog, CATNotification iNotification, object iData)
    {
        CATTabPage tabPage = getParentTabPage(iDialog);
        tabPage.removeAndDestroyTab(_tabName);
        // When the last tab is removed, a temporary "x" tab with a frame is added, selected and
        // destroyed, then the selection is cleared. Otherwise the first remaining tab is selected.
        if (tabPage.getTabCount() ==0){
            tabPage.addTab("x");
            CATFrame frame = new CATFrame(tabPage,"x");
            tabPage.setSelection("x");
            tabPage.removeAndDestroyTab("x");
            frame.requestDestruction();
            tabPage.setSelection(null);
        }else
        {
            tabPage.setSelection(tabPage.getTabAt(0));
        }
    }

    /// <summary>
    /// The loop body is empty because the condition itself steps to each parent. The result is null
    /// when no ancestor is a CATTabPage.
    /// </summary>
    private CATTabPage getParentTabPage(CATDialog iDialog){
         CATDialog parentDlg = iDialog;
         while ((parentDlg = parentDlg.getParent())!=null && !(parentDlg is CATTabPage)){
         }
         return (parentDlg is CATTabPage)? (CATTabPage)parentDlg : null ;
    }
    public virtual CATFrame getWorkarea() {
        return _workarea;
    }

	public virtual void setTabName(string tabName) {
		_tabName = tabName;
	}    
}
}
