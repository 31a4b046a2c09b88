// Stand-in for the host's monitor registry: com.quavanex.catjsystem.catjsymonitor.CATMonitorManager.
namespace com.quavanex.catjsystem.catjsymonitor
{
    public class CATMonitorManager
    {
        public static CATIMonitor getMonitor(string iName) { return new CATTraceMonitor(iName); }
    }
}
