namespace com.quavanex.catjdialog {

    /// <summary>
    /// Optional capability of a key table model: live names and render types.
    /// </summary>
    public interface CATKeyTableModelTypeExCollab {

    bool isALiveName ( string iKey , int iColumn );

    int getRenderType ( string iKey , int iColumn );
}
}
