// Stand-in for the host's report plug-in base: com.quavanex.catjsystem.catjsyreporting.CATIReportingProcessor.
namespace com.quavanex.catjsystem.catjsyreporting
{
    public abstract class CATIReportingProcessor
    {
        private readonly CATSession _session;
        private readonly java.util.Hashtable _parameters;

        protected CATIReportingProcessor(CATSession iSession, java.util.Hashtable iParameters)
        {
            _session = iSession;
            _parameters = iParameters;
        }

        public virtual CATSession getSession() { return _session; }
        public virtual java.util.Hashtable getParameters() { return _parameters; }
        public virtual string getReportMIMEType() { return "application/octet-stream"; }
        public abstract void makeReport(java.io.OutputStream iOutput);
    }
}
