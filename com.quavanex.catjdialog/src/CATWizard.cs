/*
 * A step-by-step dialog whose children other than the button frame act as pages. A private frame
 * holds Previous, Next and Cancel in one row. The current page is tracked by name in _position,
 * and setPosition recomputes whether that page is first or last. It then retitles Next as Finish
 * on the last page, hides Previous on the first, and sends a wizard refresh notification. moveNext
 * and movePrevious walk getChildren to find the neighbour of the current page. Pressing a button
 * does not move the wizard itself; it only re-sends the matching wizard notification, so the
 * wizard moves only when listeners call moveNext or movePrevious.
 */
namespace com.quavanex.catjdialog {
    public class CATWizard : CATDialog
     {
      /// <summary>
      /// Created as a child of the wizard in the constructor; page scans in getPosition,
      /// setPosition and movePrevious skip it by identity.
      /// </summary>
      private CATFrame _buttons;
      private CATButton _previous , _next , _cancel;
      private string _position;
      private string _title;
      private string _image;
      /// <summary>
      /// Static, so all wizard instances share these three notification objects.
      /// </summary>
      private static CATNotification _notifPrevious = new CATWizardNotification ();
      private static CATNotification _notifNext = new CATWizardNotification ();
      private static CATNotification _notifCancel = new CATWizardNotification ();

    public CATWizard ( CATDialog iParent , string iName )
      : base ( iParent , iName ) 
     {
      _position = null;

      //Buttons creation
      _buttons = new CATFrame ( this , "PrivateButtonArea" );    
      _previous = new CATButton ( _buttons , "Previous" );
      _next = new CATButton ( _buttons , "Next" );
      _cancel = new CATButton ( _buttons , "Cancel" );

      //Set constraints on buttons
      _buttons.setConstraints ( "Previous" , new GC ( 0, 0, 1, 1, GC.RIGHT , 0 ) );
      _buttons.setConstraints ( "Next" , new GC ( 1, 0, 1, 1, GC.CENTER , 0 ) );
      _buttons.setConstraints ( "Cancel" , new GC ( 2, 0, 1, 1, GC.LEFT , 0 ) );
      _buttons.setColumnResizable ( 0, 1);

      //Register buttons callbacks
      _next.addCallback ( _next.getButtonActivatedNotification () , this , "_internalOnButton" , getNextNotification () );
	_previous.addCallback ( _previous.getButtonActivatedNotification () , this , "_internalOnButton" , getPreviousNotification () );
      _cancel.addCallback (  _cancel.getButtonActivatedNotification () , this , "_internalOnButton" , getCancelNotification () );
     }

    public virtual string getTitle ( )
     {
      // Resolved lazily from getNLS("Title", getName()); once setTitle has run, the NLS value is
      // no longer consulted.
      if ( _title == null ) _title = getNLS ( "Title" , getName () );
      return _title;
     }

    public virtual void setTitle ( string iTitle )
     {
      _title = iTitle;
     }

    public virtual string getImage ( )
     {
      // Resolved lazily from the "Image" NLS entry with a null second argument; setImage overrides
      // it.
      if ( _image == null ) _image = getNLS ( "Image" , null );
      return _image;
     }

    public virtual void setImage ( string iImage )
     {
      _image = iImage;
     }

    public virtual string getPosition ( )
     {
      // With no position set, the first non-button child becomes current through setPosition,
      // which also updates the buttons; with no pages, null is returned.
      if ( _position == null )
        {
         java.util.Enumeration children = getChildren ();
         while ( children.hasMoreElements () )
          {
           CATDialog child = (CATDialog) children.nextElement();
           if ( child != _buttons )
            {
             setPosition ( child.getName () );
             break;
            }
          }
        }
      return _position;
     }

    /// <summary>
    /// Scans pages in order: isfirst records whether the very first page matches, and islast stays
    /// true only if the final page matches. With pages A, B and C, position A gives isfirst true
    /// and islast false, position C gives false and true, and an unknown name gives false and
    /// false.
    /// </summary>
    public virtual void setPosition ( string iPosition )
     {
      _position = iPosition;
      bool first = true;
      bool isfirst = false;
      bool islast = false;
      java.util.Enumeration children = getChildren (); 
      while ( children.hasMoreElements () )
       { 
        CATDialog child = (CATDialog) children.nextElement();
        if ( child != _buttons )
         {
          if ( child.getName ().Equals ( _position ) )
           {
            islast = true;
            if ( first ) isfirst = true;
           }
          else
           {
            islast = false;
            if ( first ) isfirst = false;
           }
          first = false;
         }
       }

      _previous.setTitle ( "< Previous" );
      // A single-page wizard gets both a Finish button and a hidden Previous.
      if ( islast ) _next.setTitle ( "Finish" );
      else _next.setTitle ( "Next >" );

      if ( isfirst ) _previous.setVisibility ( false );
      else _previous.setVisibility ( true );

      // Sent after titles and visibility are updated, so receivers see the buttons for the new
      // position.
      sendNotification ( com.quavanex.catjdialog.CATPrivate._refreshWizard );
     }

    /// <summary>
    /// Moves to whatever child follows the current page; when the current page is the last child,
    /// nothing changes.
    /// </summary>
    public virtual void moveNext ()
     {
      // getPosition may first select the first page if no position is set yet.
      CATDialog current = getChild ( getPosition () );   
      java.util.Enumeration children = getChildren ();
      while ( children.hasMoreElements () ) 
       {
        CATDialog child = (CATDialog) children.nextElement();
        if ( child == current )
         {
          if ( children.hasMoreElements () ) setPosition ( ((CATDialog)children.nextElement()).getName () );
          break;
         }
       }
     }

    /// <summary>
    /// Remembers the last non-button child seen before reaching the current page and moves there.
    /// On the first page, previous is still null, so setPosition(null) clears the position, and the
    /// next getPosition call falls back to the first page.
    /// </summary>
    public virtual void movePrevious ()
     {
      CATDialog current = getChild ( getPosition () );   
      string previous = null;
      java.util.Enumeration children = getChildren ();
      while ( children.hasMoreElements () ) 
       {
        CATDialog child = (CATDialog) children.nextElement();
        if ( child == current )
         {
          setPosition ( previous );
          break;
         }
        if ( child != _buttons ) previous = child.getName ();
       }
     }

    public virtual CATNotification getPreviousNotification ( )
     {
      return _notifPrevious;
     }

    public virtual CATNotification getNextNotification ( )
     {
      return _notifNext;
     }

    public virtual CATNotification getCancelNotification ( )
     {
      return _notifCancel;
     }

    /// <summary>
    /// iData is the wizard notification registered for the pressed button in the constructor;
    /// re-sending it from the wizard lets listeners attach to the wizard rather than to the private
    /// buttons.
    /// </summary>
    public virtual void _internalOnButton ( CATDialog iDialog , CATNotification iNotification , object iData )
     {
       sendNotification ( (CATNotification) iData );	
     }
  
  /// <summary>
  /// Nothing is saved, so the current position is not carried through this save/restore pair.
  /// </summary>
  public override object saveState () {
	return null;
  }
  
  public override void restoreState ( object iState ) {
  }  
  }
}
