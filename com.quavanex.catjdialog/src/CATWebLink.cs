/*
 * A label that also holds a URL string and a target string. Both start null, and each is a plain
 * get/set pair with no checks or notification.
 */
namespace com.quavanex.catjdialog {
    public class CATWebLink : CATLabel
     {
      private string _url;
      private string _target;

    public CATWebLink ( CATDialog iDialog , string iName )
      : base ( iDialog , iName ) 
     {
     }

    public virtual string getURL ( )
     {
      return _url;
     }

    public virtual void setURL ( string iURL )
     {
      _url = iURL;
     }

    public virtual string getTarget ( )
     {
      return _target;
     }

    public virtual void setTarget ( string iTarget )
     {
      _target = iTarget;
     }
  }
}
