namespace com.quavanex.catjdialog.odt {

    /// <summary>
    /// Turns keys into stable criteria when recording, and back when replaying.
    /// </summary>
    public interface CATIKeyRecordDriver {

    object[] getCriteriasFromKeys ( string[] iArgs , CATDialog iDialog , string[] iKeys );

    string[] getKeysFromCriterias ( string[] iArgs , CATDialog iDialog , object[] iCriterias );
}
}
