/*
 * Drives a one-column table of queries inside a widget dialog. onCreate builds a
 * PPRQueryDefTableModel over _tableQueryDef, installs its toolbar, and subscribes to session
 * hookup notifications, so other parts of the session can add or remove rows and trigger
 * refreshes. A cell action sends an "openQuery" notification for the selected row. The hookup
 * callbacks update the session's find-in list through the model, then adjust scrolling and
 * selection. Every callback dereferences _tableModel, so onCreate must run before any of them and
 * before listenDestroyEvent.
 */
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNUIQuery.model.table;
using com.quavanex.PPRNUIQuery.persistency;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNUIQuery.list {

public class PPRQueryListController : PPRWidgetDialog {

	private const string COMPONENT_NAME = "PPRNUIQuery";

	private static CATIMonitor _trace = CATJSyMonitorServices.getCATIMonitor("PPRQueryListController");

	public CATFrame _frame;

	public CATTable _tableQueryDef;
	
	private PPRQueryDefTableModel _tableModel;

	public PPRQueryListController() {
	}

	public PPRQueryListController(CATDialog iParent, string iName) : base(iParent, iName, "PPRQueryList") {
		if (_trace.isTracing(CATIMonitor.TextTracing)) {
			_trace.traceText("PPRQueryList Constructed as a widget");
		}
		// The license check runs after the base dialog is constructed, and only on this
		// two-argument path; the parameterless constructor skips it.
		checkProductLicense("W3N.prd");
	}

	public string getCtrlName() { return "QueryListWidget"; }
	
	public com.quavanex.PPRNBregistry.action.interfaces.ActionDescription[] getSupportedActions() { return null; }
	
	public virtual void onCreate(CATDialog iDialog,CATNotification iNotification, object iData) {
		// The model is created before any callback is registered, because each registered handler
		// uses it.
		_tableModel = new PPRQueryDefTableModel(_tableQueryDef, this);
		
		_tableQueryDef.setKeyModel(_tableModel);
		_tableQueryDef.setToolbar(_tableModel.getToolbarMenu());
		
		CATHookup hookupManager = CATHookup.getHookup(iDialog.getSession());
		// The two find notifications carry a null uid and differ only in action, which
		// PPRQueryHookupNotification includes in Equals and GetHashCode; both route to onHookup.
		hookupManager.addCallback(new PPRQueryHookupNotification(null, "findInQuery"), this, "onHookup", null);
		hookupManager.addCallback(new PPRQueryHookupNotification(null, "findInQueryList"), this, "onHookup", null);
		hookupManager.addCallback(PPRPersistencyQueryController.getSaveNotification(), this, "onPersistencySave", null);
		_tableQueryDef.addCallback(_tableQueryDef.getToolbarNotification(), this, "onToolbarCommand", null);
	}
		
	public override void listenDestroyEvent() {
		if (_trace.isTracing(CATIMonitor.TextTracing)) {
			_trace.traceText("PPRQueryListController.listenDestroyEvent");
		}
		base.listenDestroyEvent();
		// Clearing the model also removes the session's find-in list, so entries added through
		// "findInQuery" do not outlive this widget.
		_tableModel.clearModel();
	}

	private void openSelectedQueryDef() {
		// Nothing is sent when no row is selected or when the first selected key does not convert
		// to a uid.
		PortalUID queryId = _tableModel.getSelectedQueryId(); 
		if (queryId != null) {
			CATHookup.getHookup(_tableQueryDef.getSession()).sendNotification(new PPRQueryHookupNotification(queryId, "openQuery"));
		}
	}
	
	public virtual void onCellAction(CATDialog iDialog, CATNotification iNotification, object iData) {
		openSelectedQueryDef();
	}
	
	public virtual void onHookup(CATDialog iDialog, CATNotification iNotification, object iData) {
		PortalUID portalUid = (PortalUID) ((PPRQueryHookupNotification)iNotification).getObject();
		string action = ((PPRQueryHookupNotification)iNotification).getAction();
		
		// Notifications without a uid are ignored. With 5 keys, "findInQuery" calls
		// setFirstLine(4) to scroll to the last row; a count of 0 skips scrolling but still
		// selects.
		if (portalUid != null) {
			if ("findInQuery".Equals(action)) {
			    _tableModel.addFindInQuery(portalUid);
			    int keyCount = _tableModel.getKeyCount();
				if (keyCount > 0)
				   _tableQueryDef.setFirstLine(keyCount-1);
				_tableModel.setSelectedQueryId(portalUid);
			} else if ("findInQueryList".Equals(action)) {
			    _tableModel.removeFindInQuery(portalUid);
			    // An empty array clears any selection after the uid leaves the find-in list.
			    _tableQueryDef.setSelectedKeys(new string[]{});
			}
		}
	}
	
	
	public virtual void onToolbarCommand(CATDialog iSource, CATNotification iNotification, object iData) {
		string commandID = ((CATMenuNotification)iNotification).getCommand();
		if (_trace.isTracing(CATIMonitor.TextTracing)) {
			_trace.traceText("onToolbarCommand : " + commandID);
		}
		// Unknown or null command ids are ignored; only the two ids offered by the model's toolbar
		// are handled.
		if (commandID != null) {
			if ("Reload".Equals(commandID)) {
				_tableModel.refreshContent();
			} else if ("EditList".Equals(commandID)) {
				CATDocumentManager.getDocumentManager(_tableQueryDef).stack("PPRPersistencyQueryForm", "Action=Edit");
			}
		}
	}
	
	public virtual void onPersistencySave(CATDialog iDialog, CATNotification iNotification, object iData) {
	    _tableModel.refreshContent();
	    
      processFocusNotification();
	}
}
}
