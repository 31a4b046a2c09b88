/*
 * Declares getUploadSupport, which returns a CATIUploadSupport object.
 */
namespace com.quavanex.catjdialog {

    public interface CATIUploadNotification {

    CATIUploadSupport getUploadSupport ();
}
}
