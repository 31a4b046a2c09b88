namespace com.quavanex.catjdialog {

    /// <summary>
    /// Optional capability of a row table model: live names and render types.
    /// </summary>
    public interface CATTableModelTypeExCollab {

    bool isALiveName ( int iRow , int iColumn );

    int getRenderType ( int iRow , int iColumn );
}
}
