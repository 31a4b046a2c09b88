/*
 * Extends CATMenuModel with onMenu, which receives an item name and a CATDialog.
 */
namespace com.quavanex.catjdialog {

    public interface CATIMenuManager : CATMenuModel {

    void onMenu ( string iItem , CATDialog iDialog );
}
}
