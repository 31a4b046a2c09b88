// Stand-in for the platform's per-session web-service register: com.quavanex.PPRNBregistry.services.register.WSRegisterManager
// (each adapter's service name from the environment's "PPRAdapterService.<adapter>", the session tokens its logins registered).
using com.quavanex.catjsystem;
using com.quavanex.catjwsinfra;

namespace com.quavanex.PPRNBregistry.services.register
{
    public class WSRegisterManager
    {
        private readonly CATSession _session;
        private readonly java.util.Hashtable _tokens = new java.util.Hashtable();

        private WSRegisterManager(CATSession iSession) { _session = iSession; }

        // The session's register, made on first use; null without a session.
        public static WSRegisterManager getRegisterManager(CATSession iSession)
        {
            if (iSession == null) return null;
            WSRegisterManager manager = (WSRegisterManager)iSession.getProperty("WSRegisterManager");
            if (manager == null) iSession.setProperty("WSRegisterManager", manager = new WSRegisterManager(iSession));
            return manager;
        }

        // The name of the service the adapter's requests go to, null for an unknown adapter.
        public virtual string getWebServiceForAdapter(string iAdapter)
        {
            return iAdapter == null ? null : _session.getEnv().getValue("PPRAdapterService." + iAdapter, null);
        }

        public virtual SessionToken getSessionToken(string iAdapter)
        {
            return iAdapter == null ? null : (SessionToken)_tokens.get(iAdapter);
        }

        // The adapter's token from its login; a null token forgets it.
        public virtual void registerSessionToken(string iAdapter, SessionToken iToken)
        {
            if (iToken == null) _tokens.remove(iAdapter); else _tokens.put(iAdapter, iToken);
        }
    }
}
