/*
 * Hosts the publish and inquiry pages as a tab dialog. It also offers static helpers that reach
 * the current CATSession for the UDDI registry connection, the environment and the message
 * catalog. Each helper writes a trace error and returns null when the session or the requested
 * object is missing, so callers such as the table models fall back to empty text. The connection
 * is created once per session and then kept as a session property.
 */
using System;

using CATJDialog      = com.quavanex.catjdialog;
using CATJSystem      = com.quavanex.catjsystem;
using CATJWSInfra     = com.quavanex.catjwsinfra;

using CATDialog       = com.quavanex.catjdialog.CATDialog;
using CATNotification = com.quavanex.catjdialog.CATNotification;
using CATTabPage      = com.quavanex.catjdialog.CATTabPage;

using MessageCatalog = com.quavanex.catjsystem.CATMessageCatalog;
using Session = com.quavanex.catjsystem.CATSession;

using Connection	  = com.quavanex.catjwsinfra.uddi.Connection;
using Utils           = com.quavanex.catjwsinfra.uddi.Utils;


namespace com.quavanex.catjwsnameserver.catjwsuddiui
{
  /// <summary>
  /// UDDI
  /// </summary>
  public class UDDI : CATJDialog.CATUserDialog
  {
    /// <summary>
    /// Session property name under which getConnection keeps the Connection for each session.
    /// </summary>
    public const String	CONNECTION_PROPERTY = "CATJWSUddiConnection";
    
    public UDDI()
    {
		_userDialogPublish = null;
		_userDialogInquiry = null;
    }

    public UDDI(CATDialog iParent, String iName)
    : base(iParent,iName,"UDDI")
    {
		_userDialogPublish = null;
		_userDialogInquiry = null;
    }

    /** @ats refid('Generalization') */
    public void onTabActivated(CATDialog iDialog,CATNotification iNotification,System.Object iData)
    {
      // The labels of both pages are refreshed whenever either page is selected. The casts require
      // _userDialogPublish to hold a UDDIPublish and _userDialogInquiry to hold a UDDIInquiry, and
      // a null in either throws.
      String selected = ((CATTabPage) iDialog).getSelection();
      if ("UserDialogPublish".Equals(selected)
	      ||
    	"UserDialogInquiry".Equals(selected))
      {
    	((UDDIPublish) _userDialogPublish).updateLabels();
    	((UDDIInquiry) _userDialogInquiry).updateLabels();
      }
    }

    /** @ats refid('Usage') */
    public static Connection getConnection()
    {
      Session session = Session.getCurrentSession();
      Connection result = null;
      
      if (null != session)
      {
    	// Reuses the Connection already stored in the session, so later calls in the same session
    	// share one instance.
    	result = (Connection) session.getProperty(CONNECTION_PROPERTY);
      	if (null == result)
		{
      		try
			{
				// Created only on first use; storing it in the session makes the next call take
				// the reuse path above.
				result = new Connection(session);
				if (null != result)	session.setProperty(CONNECTION_PROPERTY,result);
			}
      		catch (CATJWSInfra.uddi.UDDIConnectionException e)
			{
				// A failed connection is traced and null is returned. Nothing is stored, so the
				// next call tries again.
				CATJWSInfra.TraceUtils.traceException(Utils.getTrace(),e);
				CATJWSInfra.TraceUtils.traceError(Utils.getTrace(),"UDDI registry connection creation failed");
			}		
		}
      }
      else
		CATJWSInfra.TraceUtils.traceError(Utils.getTrace(),"CATSession is null");
      
      // Null when there is no session or when the connection could not be created.
      return result;
    }

    /** @ats refid('Usage') */
    public static CATJSystem.catjsyenv.CATEnvironment getEnvironment()
    {
      Session session = Session.getCurrentSession();
      CATJSystem.catjsyenv.CATEnvironment result = null;
      
      if (null != session)
	  {
		// A null environment is traced and returned; UDDIInquiry.updateLabels and
		// UDDISettings.onCreate both check for it.
		result = session.getEnv();
      	if (null == result)
		CATJWSInfra.TraceUtils.traceError(Utils.getTrace(),"CATEnvironment is null");
	  }
      else
		CATJWSInfra.TraceUtils.traceError(Utils.getTrace(),"CATSession is null");

      return result;
    }

    /** @ats refid('Usage') */
    public static CATJSystem.CATMessageCatalog getMessageCatalog()
    {
      Session session = Session.getCurrentSession();
      CATJSystem.CATMessageCatalog result = null;
      
      if (null != session)
	  {
		// A null catalog is traced and returned, and callers substitute "" for each message.
		result = session.getMessageCatalog();
      	if (null == result)
		CATJWSInfra.TraceUtils.traceError(Utils.getTrace(),"CATMessageCatalog is null");
	  }
      else
		CATJWSInfra.TraceUtils.traceError(Utils.getTrace(),"CATSession is null");
      
      return result;
    }

	/// <summary>
	/// The constructors only set these to null; onTabActivated expects them to hold the publish and
	/// inquiry pages by the time a tab is activated.
	/// </summary>
	public CATJDialog.CATUserDialog  _userDialogPublish;
	public CATJDialog.CATUserDialog  _userDialogInquiry;
  }
}
