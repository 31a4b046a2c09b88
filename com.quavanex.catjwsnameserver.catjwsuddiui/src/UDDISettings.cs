/*
 * Fills the settings form with the registry URLs from the environment and with user names and
 * passwords from the UDDIRegistry and ProxyConfig settings. Stored passwords are Base64-decoded
 * before they go into the text fields, and any missing value shows as an empty field. When the
 * environment is unavailable, the fields are left untouched and only the feedback label is reset.
 * onCreate calls every text field and _labelFeedback, so each must be assigned before it runs.
 */
using System;

using CATJDialog      = com.quavanex.catjdialog;
using CATJSystem      = com.quavanex.catjsystem;
using CATJWSInfra     = com.quavanex.catjwsinfra;

using CATDialog       = com.quavanex.catjdialog.CATDialog;
using CATNotification = com.quavanex.catjdialog.CATNotification;

using StringImpl      = com.ms.vjsharp.lang.StringImpl;

using Connection    = com.quavanex.catjwsinfra.uddi.Connection;
using Utils         = com.quavanex.catjwsinfra.uddi.Utils;

using Base64Utils   = com.quavanex.catjsystem.catjsysso.CATBase64Utils;


namespace com.quavanex.catjwsnameserver.catjwsuddiui
{
  /// <summary>
  /// UDDISettings
  /// </summary>
  public class UDDISettings : CATJDialog.CATUserDialog
  {
    // _textFieldPublishUrl (segment 2)  --------------------------------------
    
    public CATJDialog.CATTextField _textFieldPublishUrl;
    
    // _textFieldInquiryUrl (segment 2)  --------------------------------------
    
    public CATJDialog.CATTextField _textFieldInquiryUrl;
    
    // _textFieldPublisherUsername (segment 2)  -------------------------------
    
    public CATJDialog.CATTextField _textFieldPublisherUsername;
    
    // _textFieldPublisherPassword (segment 2)  -------------------------------
    
    public CATJDialog.CATTextField _textFieldPublisherPassword;
    
    // _textFieldProxyUsername (segment 2)  -----------------------------------
    
    public CATJDialog.CATTextField _textFieldProxyUsername;

    // _textFieldProxyPassword (segment 2)  -----------------------------------
    
    public CATJDialog.CATTextField _textFieldProxyPassword;

    // _textFieldRemoteUsername (segment 4)  -----------------------------------
    
    public CATJDialog.CATTextField _textFieldRemoteUsername;

    // _textFieldRemotePassword (segment 4)  -----------------------------------
    
    public CATJDialog.CATTextField _textFieldRemotePassword;

    // _labelFeedback (segment 6)  ---------------------------------------------
    
    public CATJDialog.CATLabel _labelFeedback;


    public UDDISettings()
    {
      // _textFieldPublishUrl (segment 2)  -----------------------------------
      
      _textFieldPublishUrl = null;
      
      // _textFieldInquiryUrl (segment 2)  -----------------------------------
      
      _textFieldInquiryUrl = null;
      
      // _textFieldPublisherUsername (segment 2)  ----------------------------
      
      _textFieldPublisherUsername = null;

      // _textFieldPublisherPassword (segment 2)  ----------------------------
      
      _textFieldPublisherPassword = null;

      // _textFieldProxyUsername (segment 2)  --------------------------------
      
      _textFieldProxyUsername = null;

      // _textFieldProxyPassword (segment 2)  --------------------------------
      
      _textFieldProxyPassword = null;

      // _textFieldRemoteUsername (segment 4)  --------------------------------
      
      _textFieldRemoteUsername = null;

      // _textFieldRemotePassword (segment 4)  --------------------------------
      
      _textFieldRemotePassword = null;
    }

    public UDDISettings(CATDialog iParent, String iName)
    : base(iParent,iName,"UDDISettings")
    {
      // _textFieldPublishUrl (segment 2)  -----------------------------------
      
      _textFieldPublishUrl = null;
      
      // _textFieldInquiryUrl (segment 2)  -----------------------------------
      
      _textFieldInquiryUrl = null;
      
      // _textFieldPublisherUsername (segment 2)  ----------------------------
      
      _textFieldPublisherUsername = null;

      // _textFieldPublisherPassword (segment 2)  ----------------------------
      
      _textFieldPublisherPassword = null;

      // _textFieldProxyUsername (segment 2)  --------------------------------
      
      _textFieldProxyUsername = null;

      // _textFieldProxyPassword (segment 2)  --------------------------------
      
      _textFieldProxyPassword = null;      

      // _textFieldRemoteUsername (segment 4)  --------------------------------
      
      _textFieldRemoteUsername = null;

      // _textFieldRemotePassword (segment 4)  --------------------------------
      
      _textFieldRemotePassword = null;
    }

    /** @ats refid('Generalization') */
    public void onCreate(CATDialog iDialog,CATNotification iNotification,System.Object iData)
    {
      CATJSystem.catjsyenv.CATEnvironment environment = UDDI.getEnvironment();
	  // pr167951 - must be proof against a null return value here
	  if ( null != environment )
		{
    		// Either URL may be null; both are shown as "" below in that case.
    		String publishURL = environment.getValue("CATUDDIPublishURL",null);
    		String inquiryURL = environment.getValue("CATUDDIInquiryURL",null);
	  		
			// Declared outside the try, so values read before a failure are kept and the rest stay
			// null.
			String publisherUsername = null;
    		String publisherPassword = null;
	  		String proxyUsername = null;
    		String proxyPassword = null;
	  		String remoteUsername = null;
    		String remotePassword = null;

			try
			{
				// A CATSettingException from this constructor or from any read skips all later
				// reads, and the fields for those values then show "".
				CATJSystem.CATSetting handle = new CATJSystem.CATSetting(environment,true);

    			publisherUsername = handle.getString("UDDIRegistry","CATUDDIPublisherUsr",null);
    			publisherPassword = handle.getString("UDDIRegistry","CATUDDIPublisherPwd",null);
    			proxyUsername = handle.getString("ProxyConfig","ProxyUsername",null);
    			proxyPassword = handle.getString("ProxyConfig","ProxyPassword",null);
    			remoteUsername = handle.getString("UDDIRegistry","CATUDDIRemoteUsr",null);
    			remotePassword = handle.getString("UDDIRegistry","CATUDDIRemotePwd",null);
			}
			catch (CATJSystem.catjsysetting.CATSettingException e)
			{
				// The failure is traced, and the form still opens with whatever was read before
				// it.
				CATJWSInfra.TraceUtils.traceError(Utils.getTrace(),"Unable to read UDDI registry credential settings");
				CATJWSInfra.TraceUtils.traceException(Utils.getTrace(),e);
			}
    		// Each stored password is Base64-decoded to bytes and turned back into a string. A
    		// missing password stays null and is not decoded.
    		publisherPassword = null == publisherPassword ? null : StringImpl.createString(Base64Utils.decode(publisherPassword));
    		proxyPassword = null == proxyPassword ? null : StringImpl.createString(Base64Utils.decode(proxyPassword));
    		remotePassword = null == remotePassword ? null : StringImpl.createString(Base64Utils.decode(remotePassword));
    
    		// Null becomes "" for every field, so an absent setting and an empty one look the same
    		// in the form.
    		_textFieldPublishUrl.setText(null != publishURL ? publishURL : "");
    		_textFieldInquiryUrl.setText(null != inquiryURL ? inquiryURL : "");
    		_textFieldPublisherUsername.setText(null != publisherUsername ? publisherUsername : "");
    		_textFieldPublisherPassword.setText(null != publisherPassword ? publisherPassword : "");
    		_textFieldProxyUsername.setText(null != proxyUsername ? proxyUsername : "");
    		_textFieldProxyPassword.setText(null != proxyPassword ? proxyPassword : "");
    		_textFieldRemoteUsername.setText(null != remoteUsername ? remoteUsername : "");
    		_textFieldRemotePassword.setText(null != remotePassword ? remotePassword : "");
		}

      // Runs even without an environment, resetting the feedback to a single space.
      _labelFeedback.setTitle(" ");
    }
  }
}
