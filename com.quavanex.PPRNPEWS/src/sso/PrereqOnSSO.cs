/*
 * Fetches the SSO credentials stored for an adapter and server in the session's environment and
 * returns them either as XML or as a name-to-value table. Both wrappers call retreiveSSOCredential
 * and only differ in how they package its array.
 */
using System.Collections;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.plmsecssobase;
using com.quavanex.plmsecssojclientinterfaces;



namespace com.quavanex.PPRNPEWS.sso
{
	  public partial class PrereqOnSSO
	 {

	public static string retreiveSSOCredentialAsXml(CATTrace trace, CATSession iSession, string adapter, string server)
	{
    	SSOCredential[] ssoCredentials = PrereqOnSSO.retreiveSSOCredential(trace, iSession, adapter, server);
    	if (ssoCredentials != null && ssoCredentials.Length > 0)
        	return SSOCredential.writeArrayOfSSOCredentialAsXml(ssoCredentials);
    	// No credentials gives an empty string rather than null, so callers cannot tell "none
    	// stored" from an empty XML body.
    	return "";
	}

	public static java.util.Hashtable retreiveSSOCredentialAsHashtable(CATTrace trace, CATSession iSession, string adapter, string server)
	{
    	SSOCredential[] ssoCredentials = PrereqOnSSO.retreiveSSOCredential(trace, iSession, adapter, server);
    	// The table is created before the check, so callers get an empty Hashtable, never null,
    	// when nothing is stored.
    	java.util.Hashtable hashSSOCredentials = new java.util.Hashtable();

    	if (ssoCredentials != null && ssoCredentials.Length > 0)
    	{
        	for (int i = 0; i < ssoCredentials.Length; i++)
            	hashSSOCredentials.put(ssoCredentials[i].getCredentialName(), ssoCredentials[i].getCredentialValue());
    	}
    	return hashSSOCredentials;
	}

	/// <summary>
	/// The credentials the SSO store holds for the adapter on the server, or null when it holds none.
	/// </summary>
	public static SSOCredential[] retreiveSSOCredential(CATTrace trace, CATSession iSession, string adapter, string server)
	{
    	SSOCredential[] ssoCredentials = SSOCredentialStore.getCredentials(iSession.getEnv(), adapter, server);
    	trace.traceText("PrereqOnSSO.retreiveSSOCredential adapter=" + adapter + " server=" + server + " found=" + (ssoCredentials != null));
    	return ssoCredentials;
	}
	 }

}
