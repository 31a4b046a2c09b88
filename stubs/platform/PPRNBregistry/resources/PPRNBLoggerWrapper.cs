// Stand-in for the platform's logger: com.quavanex.PPRNBregistry.resources.PPRNBLoggerWrapper (makes named trace monitors).
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNBregistry.resources
{
    public class PPRNBLoggerWrapper
    {
        private static readonly PPRNBLoggerWrapper _logger = new PPRNBLoggerWrapper();

        public static PPRNBLoggerWrapper getLogger() { return _logger; }

        public virtual CATIMonitor createMonitor(string iName) { return CATJSyMonitorServices.getCATIMonitor(iName); }
    }
}
