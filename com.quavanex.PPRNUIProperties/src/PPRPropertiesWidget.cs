/*
 * Shows the properties of one object in a widget. A caller stores an object identifier, and
 * activation hands it to adapter services together with the names of a success and a failure
 * method. The success method rebuilds a toolbar, an action list and a properties table for that
 * object. p_uid is shared by these steps and by the report interface: it holds the shown object
 * once OKProperties has run, and GetReportXMLData returns that object's attribute table as XML.
 */
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.PPRNBJdialog;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBregistry.adapter;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBregistry.action.defaultkit;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.action.model;
using com.quavanex.PPRNUIProperties.renderer;

namespace com.quavanex.PPRNUIProperties
{
/**
 * Default 'Properties' widget
 */
public class PPRPropertiesWidget : PPRWidgetDialog, ReportInterface
{
    static CATIMonitor _trace = CATTrace.getTrace();

    //########################################################################
    // C O N S T R U C T O R
    //########################################################################
    /**
     * Constructor
     */
    public PPRPropertiesWidget(CATDialog iParent, string iName)
        : base(iParent, iName, "PPRPropertiesWidget")
    {
        if (_trace.isTracing(CATTrace.Error) )
            _trace.traceText("build PPRProperties widget");
        checkProductLicense("W3N.prd");
    }

    public string getWidgetName()
    {
        return getNLS("ReportTitle", "properties");
    }

    public string GetReportDataType()
    {
        return "array";
    }

    public string GetReportXMLData()
    {
        // With no object shown yet, or after activate cleared p_uid and the adapter check then
        // failed, no report data is returned.
        if ( null != p_uid )
        {
            CATSession session = getSession();
            if ( null == session )
                session = CATSession.getCurrentSession();
            return JIdentityCardWSTable.getXMLRep(session, p_uid);
        }

        return null;
    }

    public string getCtrlName()
    {
        return "PropertiesWD";
    }

    public void setActionListVisible(bool visibility)
    {
        if (_trace.isTracing(CATTrace.Error))
            _trace.traceText("setActionListVisible=" + visibility);
        // Does nothing while no action list is attached; getActionListVisible then reports false.
        if (null != actions)
            actions.setVisibility(visibility);
            
    }

    public bool getActionListVisible()
    {
        if (null != actions)
        {
            return actions.isDisplayed();
        }
        return false;
    }

    public PPRPropertiesWidget()
    {
    }

    //########################################################################
    // Implementation part
    //########################################################################

    public ActionDescription[] getSupportedActions()
    {
        string[] aContext = new string[]{"ALL"};
        string[] aMethodParameters = new string[]{"QUERYXMLDlg", "QUERYFindIn", ""};
        ActionDescription[] aActionDescriptions = new ActionDescription[1];
        // Declares one action, valid in the "ALL" context; setMethodActionName below names
        // EditPerformed, the method defined further down.
        aActionDescriptions[0] = new ActionDescriptionImpl(getNLS("TagProperties", "properties"), aContext, aMethodParameters, "PPR_Properties");
        ((ActionDescriptionImpl) aActionDescriptions[0]).setInputType(2);
        ((ActionDescriptionImpl) aActionDescriptions[0]).setMethodActionName("EditPerformed");
        return aActionDescriptions;
    }

    public void EditPerformed(PortalUID uid)
    {
        AdapterServices aAdapterServices = new AdapterServices();
        PortalUID[] uids = new PortalUID[1];
        uids[0] = uid;
        // Passes this widget along with the names of its own success and failure methods,
        // OKProperties and KOProperties.
        aAdapterServices.checkAndInitAdapters(this, uids, "OKProperties", "KOProperties");
    }

    public void OKProperties(PortalUID[] uids)
    {
        // Only the first UID is used. Storing it here restores p_uid, which activate cleared, so
        // report data follows the object now on screen.
        p_uid = uids[0];

        ShowProperties(uids[0]);

        processFocusNotification();
    }

    public void KOProperties(PortalUID[] uids, CATPPRCtrlError e)
    {
        if ( _trace.isTracing(CATTrace.Error) )
            _trace.traceText("KOProperties uids=" + uids + " e=" + e);

        // A null error shows no box; the adapter name is set as parameter 1 only when a UID is at
        // hand.
        if ( null != e )
        {
            CATPPRWidgetError aError = new CATPPRWidgetError(e, "PPRNUIProperties", "check_error");
            if ( null!=uids && uids.Length>0 )
                aError.setParameter(1, uids[0].getAdapter());

            CATDocumentManager.getDocumentManager(this).errorBox(aError, "PPRNUIProperties", CATDocumentManager.OK_CANCEL);
        }
    }

    private void ShowProperties(PortalUID uid)
    {
        showToolBar(uid);

        showActionList(uid);

        // Destroys the previous table before building a new one under the same name "Properties",
        // so repeated calls don't stack tables in the zone.
        CATDialog aPropertiesTable = zone.getChild("Properties");
        if ( null != aPropertiesTable)
            aPropertiesTable.requestDestruction();

        CATSession session = getSession();
        if ( null == session )
            session = CATSession.getCurrentSession();
        // Building the table with the UID loads its model at once. Widths are then applied to that
        // new model using the values held at this moment, so changing them later affects only the
        // next table.
        JIdentityCardWSTable aJIdentityCardWSTable = new JIdentityCardWSTable(zone, "Properties",uid);
        aJIdentityCardWSTable.setWidthPrefs(_nameWidth, _valueWidth);
        zone.setConstraints(aJIdentityCardWSTable , new GC(1, 0, 1, 1, CATFrame.UNSPECIFIED, CATFrame.HORIZONTAL));
        zone.setColumnResizable( 1, CATFrame.RESIZABLE);
        zone.setRowResizable( 1, CATFrame.RESIZABLE) ;
    }

    private void showActionList(PortalUID uid)
    {
        // The object is passed only to a displayed ActionListControler; a hidden action list, or
        // one of another kind, keeps its old object.
        if ((null != actions) && (actions.isDisplayed()) && (actions is ActionListControler))
        {
            ((ActionListControler)actions).setObject(uid);
        }
    }

    public CATFrame toolbar;
    private CATToolbar _commands;
    public CATFrame zone;
    public CATUserDialog actions;
    /// <summary>
    /// Object shown or waiting to be shown: set by setObjectIdentifier and OKProperties, cleared by
    /// activate.
    /// </summary>
    public PortalUID p_uid = null;
    public ActionMenuModel actionModel = null;
    /// <summary>
    /// Width preferences handed to each new properties table; 0 until set.
    /// </summary>
    private int _nameWidth = 0;
    private int _valueWidth = 0;

    private void showToolBar(PortalUID uid)
    {
        if (null != toolbar)
        {
            // The toolbar and its menu model are built once, on the first call that has a toolbar
            // frame; later calls only point the model at the new UID.
            if (null == _commands)
            {
                _commands = new CATToolbar(toolbar, "CommandsTool");
                _commands.setLayout(CATToolbar.HORIZONTAL);
                toolbar.setConstraints(_commands, new GC(0, 0, 1, 1, CATFrame.UNSPECIFIED, CATFrame.HORIZONTAL));
            }

            if (actionModel == null)
            {
                actionModel = new ActionMenuModel(_commands, this);
                actionModel.showAllCommandsInToolbar(true);
            }
            if (_trace.isTracing(CATTrace.Error))
                _trace.traceText("toolbar uid=" + uid);
            actionModel.setObjectUID(uid);
            _commands.setModel(actionModel);

        }

    }

    public void setObjectIdentifier(string objectIdentifier)
    {
        if (_trace.isTracing(CATTrace.Error))
            _trace.traceText("PPRPropertiesWidget.setObjectIdentifier" + objectIdentifier);
        PortalUID uid = PortalUIDServices.convertToUID(objectIdentifier);
        // An identifier that does not convert leaves the previous p_uid in place.
        if ( null != uid )
            p_uid = uid;
    }

    public void activate()
    {
        if ( null != p_uid )
        {
            // p_uid is cleared before the adapter check, so a second activate does nothing unless
            // a new identifier is set or OKProperties puts the UID back.
            PortalUID uid = p_uid;
            p_uid = null;
            EditPerformed(uid);
        }
    }

    public int getNameWidth()
    {
        return _nameWidth;
    }
    public void setNameWidth(int nameWidth)
    {
        _nameWidth=nameWidth;
    }
    public int getValueWidth()
    {
        return _valueWidth;
    }
    public void setValueWidth(int valueWidth)
    {
        _valueWidth=valueWidth;
    }

}
}
