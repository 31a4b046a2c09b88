// Stand-in for the host's ODT run context: com.quavanex.catjsystem.catjsyodt.CATIOdtSupport.
namespace com.quavanex.catjsystem.catjsyodt
{
    public interface CATIOdtSupport
    {
        string getenv(string iName);
        CATSession getSession();
        void printTrace(string iText);
        void activateTrace(string iTraceName);
        // Opens a file relative to ADL_ODT_IN; java.io.FileNotFoundException when absent.
        java.io.InputStream readOdtInFile(string iFileName);
    }
}
