// Stand-in for the host's report servlet: creates the processor registered as "CATReport.<name>" in the environment and streams its report.
namespace com.quavanex.catjsystem.catjsyreporting
{
    public class CATReportingServlet
    {
        // Writes the report into iOutput and returns its MIME type; null when no processor is registered under the name.
        public static string makeReport(CATSession iSession, string iName, java.util.Hashtable iParameters, java.io.OutputStream iOutput)
        {
            string className = iSession.getEnv().getValue("CATReport." + iName, null);
            if (className == null) return null;
            CATSession.setCurrentSession(iSession);
            CATIReportingProcessor processor = (CATIReportingProcessor)java.lang.Class.forName(className)
                .getConstructor(new java.lang.Class[] { java.lang.Class.FromType(typeof(CATSession)), java.lang.Class.FromType(typeof(java.util.Hashtable)) })
                .newInstance(new object[] { iSession, iParameters });
            processor.makeReport(iOutput);
            return processor.getReportMIMEType();
        }
    }
}
