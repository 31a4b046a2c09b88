/*
 * Declares two lookups that map a dialog and a key string to a repository name and an abstract
 * name.
 */
namespace com.quavanex.catjdialog {

    public interface CATIOdtKeyExternalizer {

    string getKeyRepositoryName ( CATDialog iDialog , string iKey );

    string getKeyAbstractName ( CATDialog iDialog , string iKey );
}
}
