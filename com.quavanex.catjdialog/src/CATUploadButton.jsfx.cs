/*
 * Button that, when activated, registers itself with the upload servlet and stacks an upload box
 * carrying its path and, optionally, its accepted extensions. When the upload finishes, uploadDone
 * records the call if recording is active and stores the source name. It then closes the target,
 * unregisters, unstacks the box if this button stacked it, and sends one shared UploadDone
 * notification. Under replay, _internalUploadDone first copies the recorded input file into the
 * target stream. The _stack flag links activation to completion.
 */
namespace com.quavanex.catjdialog
{
using System;




public partial class CATUploadButton : com.quavanex.catjdialog.CATButton , com.quavanex.catjsystem.CATIUploader
{
	/// <summary>
	/// Set on activation and cleared after unstacking, so uploadDone only unstacks a box this
	/// button pushed.
	/// </summary>
	private bool _stack = false;
	private String _filename;
	private String[] _acceptedExtensions;
	private java.io.OutputStream _stream = null;
	private String _source = null;
	/// <summary>
	/// Static, so every instance sends and returns the same notification.
	/// </summary>
	private static com.quavanex.catjdialog.CATNotification _uploadDone = new CATNotification("UploadDone");
	public CATUploadButton(com.quavanex.catjdialog.CATDialog iDialog, String iName) : 
		base(iDialog, iName)
	{
		// Routes every button activation to _internalOnUpload by method name.
		addCallback(getButtonActivatedNotification(),this, "_internalOnUpload", null);
	}
	public virtual void _internalOnUpload(com.quavanex.catjdialog.CATDialog iDialog, com.quavanex.catjdialog.CATNotification iNotification, Object iData)
	{
		com.quavanex.catjsystem.CATUploadServlet.register(this);
		// Without extensions the argument is just the path; with {"txt","csv"} and path p it
		// becomes "$txt;csv$p".
		if (null == _acceptedExtensions)
		    com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(this).stack("UploadBox", getID(this));
		else
		    com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(this).stack("UploadBox", ("$"+getAcceptedExtensionsList()+"$"+getID(this)));
		_stack = true;
	}
	public virtual void setTarget(String iFileName)
	{
		_filename = iFileName;
	}
	public virtual String getTarget()
	{
		return _filename;
	}
	public virtual void setAcceptedExtensions(String[] iAcceptedExt)
	{
		_acceptedExtensions = iAcceptedExt;
	}
	public virtual String[] getAcceptedExtensions()
	{
		return _acceptedExtensions;
	}
	public virtual void setTargetStream(java.io.OutputStream iStream)
	{
		_stream = iStream;
	}
	public virtual java.io.OutputStream getTargetStream()
	{
		return _stream;
	}
	public virtual String getSource()
	{
		return _source;
	}
	public virtual com.quavanex.catjdialog.CATNotification getUploadNotification()
	{
		return _uploadDone;
	}
	public virtual String getID(Object iSource)
	{
		return getPath();
	}
	public virtual String getName(Object iSource)
	{
		return getTitle();
	}
	public virtual void uploadDone(String iSourceName, Object iSource)
	{
		// Records the completion as an UploadDone widget call with both arguments whenever record
		// support exists.
		if (null != getRecordSupport())
		{
			getRecordSupport().recordWidgetCall(this, "UploadDone", new Object [] {iSourceName, iSource});
		}
		_source = iSourceName;
		// The target is closed before unregistering and before listeners are notified.
		closeTarget();
		com.quavanex.catjsystem.CATUploadServlet.unregister(this);
		if (_stack)
		{
			com.quavanex.catjdialog.CATSessionManager sm = com.quavanex.catjdialog.CATSessionManager.getSessionManager(getSession());
			com.quavanex.catjdialog.CATDocumentManager dm = com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(this);
			dm.unstack();
			_stack = false;
		}

		sendNotification(_uploadDone);
	}
	public virtual void _internalUploadDone(String iSourceName, Object iSource)
	{
		if (null != getReplaySupport())
		{
			java.io.OutputStream tos = this.getTarget(null);
			java.io.InputStream fis;
			try
			{
				fis = getReplaySupport().readOdtInFile(iSourceName);
				}
			catch(java.io.FileNotFoundException)
			{
				getReplaySupport().printTrace("Error: input file '"
				+iSourceName+"' for UploadButton not found in ADL_ODT_IN ("
				+getReplaySupport().getenv("ADL_ODT_IN")+"). You must change it"
				+" to a relative filename (from ADL_ODT_IN).");
				// After the hint is traced, the original exception propagates and uploadDone is
				// not reached.
				throw;
			}
			int buffersize = 256;
			sbyte[] buffer = new sbyte[buffersize];
			int nBytes;			
			// Copies in 256-byte chunks until read returns zero or less; the input file is closed
			// even when a write fails.
			try
			{
				while ((nBytes = fis.read(buffer)) > 0)
				{
					tos.write(buffer, 0, nBytes);
				}
			}
			finally
			{
				fis.close();
			}
		}

		// Runs in both modes; without replay support nothing is copied first.
		uploadDone(iSourceName, iSource);
	}

	private String getAcceptedExtensionsList()
	{
	  	// Joins the extensions with semicolons: {"txt","csv"} gives "txt;csv", a single entry
	  	// gives itself, and an empty array gives an empty string.
	  	if (null==_acceptedExtensions) return "";
	  	java.lang.StringBuffer sb = new java.lang.StringBuffer();
	  	for (int i=0; i<_acceptedExtensions.Length; i++)
	  	{
	  		if (i>0) sb.append(";");
	  		sb.append(_acceptedExtensions[i]);
	  	}
	  	return sb.ToString();
	}
	public virtual void setSource(String iSourceName)
	{
		_source = iSourceName;
	}
} /* com.quavanex.catjdialog.CATUploadButton */
}
