// Stand-in for the SSO client: com.quavanex.plmsecssojclientinterfaces credential store, answering from the environment.
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.plmsecssobase;

namespace com.quavanex.plmsecssojclientinterfaces
{
    public class SSOCredentialStore
    {
        // Entry "SSOCredential.<adapter>.<server>=<user>:<password>" gives the credentials UserName and Password;
        // null when there is no entry.
        public static SSOCredential[] getCredentials(CATEnvironment iEnv, string iAdapter, string iServer)
        {
            string value = iEnv.getValue("SSOCredential." + iAdapter + "." + iServer, null);
            if (value == null) return null;
            int colon = value.IndexOf(':');
            return new SSOCredential[] {
                new SSOCredential("UserName", colon < 0 ? value : value.Substring(0, colon)),
                new SSOCredential("Password", colon < 0 ? "" : value.Substring(colon + 1)) };
        }
    }
}
