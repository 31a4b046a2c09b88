/*
 * A dialog that implements the container, command-button and toolbar interfaces by forwarding each
 * call to its first child when that child implements the same interface. Otherwise each call falls
 * back: an NLS title, the dialog itself as content, null, or false. The three-argument constructor
 * calls setMessageCatalog and then instanciate with the same XML file name, so forwarding only
 * takes effect once a first child exists. The no-argument constructor builds a parentless instance
 * with an empty name and marks it as not a user dialog.
 */
namespace com.quavanex.catjdialog {
    public class CATUserDialog : CATDialog , CATIContainerDialog , CATICmdButtons , CATIToolbarHolder
    {
     /// <summary>
     /// True only when the three-argument constructor is used; isUserDialog reports it.
     /// </summary>
     private     bool _isuserdialog;

    public CATUserDialog (CATDialog iParent , string iName , string iXMLDlgFile )
      : base ( iParent , iName ) 
     {
	_isuserdialog = true;
        // The same file name is used both as the message catalog and as the source passed to
        // instanciate.
        setMessageCatalog ( iXMLDlgFile ) ;
        instanciate ( iXMLDlgFile , iName , this );
     }

    public CATUserDialog ( ) 
      : base ( null , "" ) 
     {
	_isuserdialog = false;
     }
    public virtual bool isUserDialog()
     {
	return  _isuserdialog;
     }

    /// <summary>
    /// Returns the first element of getChildren cast to CATDialog, or null when the enumeration is
    /// null or empty; every delegating method below depends on it.
    /// </summary>
    public virtual CATDialog getFirstChild ()
     {
      java.util.Enumeration children = getChildren ();
      if ( children != null && children.hasMoreElements () ) return ( CATDialog ) children.nextElement ();
      return null;
     }

    /// <summary>
    /// Without a title-bearing first child, falls back to getNLS with key "Title" and this dialog's
    /// name.
    /// </summary>
    public virtual  string getTitle ( )
     {
      CATDialog first = getFirstChild ();
      if ( first != null && first is CATITitleDialog ) return ( ( CATITitleDialog ) first ).getTitle ();
      return getNLS ( "Title" , this.getName () );
     }

    /// <summary>
    /// Without a container first child, the dialog serves as its own content rather than returning
    /// null.
    /// </summary>
    public virtual CATDialog getContent ()
     {
      CATDialog first = getFirstChild ();
      if ( first != null && first is CATIContainerDialog ) return ( ( CATIContainerDialog ) first ).getContent ();
      return this;
     }

    /// <summary>
    /// Null means the first child is missing or does not implement CATICmdButtons.
    /// </summary>
    public virtual CATDialog getCmdButtons ()
     {
      CATDialog first = getFirstChild ();
      if ( first != null && first is CATICmdButtons ) return ( ( CATICmdButtons ) first ).getCmdButtons ();
      return null;
     }

    /// <summary>
    /// This and the next two methods check the first child for CATIToolbarHolder independently on
    /// each call.
    /// </summary>
    public virtual CATMenuModel getToolbar ()
     {
      CATDialog first = getFirstChild ();
      if ( first != null && first is CATIToolbarHolder ) return ( ( CATIToolbarHolder ) first ).getToolbar ();
      return null;
     }

    public virtual CATToolbarCommandNotification getToolbarNotification ()
     {
      CATDialog first = getFirstChild ();
      if ( first != null && first is CATIToolbarHolder ) return ( ( CATIToolbarHolder ) first ).getToolbarNotification ();
      return null;
     }

    /// <summary>
    /// Returns false without touching iNotifications when there is no toolbar-holding first child.
    /// </summary>
    public virtual bool _internalActivateToolbar ( CATNotificationList iNotifications , string iCommand )
     {
      CATDialog first = getFirstChild ();
      if ( first != null && first is CATIToolbarHolder ) return ( ( CATIToolbarHolder ) first )._internalActivateToolbar ( iNotifications , iCommand );
      return false;
     }
  }
}
