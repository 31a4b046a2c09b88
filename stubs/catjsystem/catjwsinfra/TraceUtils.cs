// Stand-in for the web-services trace helper: com.quavanex.catjwsinfra.TraceUtils (writes to the given monitor).
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.catjwsinfra
{
    public class TraceUtils
    {
        public static void traceException(CATIMonitor iTrace, System.Exception iException) { iTrace.traceException("Exception", iException); }
        public static void traceError(CATIMonitor iTrace, string iText) { iTrace.traceText("Error: " + iText); }
        public static void traceInfo(CATIMonitor iTrace, string iText) { iTrace.traceText(iText); }
    }
}
