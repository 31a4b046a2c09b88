/*
 * Declares translate, which maps an internal value string to another string for a given dialog.
 */
namespace com.quavanex.catjdialog {

    public interface CATITranslator {
	
    string translate ( CATDialog iDialog , string iInternalValue );
}
}
