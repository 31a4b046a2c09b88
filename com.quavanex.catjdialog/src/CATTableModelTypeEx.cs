namespace com.quavanex.catjdialog {

    /// <summary>
    /// Optional capability of a row table model: typed cells.
    /// </summary>
    public interface CATTableModelTypeEx {

    int getType ( int iRow , int iColumn );

    bool getCheck ( int iRow , int iColumn );

    string getImage ( int iRow , int iColumn );

    string getLink ( int iRow , int iColumn );
}
}
