/*
 * Backs the publish page, which shows the UDDI publish and inquiry URLs and clears a feedback
 * label. onCreate calls updateLabels, which reads both URLs from the environment and falls back to
 * catalog texts when either is unset.
 */
using System;

using CATJDialog      = com.quavanex.catjdialog;
using CATJSystem      = com.quavanex.catjsystem;

using CATDialog       = com.quavanex.catjdialog.CATDialog;
using CATNotification = com.quavanex.catjdialog.CATNotification;

using Connection    = com.quavanex.catjwsinfra.uddi.Connection;
using Utils         = com.quavanex.catjwsinfra.uddi.Utils;


namespace com.quavanex.catjwsnameserver.catjwsuddiui
{
  /// <summary>
  /// UDDIPublish
  /// </summary>
  public class UDDIPublish : CATJDialog.CATUserDialog
  {
    // _labelUddiPublishUrlValue (segment 2 - 4 - 6)  ------------------------
    
    public CATJDialog.CATLabel _labelUddiPublishUrlValue;

    // _labelUddiInquiryUrlValue (segment 2 - 4 - 6)  ------------------------
    
    public CATJDialog.CATLabel _labelUddiInquiryUrlValue;
    
    // _checkBoxOverwriteData (segment 4)  ------------------------------------
    
    public CATJDialog.CATCheckBox _checkBoxOverwriteData;

    // _labelFeedback (segment 6)  --------------------------------------------
    
    public CATJDialog.CATLabel _labelFeedback;


    /// <summary>
    /// Every control field starts as null. The controls must be assigned before updateLabels runs,
    /// because it calls setTitle on three of them without checking for null.
    /// </summary>
    public UDDIPublish()
    {
      _labelUddiPublishUrlValue  = null;
      _labelUddiInquiryUrlValue  = null;
      _checkBoxOverwriteData     = null;
      _labelFeedback             = null;
    }

    /// <summary>
    /// This constructor leaves the control fields untouched and passes "UDDIPublish" to the base
    /// dialog along with the parent and the name.
    /// </summary>
    public UDDIPublish(CATDialog iParent, String iName)
    : base(iParent,iName,"UDDIPublish")
    {
    }

    /** @ats refid('Usage') */
    public void updateLabels()
    { 
      // Same as the inquiry page, but the fallback texts come from the UDDIPublish catalog
      // section.
      CATJSystem.catjsyenv.CATEnvironment environment = UDDI.getEnvironment();
	  // A null environment gives null for both URLs, so each one takes the catalog fallback below.
	  String publishURL = null == environment ? null : environment.getValue("CATUDDIPublishURL",null);
      String inquiryURL = null == environment ? null : environment.getValue("CATUDDIInquiryURL",null);
	  CATJSystem.CATMessageCatalog catalog = UDDI.getMessageCatalog();
      
      // With no catalog, an unset URL is shown as an empty string rather than null.
      if (null == publishURL)
		publishURL = null == catalog ? "" : catalog.get("UDDIPublish","FrameUddiInfo.LabelUddiPublishUrlValue.Title");
      if (null == inquiryURL)
		inquiryURL = null == catalog ? "" : catalog.get("UDDIPublish","FrameUddiInfo.LabelUddiInquiryUrlValue.Title");
      _labelUddiPublishUrlValue.setTitle(publishURL);
      _labelUddiInquiryUrlValue.setTitle(inquiryURL);
      // Each call resets the feedback label to a single space, which clears any earlier text.
      _labelFeedback.setTitle(" ");
    }

    /** @ats refid('Generalization') */
    public void onCreate(CATDialog iDialog,CATNotification iNotification,System.Object iData)
    {
      // Labels are filled at creation. The parent tab handler refreshes them again whenever this
      // tab is selected.
      updateLabels();
    }
  }
}
