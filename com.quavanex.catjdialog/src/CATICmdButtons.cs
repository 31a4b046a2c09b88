/*
 * Declares getCmdButtons, returning a CATDialog; CATUserDialog forwards it to its first child.
 */
namespace com.quavanex.catjdialog{

    public interface CATICmdButtons {
       
    CATDialog getCmdButtons ();
}
}
