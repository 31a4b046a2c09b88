/*
 * Declares getTitle; CATUserDialog forwards it to a first child that implements this interface.
 */
namespace com.quavanex.catjdialog {

    public interface CATITitleDialog {

    string getTitle ();
}
}
