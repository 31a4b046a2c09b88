// Stand-in for the host's upload receiver contract: com.quavanex.catjsystem.CATIUploader.
namespace com.quavanex.catjsystem
{
    public interface CATIUploader
    {
        string getID(object iSource);
        string getName(object iSource);
        java.io.OutputStream getTarget(object iSource);
        void uploadDone(string iSourceName, object iSource);
    }
}
