namespace com.quavanex.catjdialog {

    /// <summary>
    /// Optional capability of a row table model: disabled cells.
    /// </summary>
    public interface CATTableModelTypeEx2 {

    bool getEnable ( int iRow , int iColumn );
}
}
