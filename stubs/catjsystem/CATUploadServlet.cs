// Stand-in for the host's upload endpoint: com.quavanex.catjsystem.CATUploadServlet (routes a posted file to the uploader registered under its id).
namespace com.quavanex.catjsystem
{
    public class CATUploadServlet
    {
        private static readonly java.util.Hashtable _uploaders = new java.util.Hashtable();

        // Uploaders are kept per session: the same widget path exists in every user's session.
        private static string key(string iID) { return CATSession.getCurrentSession().getID() + " " + iID; }

        public static void register(CATIUploader iUploader) { _uploaders.put(key(iUploader.getID(null)), iUploader); }

        public static void unregister(CATIUploader iUploader) { _uploaders.remove(key(iUploader.getID(null))); }

        // Host: within the posting session's request, copies the content to the uploader's target, then reports completion; false when no uploader has the id.
        public static bool upload(string iID, string iSourceName, java.io.InputStream iContent)
        {
            CATIUploader uploader = (CATIUploader)_uploaders.get(key(iID));
            if (uploader == null) return false;
            java.io.OutputStream target = uploader.getTarget(null);
            sbyte[] buffer = new sbyte[4096];
            int n;
            while (target != null && (n = iContent.read(buffer)) > 0) target.write(buffer, 0, n);
            uploader.uploadDone(iSourceName, null);
            return true;
        }
    }
}
