// Stand-in for the host's trace sink: com.quavanex.catjsystem.catjsymonitor.CATIMonitor.
namespace com.quavanex.catjsystem.catjsymonitor
{
    public interface CATIMonitor
    {
        const int TextTracing = 1;

        bool isTracing(int iLevel);
        void traceText(string iText);
        void traceText(int iLevel, string iText);
        void traceException(string iText, System.Exception iException);
    }
}
