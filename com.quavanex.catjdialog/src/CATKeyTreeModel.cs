namespace com.quavanex.catjdialog {

    /// <summary>
    /// Tree model whose nodes are designated by a key unique in the whole tree.
    /// </summary>
    public interface CATKeyTreeModel {

    string getRootKey ( CATDialog iDialog );

    CATTreeNodeInfo getNodeInfo ( CATDialog iDialog , string iKey , bool iGetChildren );
}
}
