// Stand-in for the host's web-service container: com.quavanex.catjwsinfra.CATServiceManager (services by name, class from "CATService.<name>").
using com.quavanex.catjsystem;

namespace com.quavanex.catjwsinfra
{
    public class CATServiceManager
    {
        private static readonly CATServiceManager _instance = new CATServiceManager();

        public static CATServiceManager getInstance() { return _instance; }

        // A new instance of the class the current session's environment names for the service; null when none is named.
        public virtual object findService(string iName)
        {
            string className = CATSession.getCurrentSession().getEnv().getValue("CATService." + iName, null);
            return className == null ? null : java.lang.Class.forName(className).newInstance();
        }
    }
}
