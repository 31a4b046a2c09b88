using com.quavanex.catjdialog;

namespace com.quavanex.catjdialog.action {

    /// <summary>
    /// Collects the actions that the dialogs of a page publish, and fires them.
    /// </summary>
    public interface CATIActionBroker {

    void addActionProvider ( CATDialog iDialog , CATIActionProvider iProvider );

    void removeActionProvider ( CATDialog iDialog , CATIActionProvider iProvider );

    string[] getSupportedTypes ();

    string[] getActionIDs ( string iType );

    CATActionDesc getActionInfo ( string iType , string iActionID );

    bool fireAction ( string iType , string iActionID , object iData );
}
}
