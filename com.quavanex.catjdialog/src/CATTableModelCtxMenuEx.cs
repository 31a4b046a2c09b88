namespace com.quavanex.catjdialog {

    /// <summary>
    /// Optional capability of a row table model: a contextual menu per cell.
    /// </summary>
    public interface CATTableModelCtxMenuEx {

    CATMenuModel getContextualMenu ( int iRow , int iColumn );
}
}
