namespace com.quavanex.catjdialog {

    /// <summary>
    /// Optional capability of a key table model: a contextual menu per cell.
    /// </summary>
    public interface CATKeyTableModelCtxMenuEx {

    CATMenuModel getContextualMenu ( string iKey , int iColumn );
}
}
