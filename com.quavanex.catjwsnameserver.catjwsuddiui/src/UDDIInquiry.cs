/*
 * Runs the inquiry page. It holds the interface and implementation tables, a combo that filters
 * implementations by interface name, and labels for the registry URLs and the query feedback.
 * Query results live in the CATSession under keys prefixed with this dialog's path, and
 * InterfaceModel and ServiceModel read them back through restoreFromCache. onCreate attaches both
 * table models, which every other handler expects to find. The query button refreshes both models
 * and then rebuilds the combo list and feedback text; a combo selection sets the implementation
 * filter and refreshes only the implementation table.
 */
using System;

using CATJDialog       = com.quavanex.catjdialog;
using CATJSystem       = com.quavanex.catjsystem;
using CATJWSInfra      = com.quavanex.catjwsinfra;

using CATDialog        = com.quavanex.catjdialog.CATDialog;
using CATNotification  = com.quavanex.catjdialog.CATNotification;
using CATComboBox      = com.quavanex.catjdialog.CATComboBox;

using Session          = com.quavanex.catjsystem.CATSession;

using Connection       = com.quavanex.catjwsinfra.uddi.Connection;
using Utils            = com.quavanex.catjwsinfra.uddi.Utils;


namespace com.quavanex.catjwsnameserver.catjwsuddiui
{
  /// <summary>
  /// UDDIInquiry
  /// </summary>
  public class UDDIInquiry : CATJDialog.CATUserDialog
  {
	public const String	CACHED_DATA_KEY_IMPLEMENTATIONS_COUNT = "BusinessServicesCount";
    
   // _labelPageInfo (segment 1)  --------------------------------------------
    
    public CATJDialog.CATLabel _labelPageInfo;
    
    // _labelUddiPublishUrl (segment 2)  --------------------------------------
    
    public CATJDialog.CATLabel _labelUddiPublishUrl;
    
    // _labelUddiPublishUrlValue (segment 2)  ---------------------------------
    
    public CATJDialog.CATLabel _labelUddiPublishUrlValue;
    
    // _labelUddiInquiryUrl (segment 2)  --------------------------------------
    
    public CATJDialog.CATLabel _labelUddiInquiryUrl;
    
    // _labelUddiInquiryUrlValue (segment 2)  ---------------------------------
    
    public CATJDialog.CATLabel _labelUddiInquiryUrlValue;
    
    // _tableInterfaces (segment 3)  ------------------------------------------
    
    public CATJDialog.CATTable _tableInterfaces;
    
    // _webPartFrameImplementations (segment 4)  ------------------------------
    
    public CATJDialog.CATWebPartFrame _webPartFrameImplementations;
    
    // _tableImplementations (segment 4)  -------------------------------------
    
    public CATJDialog.CATTable _tableImplementations;
    
    // _comboBoxInterfaces (segment 5)  ---------------------------------------
    
    public CATJDialog.CATComboBox _comboBoxInterfaces;
        
    // _labelFeedback (segment 6)  --------------------------------------------
    
    public CATJDialog.CATLabel _labelFeedback;


    public UDDIInquiry()
    {
      _labelPageInfo             = null;
      _labelUddiPublishUrl       = null;
      _labelUddiPublishUrlValue  = null;
      _labelUddiInquiryUrl       = null;
      _labelUddiInquiryUrlValue  = null;
      _tableInterfaces           = null;
      _webPartFrameImplementations = null;
      _tableImplementations      = null;
      _comboBoxInterfaces        = null;
      _labelFeedback             = null;
    }

    public UDDIInquiry(CATDialog iParent, String iName)
    : base(iParent,iName,"UDDIInquiry")
    {
    }

    /** @ats refid('Usage') */
    public void cacheData(String key, System.Object data)
    {
      Session session = getSession();
      // Prefixing the key with getPath() and "&" keeps the caches of dialogs at different paths
      // apart within one session. For example, a dialog at path P stores its interfaces under
      // "P&PortTypeTModels". The data lasts as long as the session property does.
      session.setProperty(getPath()+"&"+key,data);
    }

    /** @ats refid('Usage') */
    public System.Object restoreFromCache(String key)
    {
      Session session = getSession();
      // Returns null when nothing was cached under this dialog's path and key, and every model
      // treats null as no data.
      return session.getProperty(getPath()+"&"+key);
    }

    /** @ats refid('Usage') */
    public void updateLabels()
    { 
      CATJSystem.catjsyenv.CATEnvironment environment = UDDI.getEnvironment();
	  // Each URL comes from the environment when it is set, otherwise from the catalog's
	  // placeholder text, otherwise "".
	  String publishURL = null == environment ? null : environment.getValue("CATUDDIPublishURL",null);
      String inquiryURL = null == environment ? null : environment.getValue("CATUDDIInquiryURL",null);
	  CATJSystem.CATMessageCatalog catalog = UDDI.getMessageCatalog();

      if (null == publishURL)
		publishURL = null == catalog ? "" : catalog.get("UDDIInquiry","FrameUddiInfo.LabelUddiPublishUrlValue.Title");
      if (null == inquiryURL)
		inquiryURL = null == catalog ? "" : catalog.get("UDDIInquiry","FrameUddiInfo.LabelUddiInquiryUrlValue.Title");
      _labelUddiPublishUrlValue.setTitle(publishURL);
      _labelUddiInquiryUrlValue.setTitle(inquiryURL);
      // Clears feedback from an earlier query whenever the labels are refreshed, including on the
      // tab switches handled by UDDI.onTabActivated.
      _labelFeedback.setTitle(" ");
    }

    /** @ats refid('Usage') */
    private void updateFeedbackLabel()
    {
      System.Text.StringBuilder feedback = new System.Text.StringBuilder();
      InterfaceModel interfaces = (InterfaceModel) _tableInterfaces.getKeyModel();
      ServiceModel implementations = (ServiceModel) _tableImplementations.getKeyModel();
      // Durations of -1 mean no query was timed and are left out. For example, 120 and -1 give 120
      // ms, while two -1 values give 0, which suppresses the duration text.
      long queryDuration = 0;
      
      if (interfaces.getQueryDuration() != -1)
		queryDuration += interfaces.getQueryDuration();
      if (implementations.getQueryDuration() != -1)
		queryDuration += implementations.getQueryDuration();
	  CATJSystem.CATMessageCatalog catalog = UDDI.getMessageCatalog();
      if (null != catalog && queryDuration != 0)
      {
		feedback.Append(catalog.get("UDDIInquiry","LabelFeedback.Title.QueryDuration"));
		feedback.Append(queryDuration + " ms");
      }
      java.util.Hashtable interfaceCache = (java.util.Hashtable) restoreFromCache(InterfaceModel.CACHED_DATA_KEY_INTERFACES);
      java.util.Hashtable serviceCache = (java.util.Hashtable) restoreFromCache(ServiceModel.CACHED_DATA_KEY_IMPLEMENTATIONS);

	  // Counts appear only when both caches exist, and they use raw sizes, so an empty cache shows
	  // 0 here although its table shows one placeholder row. With a duration present, the result
	  // reads like "<duration text>120 ms / Interfaces(3), Implementations(5)".
	  if (null != interfaceCache && null != serviceCache)
      {
	    if (0 < feedback.Length)
	      feedback.Append(" / ");		
      	feedback.Append("Interfaces(" + interfaceCache.size() + "), ");
      	feedback.Append("Implementations(" + serviceCache.size() + ")");
      }
      _labelFeedback.setTitle(feedback.ToString());
      CATJWSInfra.TraceUtils.traceInfo(Utils.getTrace(),"Feedback: " + feedback);
    }

    /** @ats refid('Usage') */
    private void updateInterfaceList()
    {
      java.util.Hashtable interfaceCache = (java.util.Hashtable) restoreFromCache(ServiceModel.CACHED_DATA_KEY_INTERFACES_NAMES);
	  CATJSystem.CATMessageCatalog catalog = UDDI.getMessageCatalog();
      // Slot 0 is reserved for the catalog's default-filter entry, and the cached names follow it,
      // so 3 names give a 4-entry list. Without that catalog entry, slot 0 stays null.
      int size = null == interfaceCache ? 1 : interfaceCache.size() + 1;
      String[] list = new String[size];

      if (null != catalog && null != catalog.get("UDDIInquiry","DefaultFilter"))
		list[0] = catalog.get("UDDIInquiry","DefaultFilter");
      if (null != interfaceCache)
      {
	  	int index = 1;
      	// The names follow the Hashtable's enumeration order, not a sorted order.
      	for (java.util.Enumeration elements = interfaceCache.elements(); elements.hasMoreElements();)
      	{
      	  String interfaceName = (String) elements.nextElement();
		  list[index++] = interfaceName;
		}
      }
      // The previous selection is reapplied by name after the list is replaced, so the combo
      // keeps showing the filter in use.
      String currentSelection = _comboBoxInterfaces.getSelection();
      _comboBoxInterfaces.setItemList(list);
      _comboBoxInterfaces.setSelection(currentSelection);
    }

    /** @ats refid('Generalization') */
    public void onCreate(CATDialog iDialog,CATNotification iNotification,System.Object iData)
    {
      // tableInterfaces
      InterfaceModel interfaces = (InterfaceModel) _tableInterfaces.getKeyModel();
      // Models are created only when the table has none, so a repeated onCreate keeps the existing
      // models and their query durations.
      if (null == interfaces)
      {
		interfaces = new InterfaceModel(this);
		_tableInterfaces.setKeyModel(interfaces);
      }
      // tableImplementations
      ServiceModel services = (ServiceModel) _tableImplementations.getKeyModel();
      if (null == services)
      {
		services = new ServiceModel(this);
		_tableImplementations.setKeyModel(services);
      }
      updateLabels();
    }

    /** @ats refid('Generalization') */
    public void onButtonQueryActivated(CATDialog iDialog,CATNotification iNotification,System.Object iData)
    {
      // Interfaces refresh before implementations, and the combo and feedback are rebuilt only
      // after both, so they read the caches as these refreshes left them.
      InterfaceModel interfaces = (InterfaceModel) _tableInterfaces.getKeyModel();
      interfaces.refreshContent();

      ServiceModel services = (ServiceModel) _tableImplementations.getKeyModel();
      services.refreshContent();
      
      updateInterfaceList();
      updateFeedbackLabel();
    }

    /** @ats refid('Generalization') */
    public void onComboActivated(CATDialog iDialog,CATNotification iNotification,System.Object iData)
    {
      String interfaceName = ((CATComboBox) iDialog).getSelection();

      CATJWSInfra.TraceUtils.traceInfo(Utils.getTrace(),"Selected interface name: " + interfaceName);

      ServiceModel implementations = (ServiceModel) _tableImplementations.getKeyModel();
      CATJSystem.CATMessageCatalog catalog = UDDI.getMessageCatalog();
      // The default-filter entry maps to a null filter, and any other selection is passed on as it
      // is. Without a catalog the default entry cannot be recognised, so its text becomes the
      // filter.
      if (null != interfaceName && null != catalog && interfaceName.Equals(catalog.get("UDDIInquiry","DefaultFilter")))
		implementations.setFilter(null);
      else
		implementations.setFilter(interfaceName);
      // Only the implementation table is refreshed; the interface table and the combo list stay as
      // they were. The feedback total still adds the interface model's last duration.
      implementations.refreshContent();
      updateFeedbackLabel();
    }
  }
}
