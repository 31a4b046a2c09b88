// Stand-in for the host's monitor factory: com.quavanex.catjsystem.catjsymonitor.CATJSyMonitorServices.
namespace com.quavanex.catjsystem.catjsymonitor
{
    public class CATJSyMonitorServices
    {
        public static CATIMonitor getCATIMonitor(string iName) { return new CATTrace(iName); }
    }
}
