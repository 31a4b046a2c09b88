namespace com.quavanex.catjdialog.odt {

    /// <summary>
    /// Turns key paths into stable criteria when recording, and back when replaying.
    /// </summary>
    public interface CATIKeyPathRecordDriver {

    object[] getCriteriasFromKeyPaths ( string[] iArgs , CATDialog iDialog , string[][] iKeyPaths );

    string[][] getKeyPathsFromCriterias ( string[] iArgs , CATDialog iDialog , object[] iCriterias );
}
}
