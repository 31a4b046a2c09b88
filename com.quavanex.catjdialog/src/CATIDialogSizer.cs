/*
 * Declares getSize, which maps an object argument to a CATSize.
 */
namespace com.quavanex.catjdialog {

    public interface CATIDialogSizer {

    CATSize getSize ( object iDialog );
}
}
