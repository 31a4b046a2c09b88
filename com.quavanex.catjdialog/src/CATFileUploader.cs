using System;
namespace com.quavanex.catjdialog
{
	using JavaThrownExceptions = com.ms.vjsharp.cor.JavaThrownExceptions;
	using java.io;
	
	/// <summary>The CATFileUploader class is a column control allowing to browse the
	/// filesystem of the client machine and requesting to send a file to the
	/// application. This file will then be saved in the HOME/input_files
	/// directory, waiting for the command to be launched. When successfully
	/// uploaded, the server issues a 'Notify' to allow application code to
	/// know when the upload operation is terminated. The uploaded file will
	/// actually be deleted when this notification is sent.
	/// <p>
	/// A column of CATFileUploader is specially adapted to the dialog
	/// <i>Import From File</i>. This special property can be obtained
	/// calling the method 'CATViewer.setImportFromFileDialog'.
	/// </summary>
	public class CATFileUploader : CATDialog
	{
		/// <summary>Notification send when the client have finished uploading a
		/// file. This notification must be defined in the CATCommandHeader
		/// of your command and should be call with a CATIObserver object
		/// which implements the CATIUploadNotification interface. <p>
		/// Example of Notify declaration in the command header:
		/// <pre>
		/// Notify( <i>CATFileUploaderName</i> -> UploadNotification )
		/// </pre>
		/// </summary>
		public class UploadNotification : CATNotification, CATIUploadNotification
		{
			/// <summary>
			/// Back-reference to the uploader that owns this notification; it is set once, in the
			/// constructor.
			/// </summary>
			private CATFileUploader _uploader;
			public UploadNotification(CATFileUploader iUploader, System.String description):base(description)
			{
				_uploader = iUploader;
			}
			/// <summary>Returns the information about the uploaded file.
			/// </summary>
			/// <returns>An object of type CATIUploadSupport.
			/// </returns>
			public virtual CATIUploadSupport getUploadSupport()
			{
				return this._uploadsupport;
			}
			
			public CATIUploadSupport _uploadsupport;
		}
		
		private UploadNotification _uploadNotif;
		private System.String _fileName = null;
		private System.String _tooltip = null;
		/// <summary>
		/// This is the minimal text field width in characters. It stays 30 unless setWidth changes
		/// it.
		/// </summary>
		private int _width = 30;
		private bool _enable = true;
		
		public CATFileUploader(CATDialog iDialog, System.String iName):base(iDialog, iName)
		{
			// One notification instance is created per uploader and reused for every upload.
			// getUploadNotification always returns this same object.
			_uploadNotif = new UploadNotification(this, "Upload Notification");
			_fileName = null;
			_tooltip = null;
			_width = 30;
			_enable = true;
			
			// The tooltip starts from the NLS 'Tooltip' key, with null passed to getNLS as the
			// fallback value.
			this._tooltip = getNLS("Tooltip", null);
		}
		/// <summary>Returns the CATNotification informing widow of file upload.
		/// </summary>
		/// <returns>A CATNotification object.
		/// </returns>
		public virtual CATNotification getUploadNotification()
		{
			return _uploadNotif;
		}
		
		public virtual void  proceedWithUpload()
		{
			// This only sets a volatile flag on the session; no data is transferred here.
			getSession().setVolatileProperty("CATJDialog_DoUpload", "true");
		}
		/// <summary>Returns the file name for replay mode.
		/// </summary>
		/// <returns>A string containing the precise filename of the file uploaded.
		/// </returns>
		public virtual System.String getFileName()
		{
			return _fileName;
		}
		/// <summary>Determines whether the File Uploader is enabled or disabled.
		/// </summary>
		/// <returns>
		/// <dl>
		/// <dt>true</dt>
		/// <dd>the CATFileUploader is enabled.</dd>
		/// <dt>false</dt>
		/// <dd>the CATFileUploader is disabled.</dd>
		/// </dl>
		/// </returns>
		public virtual bool getEnable()
		{
			return _enable;
		}
		/// <summary>Sets whether the File Uploader is enabled or disabled.
		/// </summary>
		/// <param name="iEnable">
		/// <dl>
		/// <dt>true</dt>
		/// <dd>the CATFileUploader is enabled.</dd>
		/// <dt>false</dt>
		/// <dd>the CATFileUploader is disabled.</dd>
		/// </param>
		public virtual void  setEnable(bool iEnable)
		{
			_enable = iEnable;
		}
		/// <summary>Returns the minimal size of the File Uploader
		/// </summary>
		/// <returns>An integer corresponding to the minimal size of the text field
		///</returns>
		public virtual int getWidth()
		{
			return _width;
		}
		/// <summary>Sets the minimal width of the File Uploader text field.
		/// This is the minimal size in characters of the text field displayed in
		/// the File Uploader. By default if this method is not called, the minimal
		/// width of a File Uploader is 30 characters.
		/// </summary>
		/// <param name="iWidth">Minimal width in characters to display in the File Uploaders
		/// text field.
		/// </param>
		public virtual void  setWidth(int iWidth)
		{
			_width = iWidth;
		}
		/// <summary>Returns the File Uploader tooltip. By default ODT look for a
		/// 'Tooltip' key in the .nls file and display its value when resource
		/// 'Tooltip' was not initialized.
		/// </summary>
		/// <returns>String containing the tooltip.
		/// </returns>
		public virtual System.String getTooltip()
		{
			return _tooltip;
		}
		/// <summary>Sets the tooltip for the File Uploader. This tooltip is displayed
		/// whenever your pointer is on the text field located in the File Uploader.
		/// </summary>
		/// <param name="iTooltip">String containing the tooltip to be be displayed.
		/// </param>
		public virtual void  setTooltip(System.String iTooltip)
		{
			_tooltip = iTooltip;
		}
		// PRIVATE
		public virtual bool _internalSetFileName(CATNotificationList iNotifications, System.String iFileName)
		{
			// Whitespace-only names become null, so getFileName never returns an empty or padded
			// string.
			if (iFileName != null)
			{
				// Remove leading and trailing spaces
				iFileName = iFileName.Trim();
				// If empty, set to null
				if (iFileName.Length == 0)
					iFileName = null;
			}
			
			_fileName = iFileName;
			
			// The trimmed value is recorded, not the raw argument. Recording needs both a
			// notification list and record support.
			if (iNotifications != null && getRecordSupport() != null)
				getRecordSupport().addEvent(this, "SetFileName", new System.Object[]{iFileName});
			return true;
		}
		
		[JavaThrownExceptions("1;java/io/FileNotFoundException;")]
		public virtual bool _internalReplayUpload(System.String iOrigFileName, System.String iOrigFileContentType, bool iInvalid, System.String iCopyFileName)
		{
			// Open the copied file for reading. Note that the copied
			// file may not be in the input directory when the reply
			// code is called.
			java.io.InputStream stream = null;
			// An invalid upload opens no file; ReplayUploadSupport then supplies an empty stream
			// in its place.
			if (!iInvalid)
			{
				try
				{
					stream = getReplaySupport().readOdtInFile(iCopyFileName);
				}
			    catch (java.io.FileNotFoundException e)
				{
					java.io.FileNotFoundException re = e;
					// The trace shows where the copy was looked for, then the same exception is
					// rethrown to the caller.
					getReplaySupport().printTrace("Error: input file '" + iCopyFileName + "' for CATFileUploader not found in ADL_ODT_IN (" + getReplaySupport().getenv("ADL_ODT_IN") + "). You must change it to a relative filename (from ADL_ODT_IN).");
					throw re;
				}
			}
			
			CATIUploadSupport uploadSupport = new ReplayUploadSupport(iOrigFileName, iOrigFileContentType, iInvalid, stream);
			return _internalUpload(uploadSupport);
		}
		
		/// <summary>Hands an uploaded file to the application: the upload notification carries it.
		/// </summary>
		public virtual bool _internalUpload(CATIUploadSupport iUploadSupport)
		{
			_uploadNotif._uploadsupport = iUploadSupport;
			sendNotification(_uploadNotif);
			return true;
		}
		
		/// <summary>
		/// This upload source is used during replay. It returns the recorded name, content type and
		/// validity flag, and the stream opened from the copied file.
		/// </summary>
		private class ReplayUploadSupport:CATIUploadSupport
		{
			private System.String _fileName;
			private System.String _fileContentType;
			private bool _invalid;
			private java.io.InputStream _fileInput;
			
			public ReplayUploadSupport(System.String iOrigFileName, System.String iOrigFileContentType, bool iInvalid, java.io.InputStream iFileInput)
			{
				_fileName = iOrigFileName;
				_fileContentType = iOrigFileContentType;
				_invalid = iInvalid;
				// A null stream is replaced by an empty one, so getFileInputStream never returns
				// null.
				if (iFileInput == null)
					this._fileInput = new java.io.ByteArrayInputStream(new sbyte[0]);
				else
					_fileInput = iFileInput;
			}
			public virtual System.String getFileContentType()
			{
				return _fileContentType;
			}
			public virtual java.io.InputStream getFileInputStream()
			{
				return _fileInput;
			}
			public virtual System.String getFileName()
			{
				return _fileName;
			}
			public virtual bool looksLikeAnInvalidFile()
			{
				return _invalid;
			}
		}
	}
}
