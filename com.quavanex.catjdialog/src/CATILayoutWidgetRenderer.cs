/*
 * Declares computeSize, which produces a CATSize for a given CATDialog.
 */
namespace com.quavanex.catjdialog {

    public interface CATILayoutWidgetRenderer {

    CATSize computeSize (CATDialog dlg);
}
}
