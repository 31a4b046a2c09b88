/*
 * Declares hasMenu, a context-based getMenu returning CATMenuModel, and getMenuNotification.
 */
namespace com.quavanex.catjdialog {

    public interface CATIMenuProvider {
	
    bool hasMenu ();
    
    CATMenuModel getMenu (object iContext);

    CATMenuNotification getMenuNotification ();
}
}
