// Stand-in for the host's upload endpoint: com.quavanex.catjsystem.CATUploadServlet (routes a posted file to the uploader registered under its id).
namespace com.quavanex.catjsystem
{
    public class CATUploadServlet
    {
        private static readonly java.util.Hashtable _uploaders = new java.util.Hashtable();

        public static void register(CATIUploader iUploader) { _uploaders.put(iUploader.getID(null), iUploader); }

        public static void unregister(CATIUploader iUploader) { _uploaders.remove(iUploader.getID(null)); }

        // Host: copies the posted content to the uploader's target, then reports completion; false when no uploader has the id.
        public static bool upload(string iID, string iSourceName, java.io.InputStream iContent)
        {
            CATIUploader uploader = (CATIUploader)_uploaders.get(iID);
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
