/*
 * Declares paired create and destroy callbacks, each receiving the session, a CATDialog passed as
 * iCommand, and a string array of groups.
 */
namespace com.quavanex.catjdialog {

    public interface CATIPortalLifeCycleListener {
	
    void onCreatePortal ( com.quavanex.catjsystem.CATSession iSession , CATDialog iCommand , string[] iGroups );
	
    void onDestroyPortal ( com.quavanex.catjsystem.CATSession iSession , CATDialog iCommand , string[] iGroups );
}
}
