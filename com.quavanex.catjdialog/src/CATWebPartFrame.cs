/*
 * A container dialog holding a title, a style string and a border flag, whose content is its first
 * child. The title starts from getNLS with key "Title" and the frame name, the style starts null,
 * and the border defaults to on. It keeps no savable state: saveState returns null and
 * restoreState ignores its argument.
 */
namespace com.quavanex.catjdialog {
    public class CATWebPartFrame : CATDialog , CATIContainerDialog
    {
      private  string _title;
      private  string _style;
	private  bool _border;

    public CATWebPartFrame ( CATDialog iParent , string iName )
      : base ( iParent , iName ) 
     {
      _style = null;
	_border = true;
      _title = getNLS ( "Title" , iName );
     }

    public virtual bool getBorder ( )
     {
      return _border;
     }

    public virtual void setBorder ( bool iHasBorder )
     {
      _border = iHasBorder;
     }

    public virtual string getTitle ( )
     {
      return _title;
     }

    public virtual void setTitle ( string iTitle )
     {
      // Assigns only when the ordinal comparison differs; two nulls compare equal, so a null title
      // stays null.
      if ( string.CompareOrdinal ( iTitle , _title ) != 0  ) _title = iTitle;
     }

    public virtual string getStyle ( )
     {
      return _style;
     }

    public virtual void setStyle ( string iStyle )
     {
      _style = iStyle;
     }

   
   /// <summary>
   /// The loop returns on its first pass, so this yields the first child, or null when there are no
   /// children.
   /// </summary>
   public virtual CATDialog getContent ( )
    {
      java.util.Enumeration children = getChildren ();
      while ( children != null && children.hasMoreElements ()  )
       {
        return (CATDialog) children.nextElement();
       }
      return null;
    }

  
  public override object saveState () {
	return null;
  }
  
  public override void restoreState ( object iState ) {
  }

  }
}
