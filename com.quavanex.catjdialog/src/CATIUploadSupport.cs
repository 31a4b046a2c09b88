namespace com.quavanex.catjdialog {

    /// <summary>
    /// One uploaded file: its name, content type and content.
    /// </summary>
    public interface CATIUploadSupport {

    string getFileName ();

    string getFileContentType ();

    java.io.InputStream getFileInputStream ();

    bool looksLikeAnInvalidFile ();
}
}
