namespace com.quavanex.catjdialog {

    /// <summary>
    /// Optional capability of a key-path tree model: a contextual menu per node.
    /// </summary>
    public interface CATKeyPathTreeModelCtxMenuEx {

    CATMenuModel getContextualMenu ( CATDialog iDialog , string[] iKeyPath );
}
}
