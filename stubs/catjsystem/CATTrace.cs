// Stand-in for the host's named trace: com.quavanex.catjsystem.CATTrace (writes to stderr only when the variable CATJSyTrace is set).
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.catjsystem
{
    public class CATTrace : CATIMonitor
    {
        public const int Error = 1;

        private static readonly CATTrace _default = new CATTrace("CATTrace");
        private readonly string _name;

        public CATTrace(string iName) { _name = iName; }

        public static CATTrace getTrace() { return _default; }

        // On when the process environment variable CATJSyTrace is set to a non-empty value.
        public virtual bool isActivated() { return !string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("CATJSyTrace")); }
        public virtual bool isTracing(int iLevel) { return isActivated(); }

        public virtual void println(string iText) { if (isActivated()) System.Console.Error.WriteLine("[" + _name + "] " + iText); }
        public virtual void traceText(string iText) { println(iText); }
        public virtual void traceText(int iLevel, string iText) { if (isTracing(iLevel)) println(iText); }
        public virtual void traceException(string iText, System.Exception iException) { println(iText + ": " + iException); }
        public virtual void printStackTrace(System.Exception iException) { println(iException + System.Environment.NewLine + iException.StackTrace); }

        public static void printDeprecatedMessage(string iMethod) { _default.println("Deprecated: " + iMethod); }
    }
}
