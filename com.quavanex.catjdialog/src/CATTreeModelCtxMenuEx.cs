namespace com.quavanex.catjdialog {

    /// <summary>
    /// Optional capability of a node tree model: a contextual menu per node.
    /// </summary>
    public interface CATTreeModelCtxMenuEx {

    CATMenuModel getContextualMenu ( object iNode );
}
}
