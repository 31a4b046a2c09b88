namespace com.quavanex.catjdialog.action {

    /// <summary>
    /// A dialog that publishes actions on its page.
    /// </summary>
    public interface CATIActionProvider {

    string[] getActionIDs ( string iType );

    CATActionDesc getActionInfo ( string iType , string iActionID );

    void fireAction ( string iType , string iActionID , object iData );
}
}
