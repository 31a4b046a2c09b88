namespace com.quavanex.catjdialog.odt {

    /// <summary>
    /// Lets a model name the record driver that makes its keys stable for ODT.
    /// </summary>
    public interface CATIRecordDriverSupport {

    string getRecordDriverName ();
}
}
