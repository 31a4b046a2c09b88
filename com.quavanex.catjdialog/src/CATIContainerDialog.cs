/*
 * Extends CATITitleDialog with getContent; CATUserDialog and CATWebPartFrame implement it to
 * expose a child dialog.
 */
namespace com.quavanex.catjdialog {

    public interface CATIContainerDialog : CATITitleDialog {

    CATDialog getContent ();
  }
}
