namespace com.quavanex.catjdialog
{
using System;

public partial class CATUploadButton
{
	/// <summary>
	/// The file opened by getTarget for the target file name; uploadDone closes it.
	/// </summary>
	private java.io.OutputStream _fileStream = null;

	/// <summary>
	/// Where the uploaded bytes go: the target stream when one is set, otherwise a new file at
	/// the target file name, otherwise nowhere (null).
	/// </summary>
	public virtual java.io.OutputStream getTarget(Object iSource)
	{
		if (_stream != null)
			return _stream;
		if (_filename == null)
			return null;
		closeTarget();
		_fileStream = new java.io.FileOutputStream(_filename);
		return _fileStream;
	}

	private void closeTarget()
	{
		if (_fileStream == null)
			return;
		_fileStream.close();
		_fileStream = null;
	}
} /* com.quavanex.catjdialog.CATUploadButton */
}
