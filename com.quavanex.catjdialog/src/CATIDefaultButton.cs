/*
 * Declares a single accessor, getDefaultButton, that returns a CATButton.
 */
namespace com.quavanex.catjdialog {

    public interface CATIDefaultButton {

    CATButton getDefaultButton ();
}
}
