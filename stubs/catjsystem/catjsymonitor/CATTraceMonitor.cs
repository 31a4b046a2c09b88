// Stand-in for the host's trace monitor: com.quavanex.catjsystem.catjsymonitor.CATTraceMonitor (a named CATTrace).
namespace com.quavanex.catjsystem.catjsymonitor
{
    public class CATTraceMonitor : CATTrace
    {
        public CATTraceMonitor(string iName) : base(iName) { }
    }
}
