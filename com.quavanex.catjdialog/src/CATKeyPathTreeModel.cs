namespace com.quavanex.catjdialog {

    /// <summary>
    /// Tree model whose nodes are designated by the path of keys from the root.
    /// </summary>
    public interface CATKeyPathTreeModel {

    string getRootKey ( CATDialog iDialog );

    CATTreeNodeInfo getNodeInfo ( CATDialog iDialog , string[] iKeyPath , bool iGetChildren );
}
}
