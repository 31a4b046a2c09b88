using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{

public class CATErrorBox
    : CATUserDialog
{

  /// <summary>
  /// Severity values also form the title key, so ERROR looks up "Sev2".
  /// </summary>
  public const int INFO    = 0;
  public const int WARNING = 1;
  public const int ERROR   = 2;

  /** Dialog main container */
  public CATDialogBox               _MessageBox;
  /** Container for main text */
  public CATWebPartFrame            _TextContainer;
  /** Container for more details text */
  public CATWebPartFrame            _MoreContainer;
  /** Main image */
  public CATLabel                   _Image;
  /** Show more/less toggle button */
  public CATButton                  _MoreOrLess;

  /** Concerned application (locale) */
  private String                    _application;
  /** Error severity */
  private int                       _severity;
  /** The error to display */
  private CATError                  _topError;
  /** More already filled */
  private bool                      _filledMore;
  /** Last title level */
  private static int                _titleLevel;
        
  /**
   * Constructor
   */
  public CATErrorBox (CATDialog iParent,String  iName) 
    : base(iParent , iName, "ErrorBox")
  { 
    _severity = INFO;
  }
        
  /**
   * Constructor 
   */
  public CATErrorBox () 
  {
    _severity = INFO;
  }

  /**
   * Constructor
   */
  public CATErrorBox (CATDialog iParent,
                      String    iName, 
                      String    dlgName) 
    : base(iParent , iName, dlgName)
  { 
    _severity = INFO;
  }
        
  /** Gets the severity */
  public virtual int getSeverity()
  { return _severity; }
  
  /** Set the error to be displayed */
  public virtual void setError(CATError iError,String iApplication,int iSeverity)
  {
    /* keep error in reference and documentations */
    _topError    = iError;
    // A null application defaults to "JSystem".
    _application = (iApplication==null)?"JSystem":iApplication;
    /* retreive title, image, etc.. in function of the message type */
    _severity    = iSeverity;
    // Any value other than WARNING or ERROR shows the info image.
    switch (_severity)
    {
      case WARNING:
        _Image.setImage("I_Msg_Warning_Big.gif");
        break;
      case ERROR:
        _Image.setImage("I_Msg_Error_Big.gif");
        break;
     default:
        _Image.setImage("I_Msg_Info_Big.gif");
        break;
    }
    _Image.setTitle(null);
    _MoreOrLess.setVisibility(false);
    
    // The details zone starts hidden; with a cause, "More" shows it and fills it once.
    _MoreContainer.setVisibility(false);
    if (_topError.getFatherError()!=null)
    {
     _MoreOrLess.setTitle(_MessageBox.getNLS("More","More"));
     _MoreOrLess.setVisibility(true);
    }
    
    String title = _MessageBox.getNLS("Sev"+_severity,"Severity "+_severity);
    _MessageBox.setTitle(title);


    CATFrame  frame = new CATFrame(_TextContainer,"F");
    // The top error starts at row 0 of the main text. Its causes go to the details zone.
    displayError(_topError,frame,0);
  }
  
  

  
  /** Displays an error recursively. */
  private int displayError(java.lang.Throwable curErr,CATFrame frame,int i)
  {
    // Returns the next free row. The first error takes rows 0 and 1 and returns 2. A later one
    // adds a spacer at 2, title 3, text 4 and returns 5.
    String            eType = null;
    String            eMessage   = null;
  
    if (curErr is CATError) // Is a CATError
    {
  
      CATError                  e = (CATError)curErr;
  
      eType = e.getComponent()+" - "+e.getMsgId();
      eMessage    = e.getNLSMessage(_MoreContainer.getSession());

      // Only the local copy advances. Callers walk the cause chain themselves.
      curErr = e.getFatherError();
    }
    else // Is a Java exception
    {
      eType = curErr.GetType().FullName;
      eMessage   = curErr.getMessage();

      // A non-CATError has no father error, so the chain stops at it.
      curErr = null;
    }
    
    if (i!=0)
    {
      // Labels are named after their row so names stay unique within the frame.
      CATLabel L1 = new CATLabel (frame,"L"+i);
      L1.setTitle(" ");
      frame.setConstraints(L1,new GC(0,i,1,1,1,0));
      i++;
    }
  
    CATLabel L0 = new CATLabel (frame,"L"+i);
    L0.setTitle(eType);
    L0.setLevel(_titleLevel);
    frame.setConstraints(L0,new GC(0,i,1,1,1,0));
    i++;
  
    if (eMessage==null)
      eMessage = _MessageBox.getNLS("NoMessage","No message.");
    
    CATLabel L2 = new CATLongText (frame,"L"+i);
    L2.setTitle(eMessage);
    frame.setConstraints(L2,new GC(0,i,1,1,1,0));
    i++;
    return i;
  }
  
  /** Fill the "more" zone */
  private void fillMoreZone( )
  {
    if (_topError==null) return;
    /* get cause recurencely */
    java.lang.Throwable curErr    = _topError.getFatherError();
    int           i         = 0;
    CATFrame      frame = new CATFrame(_MoreContainer,"F");

    // Follows father errors until one is null or is not a CATError.
    while(curErr != null)
    {
      i = displayError(curErr,frame,i);
    
      if (curErr is CATError) // The error is a Cat error ?
        curErr = ((CATError)curErr).getFatherError();
      else 
        curErr = null;
    }
  }
 

  /** Callback OnClose */
  public virtual void _internalOnClose (CATDialog iDialog, CATNotification iNotification, Object iData)
  {
    CATDocumentManager mgr = CATDocumentManager.getDocumentManager(iDialog);
    mgr.unstack();
  }

  /** Callback OnMoreOrLess */
  public virtual void _internalOnMoreOrLess (CATDialog iDialog, CATNotification iNotification, Object iData)
  {
      if (_MoreContainer.getVisibility())
      {
        _MoreContainer.setVisibility(false);
        _MoreOrLess.setTitle(_MessageBox.getNLS("More","More"));
      }
      else
      {
        _MoreContainer.setVisibility(true);
        _MoreOrLess.setTitle(_MessageBox.getNLS("Less","Less"));
        // The details zone is filled on the first expand only.
        if (_filledMore==false)
        {
          fillMoreZone();
          _filledMore = true;
        }
      }
  }
  
} // CATErrorBox

}
