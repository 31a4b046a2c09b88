/*
 * An exception that carries only a message; CATViewer.load throws it for a viewer type other than
 * 3D or 2D.
 */
namespace com.quavanex.catjdialog {
    public class CATViewerException : java.lang.Exception
     {
    public CATViewerException (string message)
      : base ( message )
     {
     }
  }
}
