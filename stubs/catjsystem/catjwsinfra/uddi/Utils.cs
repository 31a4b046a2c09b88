// Stand-in for the UDDI client helpers: com.quavanex.catjwsinfra.uddi.Utils (the client's trace).
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.catjwsinfra.uddi
{
    public class Utils
    {
        private static readonly CATIMonitor _trace = CATJSyMonitorServices.getCATIMonitor("CATJWSUddi");

        public static CATIMonitor getTrace() { return _trace; }
    }
}
