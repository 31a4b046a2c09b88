namespace com.quavanex.catjdialog {

    /// <summary>
    /// Optional capability of a key tree model: the key of a node's father.
    /// </summary>
    public interface CATKeyTreeModelFatherEx {

    string getFatherKey ( string iKey );
}
}
