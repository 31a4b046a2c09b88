using java.util;

using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.defaultkit;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBregistry.services.persistency.query;
using com.quavanex.PPRNBregistry.services.query;
using com.quavanex.PPRNUIQuery.model.table;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.pprgenericws;

namespace com.quavanex.PPRNUIQuery.tabs
{
/**
 * Controller of the CATTabPage dialog.
 * Management of the query details.
 */
public class PPRQueryTabsController : PPRWidgetDialog
{


    private const string COMPONENT_NAME = "PPRNUIQuery";
    /** trace object used by the common trace system */
    private static com.quavanex.catjsystem.catjsymonitor.CATIMonitor _trace = com.quavanex.catjsystem.catjsymonitor.CATJSyMonitorServices.getCATIMonitor("PPRQueryTabsController");


    //graphical objects
    public CATFrame			_frame;			// CATFrame of the controller
    public CATTabPage		_tabPageQuery;
    
    /// <summary>
    /// Counter used only to build unique internal tab names ("Tab0", "Tab1", ...); it only ever
    /// grows, so a name is never reused after its tab is closed.
    /// </summary>
    private int       		numCreatedTab;
    /**
     * Constructor 
     */
    public PPRQueryTabsController() {
        numCreatedTab = 0;
    }
        
    /**
     * Constructor
     * @param iParent the parent dialog
     * @param iName the name of the dialog
     */
    public PPRQueryTabsController(CATDialog iParent, string iName) : base(iParent, iName, "PPRQueryTabs") {
        numCreatedTab = 0;
        if (_trace.isTracing(CATIMonitor.TextTracing))
            _trace.traceText("PPRQueryTabsController Constructed as a widget");

        // The licence check runs only in the widget constructor; the parameterless constructor
        // skips it.
        this.checkProductLicense("W3N.prd");
    }

    /**
     * Returns the istance name. This attribute is used when it comes to test !
     * @return instance name
     */
    public string getCtrlName() {
        return "QueryWidget";
    }

    /**
     * Init the dialog.
     * @param iDialog the dialog session
     * @param iNotification record of the createWidget() API
     * @param iData the arguments of the createWidget() API
     */
    public void onCreate(CATDialog iDialog, CATNotification iNotification, object iData)
    {
        CATHookup catHookup = CATHookup.getHookup(iDialog.getSession());
        // Any "openQuery" hookup notification in this session is routed to onHookup, which opens
        // or selects the tab of the query it carries.
        catHookup.addCallback(new PPRQueryHookupNotification(null, "openQuery"), this, "onHookup",null);
    }

    /**
     * Widget initialized new actions supported ("Find In"). It is defined as a widget.
     * @return the generated supported action
     */
    private ActionDescriptionImpl getSupportedActionFindIn() {
        //** define the strings to be rendered with a translated aspect
        //** with the resource file of the current dialog
        string[] supportedTypes = {"DIRECTORY", "PROJECT"}; //directories and assemblies
        ActionDescriptionImpl findInAction =
            new ActionDescriptionImpl(_frame.getNLS("FindIn", "FindIn"),
                                                	supportedTypes,
                                                	"PPR_Find");
        findInAction.setMethodActionName("findInPerformed");
        findInAction.setInputType(2);
        return findInAction;
    }

    /**
     * Widget initialized new actions supported ("Find In"). It is defined as a widget.
     * @return the generated supported action
     */
    private ActionDescriptionImpl getSupportedActionFindInPDM() {
        //** define the strings to be rendered with a translated aspect
        //** with the resource file of the current dialog
        string[] supportedTypes = {"DIRECTORY", "PROJECT", "PART_LIST", "PRODUCT", "PART"}; //directories and assemblies
        ActionDescriptionImpl findInAction =
            new ActionDescriptionImpl(_frame.getNLS("FindIn", "FindIn"),
                                                	supportedTypes,
                                                	"PPR_Find");
        findInAction.setMethodActionName("findInPerformed");
        findInAction.setInputType(2);
        return findInAction;
    }

    private ActionDescriptionImpl getSupportedActionFindInSimpleList() {
        //** define the strings to be rendered with a translated aspect
        //** with the resource file of the current dialog
        string[] supportedTypes = {"PRODUCTROOTCLASS" };
        ActionDescriptionImpl findInAction =
            new ActionDescriptionImpl(_frame.getNLS("FindIn", "FindIn"),
                                                	supportedTypes,
                                                	"PPR_Find");
        findInAction.setMethodActionName("findInSimpleListPerformed");
        findInAction.setInputType(2);
        return findInAction;
    }


    /**
     * Returns the new actions supported.
     * @return new actions supported
     */
    private ActionDescriptionImpl getSupportedActionOpenQuery() {
        //** define the strings to be rendered with a translated aspect
        //** with the resource file of the current dialog
        string[] supportedTypes = {  "QUERYXMLDlg" ,"QUERYFindIn","QUERYPERSIST"}; //query exists
        ActionDescriptionImpl executeQueryAction =
            new ActionDescriptionImpl(_frame.getNLS("OpenQuery", "OpenQuery"),
                                                	supportedTypes,
                                                	"PPR_Find");
        executeQueryAction.setMethodActionName("openQueryPerformed");
        executeQueryAction.setInputType(2);
        return executeQueryAction;
    }
    
    /**
     * Returns the new actions supported.
     * @return new actions supported
     */
    private ActionDescriptionImpl getSupportedActionExecuteQuery() {
        //** define the strings to be rendered with a translated aspect
        //** with the resource file of the current dialog
        string[] supportedTypes = {"QUERYPERSIST"}; //query exists
        ActionDescriptionImpl executeQueryAction =
            new ActionDescriptionImpl(_frame.getNLS("ExecuteQuery", "ExecuteQuery"),
                                                	supportedTypes,
                                                	"PPR_Find");
        executeQueryAction.setMethodActionName("executeQueryPerformed");
        executeQueryAction.setInputType(2);
        return executeQueryAction;
    }

    /**
     * Returns the new actions supported.
     * @return new actions supported
     */
    private ActionDescriptionImpl getSupportedActionCloseQuery() {
        //** define the strings to be rendered with a translated aspect
        //** with the resource file of the current dialog
        string[] supportedTypes = {"QUERYXMLDlg","QUERYFindIn","QUERYPERSIST"}; //query exists
        ActionDescriptionImpl executeQueryAction =
            new ActionDescriptionImpl(_frame.getNLS("CloseQuery", "CloseQuery"),
                                                	supportedTypes,
                                                	"PPR_Find");
        executeQueryAction.setMethodActionName("closeQueryPerformed");
        executeQueryAction.setInputType(2);
        return executeQueryAction;
    }

    /**
     * Returns the new actions supported in the context menu.
     * @return new actions supported in the context menu
     */
    public ActionDescription[] getSupportedActions()
    {
        if (_trace.isTracing(CATIMonitor.TextTracing))
            _trace.traceText("PPRQueryTabsController.getSupportedActions()") ;

		// adapterPDM compiled ?
        bool findInPDMSupported = false;
        // "FindInPDM" is read as a system property on every call; any value other than "true"
        // (ignoring case), or no property at all, keeps the plain Find In action.
        string findInPDMSupportedProp = java.lang.System.getProperty("FindInPDM");
        if (findInPDMSupportedProp != null)
           findInPDMSupported = java.lang.Boolean.valueOf(findInPDMSupportedProp).booleanValue();

        ActionDescriptionImpl[] supportedActions = null;
        // With the property set, Find In covers parts and products too and a second Find In is
        // added for product root classes; otherwise only folders and projects get it.
        if (findInPDMSupported)
        {
            supportedActions = new ActionDescriptionImpl[2];
            supportedActions[0] = getSupportedActionFindInPDM();
            supportedActions[1] = getSupportedActionFindInSimpleList();
        }
        else
        {
            supportedActions = new ActionDescriptionImpl[1];
            supportedActions[0] = getSupportedActionFindIn();
        }
        return supportedActions;
    }
    
    /**
     * Returns the new actions supported in the context menu.
     * @param uids the PPRuids responsible of the context menu creation
     * @return new actions supported in the context menu
     */
    public ActionDescription[] getSupportedActions(PortalUID[] uids) {
        if (_trace.isTracing(CATIMonitor.TextTracing)) 
            _trace.traceText("PPRQueryTabsController.getSupportedActions(uids.length="+(uids != null ? uids.Length.ToString() : "null")+")") ;
        
        ActionDescriptionImpl[] supportedActionDescriptions = null;
        //voir si c est un parm de query ouverte ou non
        if ((uids != null) && (uids.Length == 1)) {
            
            // A type of -1 means the uid is not a query, so null is returned and no query action
            // is offered.
            int type = PPRSettingQuery.getSettingQueryTypeFromPortalUID(uids[0]);
            if (type != -1 ) {
                PPRSettingQuery openQuery = null;
                string tabName = null;
                try {
                   openQuery = PPRSettingQuery.getSettingQuery(uids[0]);
                } catch (CATPPRAccessError error) {
                   _trace.traceException("PPRQueryTabsController.getSupportedActions", error);
                   openQuery = null;
                }
                // Whether a tab already shows this query decides the menu: no tab gives Open and
                // Execute, an open tab gives Open and Close.
                if(openQuery != null)
                    tabName = this.getTabPageInternalName(openQuery.getTag());
                
                if (tabName==null) {
                    supportedActionDescriptions = new ActionDescriptionImpl[2];
                    supportedActionDescriptions[0] = this.getSupportedActionOpenQuery();
                    supportedActionDescriptions[1] = this.getSupportedActionExecuteQuery();
                } else {
                    supportedActionDescriptions = new ActionDescriptionImpl[2];
                    supportedActionDescriptions[0] = this.getSupportedActionOpenQuery();
                    supportedActionDescriptions[1] = this.getSupportedActionCloseQuery();
                }
                
            }
        }       
        return supportedActionDescriptions;
    }
    
    /**
     * At least one action on one supported type was found. This PPRuid represents the root of the search.
     * <b>Role:</b> Process the action "Find In".
     * 
     * @param portalUid the PPRuid of the directory to explore
     * 
     **/
    public virtual void findInPerformed(PortalUID portalUid) {
        if (_trace.isTracing(CATIMonitor.TextTracing))
            _trace.traceText("PPRQueryTabsController.findInPerformed uid="+portalUid);

        // Type 1 builds an ordinary Find In query; findInSimpleListPerformed uses type 4 for the
        // simple list.
        PPRSettingQuery pprSettingQuery = buildFindInPPRSettingQuery(portalUid, 1);
        launchQueryProcess(pprSettingQuery, "init");
      }

    /**
     * At least one action on one supported type was found. This PPRuid represents the root of the search.
     * <b>Role:</b> Process the action "Find In".
     * 
     * @param portalUid the PPRuid of the directory to explore
     * 
     **/
    public virtual void findInSimpleListPerformed(PortalUID portalUid) {
        if (_trace.isTracing(CATIMonitor.TextTracing))
            _trace.traceText("PPRQueryTabsController.findInSimpleListPerformed uid="+portalUid);

        PPRSettingQuery pprSettingQuery = buildFindInPPRSettingQuery(portalUid, 4);
        launchQueryProcess(pprSettingQuery, "init");
      }

    private PPRSettingQuery buildFindInPPRSettingQuery(PortalUID portalUid, int queryType ) {
        PPRSettingQuery query = PPRSettingQuery.buildPPRSettingQuery(_tabPageQuery.getSession(), portalUid, queryType);
        CATHookup catHookup = CATHookup.getHookup(_tabPageQuery.getSession());
        // Other widgets are told about the new query before its tab is opened.
        catHookup.sendNotification(new PPRQueryHookupNotification(query.getPortalUid(), "findInQuery"));
        return query;
    }


    /// <summary>
    /// Tabs are matched by their visible title, which is the query tag, so two queries sharing a
    /// tag share one tab. Returns null when no tab has that title.
    /// </summary>
    private string getTabPageInternalName(string label) {
        string tabName = null;
        Enumeration keys = _tabPageQuery.getTabs();
        while(keys.hasMoreElements()){
            tabName = (string) keys.nextElement();
            // The label is the receiver of Equals, so a null label throws here rather than
            // returning null.
            if (label.Equals(_tabPageQuery.getTabTitle(tabName)))
                return tabName;
        }
        return null;
    }

    /** Notification called when receving a CATHookup 
     * sendNotification() from other widget(portal element)
     * <br>
     * <br><b>Role:</b> Called by the CATCallbackSource::sendNotification() method
     * <br><b>Liaisons:</b> TabPage::Init calls that method to notify itself
     * @param iDialog : the dialog session
     * @param iNotification : record of the sendNotification() API
     * @param iData : the arguments of the sendNotification() API
     *
    **/
    public virtual void onHookup(CATDialog iDialog, CATNotification iNotification, object iData) {
        // The notification object is cast to PortalUID, so a notification carrying anything else
        // fails here.
        PortalUID rootContext = (PortalUID)((PPRQueryHookupNotification)iNotification).getObject();
        launchQueryProcess(rootContext, "init");
    }

    /**
     * At least one action on one supported type was found. This PPRuid represents the root of the search.
     * <b>Role:</b> Process the action "Execute Query".
     * 
     * @param portalUid the PPRuid of the directory to explore
     * 
     **/
    public virtual void executeQueryPerformed(PortalUID portalUid) {
        if (_trace.isTracing(CATIMonitor.TextTracing)) 
            _trace.traceText("PPRQueryTabsController.executeQueryPerformed("+portalUid+")") ;
        //** The PortalUID is a Query ID, we don't need to build a new PPRSettingQuery
        launchQueryProcess(portalUid, "results");
    }

    /**
     * At least one action on one supported type was found. This PPRuid represents the root of the search.
     * <b>Role:</b> Process the action "Edit Query".
     * 
     * @param portalUid the PPRuid of the directory to explore
     * 
     **/
    public virtual void openQueryPerformed(PortalUID portalUid) {
        if (_trace.isTracing(CATIMonitor.TextTracing)) 
            _trace.traceText("PPRQueryTabsController.openQueryPerformed("+portalUid+")") ;
        //** The PortalUID is a Query ID, we don't need to build a new PPRSettingQuery
        launchQueryProcess(portalUid, "init");
       
    }

    /**
     * At least one action on one supported type was found. This PPRuid represents the root of the search.
     * <b>Role:</b> Process the action "Close Query".
     * 
     * @param portalUid the PPRuid of the directory to explore
     * 
     **/
    public virtual void closeQueryPerformed(PortalUID portalUid) {
        if (_trace.isTracing(CATIMonitor.TextTracing)) 
            _trace.traceText("PPRQueryTabsController.closeQueryPerformed("+portalUid+")") ;
        //** The PortalUID is a Query ID, we don't need to build a new PPRSettingQuery
        PPRSettingQuery openedQuery = null;
        try {
            // On an access error the box is shown and openedQuery stays null, so the close below
            // does nothing.
            openedQuery = PPRSettingQuery.getSettingQuery(portalUid);
        } catch (CATPPRAccessError error) {
            CATPPRWidgetError widgetError = new CATPPRWidgetError(error, PPRQueryTabsController.COMPONENT_NAME,"open_query_error");
            if (portalUid != null) widgetError.setParameter(1, portalUid.ToString());
            CATDocumentManager.getDocumentManager(_frame).errorBox(widgetError, PPRQueryTabsController.COMPONENT_NAME, CATErrorBox.ERROR);
        }
        closeQueryPerformed(openedQuery);
    }
    /**
     * At least one action on one supported type was found. This PPRuid represents the root of the search.
     * <b>Role:</b> Process the action "Execute Query".
     * 
     * @param portalUid the PPRuid of the directory to explore
     * @param step to tell what kind of query we want
     * 
     **/
    private void launchQueryProcess(PortalUID portalUid, string step) {
        if (_trace.isTracing(CATIMonitor.TextTracing)) 
            _trace.traceText("PPRQueryTabsController.launchQueryProcess("+portalUid+","+step+")") ;
        PPRSettingQuery openedQuery = null;
        try {
            openedQuery = PPRSettingQuery.getSettingQuery(portalUid);
        } catch (CATPPRAccessError error) {
            CATPPRWidgetError widgetError = new CATPPRWidgetError(error, PPRQueryTabsController.COMPONENT_NAME,"open_query_error");
            if (portalUid != null) widgetError.setParameter(1, portalUid.ToString());
            CATDocumentManager.getDocumentManager(_frame).errorBox(widgetError, PPRQueryTabsController.COMPONENT_NAME, CATErrorBox.ERROR);
        }
        if (openedQuery != null){
            launchQueryProcess(openedQuery, step);
        }
    }
    /**
     * At least one action on one supported type was found. This PPRuid represents the root of the search.
     * <b>Role:</b> Process the action "Execute Query".
     * 
     * @param portalUid the PPRuid of the directory to explore
     * @param step to tell what kind of query we want
     * 
     **/
    private void launchQueryProcess(PPRSettingQuery openedQuery, string step) {
        if (openedQuery != null){
            // An existing tab for the same tag is only selected again; the step is ignored, so
            // Execute on an already open query does not switch it to results.
            string tabName = this.getTabPageInternalName(openedQuery.getTag());
            if (tabName==null){
                // Post-increment: the first tab is "Tab0" and the counter then becomes 1.
                tabName = "Tab"+numCreatedTab++;
                _tabPageQuery.addTab(tabName);
                _tabPageQuery.setTabTitle(tabName, openedQuery.getTag());
                CATFrame tabFrame = new CATFrame(_tabPageQuery,tabName);
                
                // The tab controller is told its own tab name so that its close callback removes
                // the right tab.
                PPRTabDialogController tabController = new PPRTabDialogController(tabFrame, "PPRTabDialog");
                tabController.setTabName(tabName);
                tabFrame.setConstraints(tabController, new GC(0,0,1,1,4,0));
                CATDialog queryDlg = this.instanciateDialog(tabController.getWorkarea(), openedQuery, step);
                // When no dialog could be built the empty tab is still kept and selected.
                if (queryDlg != null)
                    tabController.activateDialog(queryDlg); 
                
            }
            _tabPageQuery.setSelection(tabName);  
            this.processFocusNotification();
        }
    }

    /// <summary>
    /// Builds the dialog for the query type: 1 uses the query's own XML dialog, 2 a persistent
    /// query, 3 a Find In rooted at a uid. Any other type returns null.
    /// </summary>
    private CATDialog instanciateDialog(CATFrame frame, PPRSettingQuery openedQuery, string step) {
        CATDialog queryDlg = null;
        string dlgName = null;
        bool isResultsStep = "results".Equals(step);
        
        switch (openedQuery.getSettingQueryType()) {
            
            case 1 :
                dlgName = openedQuery.getXmlDlg();//dialogXML assemblypanel
                if (_trace.isTracing(CATIMonitor.TextTracing))
                    _trace.traceText("PPRQueryTabsController.instanciateDialog "+dlgName);
                queryDlg = frame.instanciate(dlgName, dlgName);
                frame.setConstraints(queryDlg, new GC(0,0,1,1,4,3));
                break;
                
            case 2:

            	PPRPersistencyQuery persQuery = openedQuery.getPersistentQuery();
                Hashtable parameters = new Hashtable(); 

				// A results step passes the criteria as a SelectExpression and no PersistentID, so
				// the results dialog does not save the persistent query; the init step passes only
				// the PersistentID.
				if (persQuery != null) {
                    string adapterId = persQuery.getAdapterId();
                    if (adapterId != null) parameters.put("AdapterID", adapterId);
                    // pour dlg query results, on ne passe pas le tagName pour qu il ne sauvegarde pas
                    // le persistentquery
                    if (isResultsStep) {
	                    PPRCriteria crit = persQuery.getCriteria();
						if (crit != null) {
							SelectExpression sexp = new SelectExpression(PPRCriteria.getXmlApplication().getXml(crit,false));
	                    	parameters.put("SelectExpression", sexp);
						}
                    } else {
                  		parameters.put("PersistentID", persQuery.getPortalUid().ToString());
					}
                }
                
                if (_trace.isTracing(CATIMonitor.TextTracing))
                    _trace.traceText("PPRQueryTabsController.instanciateDialog parameters="+parameters);
                // si step=init, dlgName = dialog query. Si step = results, dlgName = dialog results query
            	dlgName = !isResultsStep ? openedQuery.getLazyQueryXmlDlg() : openedQuery.getLazyQueryResultsXmlDlg();
                if (dlgName != null){
                    queryDlg = frame.instanciate(dlgName, dlgName);
                    frame.setConstraints(queryDlg, new GC(0,0,1,1,4,3));
		            if (queryDlg is com.quavanex.PPRProcess.RunPPRProcessControler){
		                ((com.quavanex.PPRProcess.RunPPRProcessControler)queryDlg).setParamList(parameters);
			            ((com.quavanex.PPRProcess.RunPPRProcessControler)queryDlg).start(queryDlg);
			        }
                }
            break;
            
            case 3:
                string uid = openedQuery.getFindInPortalUid();
                PortalUID rootContextUid =PortalUIDServices.convertToUID(uid);
                // Parameters are sent as one query string, e.g. "AdapterID=<a>&RootContext=<uid>",
                // each value encoded so that '&' or '=' inside it do not split it.
                java.lang.StringBuffer buf  = new java.lang.StringBuffer("");
                buf.append("AdapterID="+ com.quavanex.PPRNBbase.utils.EncodeDecodeString.encode(rootContextUid.getAdapter()));
                buf.append("&RootContext="+ com.quavanex.PPRNBbase.utils.EncodeDecodeString.encode(uid));
                
                if (_trace.isTracing(CATIMonitor.TextTracing))
                    _trace.traceText("PPRQueryTabsController.instanciateDialog parameters="+buf.ToString());
                
                // si FindInQuery , dlgName = tjrs dialog query .
                dlgName = openedQuery.getLazyQueryXmlDlg();
                // Unlike case 2, dlgName is not checked for null here.
                queryDlg = frame.instanciate(dlgName, dlgName);
                frame.setConstraints(queryDlg, new GC(0,0,1,1,4,3));
                if (queryDlg is com.quavanex.PPRProcess.RunPPRProcessControler){
                    ((com.quavanex.PPRProcess.RunPPRProcessControler)queryDlg).setParameters(buf.ToString());
                    ((com.quavanex.PPRProcess.RunPPRProcessControler)queryDlg).start(queryDlg);
                }
            break;
            
        }
        return queryDlg;
    }

    private void closeQueryPerformed(PPRSettingQuery closedQuery) {
        if (_trace.isTracing(CATIMonitor.TextTracing))
            _trace.traceText("PPRQueryTabsController.closeQueryPerformed ("+closedQuery+")");
        if (closedQuery != null){
                 
            string tabName = this.getTabPageInternalName(closedQuery.getTag());
            if (tabName != null){
                // as a matter of fact, we should not have to destroy the frame because the dialog has been
                // instanciated into and when destroyed, the dialog destroy the frame.
                _tabPageQuery.removeAndDestroyTab(tabName);
                
                // When the last tab is gone, a dummy tab "x" is added, selected and destroyed at
                // once so that the tab page drops the stale selection, then the selection is
                // cleared. With tabs left, the first one is selected.
                if (_tabPageQuery.getTabCount() ==0){
                    _tabPageQuery.addTab("x");
                    CATFrame frame = new CATFrame(_tabPageQuery,"x");
                    _tabPageQuery.setSelection("x");
                    _tabPageQuery.removeAndDestroyTab("x");
                    frame.requestDestruction();
                    _tabPageQuery.setSelection(null);
                }else
                {
                    _tabPageQuery.setSelection(_tabPageQuery.getTabAt(0));
                }
            }
        }
    }
}
}
