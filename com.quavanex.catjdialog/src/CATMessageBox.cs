/*
 * A message box dialog that shows a title, a details text and a severity icon. setTitle and
 * setDetails delegate to the _messageBox and _Details widgets rather than keeping the text in
 * fields of their own.
 */
namespace com.quavanex.catjdialog
{
	using System;
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/quavanex/catjdialog/CATITitleDialog;")]
	public class CATMessageBox : CATUserDialog, CATITitleDialog
    {
        #region Fields

        public const int INFO    = 0;
        public const int WARNING = 1;
        public const int ERROR   = 2;


        public CATDialogBox _messageBox;
        public CATLabel _Details;
        public CATLabel _Image;

        private int _severity;

        #endregion

        #region Public Interface

        public CATMessageBox(CATDialog iParent, String iName) : base(iParent, iName, "MessageBox")
        {
            _severity = INFO;                
        }
		
		public CATMessageBox()
		{
			_severity = INFO;
		}
		
		public  virtual  void  onClose(CATDialog iDialog, CATNotification iNotification, System.Object iData)
		{
			// Closing pops this dialog off its document manager's stack.
			CATDocumentManager.getDocumentManager(iDialog).unstack();
		}
		
		public virtual  void  setTitle(System.String iTitle)
		{
			_messageBox.setTitle(iTitle);
		}
		
		public override  System.String getTitle()
		{
			return _messageBox.getTitle();
		}

		public  virtual  void  setDetails(System.String iDetails)
		{
			_Details.setTitle(iDetails);
		}
		
		public  virtual  System.String getDetails()
		{
			return _Details.getTitle();
		}

		public virtual  int  getSeverity()
		{
			return _severity;
		}
		
		public virtual  void  setSeverity(int iSeverity)
		{
			_severity = iSeverity;
			// The severity picks the large icon. Any value other than the three constants falls
			// back to the info icon, while _severity keeps the raw value.
			switch (_severity)
			{
				
				case INFO: 
					_Image.setImage("I_Msg_Info_Big.gif");
					break;
				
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
			// The image label is left with no text.
			_Image.setTitle(null);
		}
		#endregion
	}
}
