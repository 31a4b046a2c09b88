/*
 * Shows query results in a table inside a widget dialog. The caller sets the adapter ID and an
 * optional select expression, then calls activate. activate asks AdapterServices to check that
 * adapter and names one of two callbacks to run afterwards. On success, the select expression is
 * parsed into criteria, and a table model bound to the table and adapter is built and installed.
 * On failure, an error box is shown and the dialog asks to close. When the dialog is destroyed,
 * the model's data is cleared.
 */
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.adapter;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.pprgenericws;

namespace com.quavanex.PPRNUIQuery.result
{
public class PPRQueryTableResultLB : PPRWidgetDialog {

	/** trace object used by the common trace system */
    private static com.quavanex.catjsystem.catjsymonitor.CATIMonitor _trace = com.quavanex.catjsystem.catjsymonitor.CATJSyMonitorServices.getCATIMonitor("PPRQueryTableResultLB");

    public CATTable  _table;
    public CATFrame  _frame;
    public CATFrame  _frameActionsOnType;
    public com.quavanex.catjdialog.CATToolbar _tlbActionsOnType;
    
    private PPRQueryTableResultModel _tableModel;
 
    private string 					 _adapterID;
    private SelectExpression 		 _selectExpression;
    public PPRQueryTableResultLB(CATDialog iParent,string iName) : base(iParent, iName, "PPRQueryTableResultLB")
    {
        _tableModel = null;
        _adapterID = null;
        _selectExpression = null;
    }

    public PPRQueryTableResultLB()
    {
        _tableModel = null;
        _adapterID = null;
        _selectExpression = null;
    }
    
    /**
     * Returns the istance name. This attribute is used when it comes to test !
     * @return instance name
     */
    public string getCtrlName()
    {
        return "TableResult";
    }
    
    public ActionDescription[] getSupportedActions()
    {
        return null;
    }
    
    public override void listenDestroyEvent()
    {
        if (_trace.isTracing(CATIMonitor.TextTracing))
            _trace.traceText("PPRQueryTableResultLB.listenDestroyEvent");
        
        base.listenDestroyEvent();
        
        // The model is created only after the adapter check succeeds, so a dialog destroyed before
        // that point has nothing to clear.
        if (_tableModel != null)
            _tableModel.clearModel();
    }

	/// <summary>
	/// The callbacks are passed by method name as strings, so renaming onAfterInitAdaptersOK or
	/// onAfterInitAdaptersKO breaks the dispatch. The array holds only _adapterID, which stays null
	/// unless setAdapterID was called first.
	/// </summary>
	public override void activate() {
		base.activate();
		string[] adapters = new string[1];
		adapters[0]= _adapterID;
		AdapterServices adapterServices = new AdapterServices();
		adapterServices.checkAndInitAdapters(this,adapters,"onAfterInitAdaptersOK","onAfterInitAdaptersKO");		
	}

	public virtual void onAfterInitAdaptersOK(string[] adapters) {
		initResultPanel();
	}

	/// <summary>
	/// The error box appears only for a non-null error, with the first adapter ID as parameter 1
	/// when one exists. The close notification is sent in either case.
	/// </summary>
	public virtual void onAfterInitAdaptersKO(string[] adapters, CATPPRCtrlError error) {
		if (error != null) {
			com.quavanex.PPRNBbase.exception.CATPPRWidgetError internalError = new com.quavanex.PPRNBbase.exception.CATPPRWidgetError(error,"PPRNUIQuery","check_error");
			if (adapters != null && adapters.Length > 0 )
				internalError.setParameter(1, adapters[0]);
			CATDocumentManager.getDocumentManager(_table).errorBox(internalError,"PPRNUIQuery",CATErrorBox.ERROR);
		}
		processCloseNotification(_table.getSession());
	}

	public virtual void setAdapterID(string adapterID) {
		_adapterID = adapterID;
	}

	public virtual void setSelectExpression(SelectExpression selectExpression) {
		_selectExpression = selectExpression;
	}

	/// <summary>
	/// A null select expression gives null criteria, which are passed to the model as they are. The
	/// model is initialized before it is set as the table's key model.
	/// </summary>
	private void initResultPanel() {
		PPRCriteria crit = (_selectExpression != null ? com.quavanex.PPRNBbase.query.PPRCriteria.readCriteria(new java.io.StringReader(_selectExpression.getValue())) : null);
		
		_frameActionsOnType.setVisibility(false);
		 
        _tableModel = new PPRQueryTableResultModel(_table, _adapterID, crit);
		_tableModel.initModel();
		
		_table.setKeyModel(_tableModel);
	}


	/// <summary>
	/// Only the first selected key is returned. With no selection, the result is "" rather than
	/// null.
	/// </summary>
	public virtual string getSelectedUID() {
		string uid = "";
		string[] keys =_table.getSelectedKeys(); 
		if (keys != null && keys.Length>0)
			uid = keys[0];
		if (_trace.isTracing(CATIMonitor.TextTracing))
				_trace.traceText("PPRQueryTableResultLB.getSelectedUID="+uid);
		return uid;
	}

}
}
