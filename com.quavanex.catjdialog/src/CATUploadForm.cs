/*
 * Button that carries an upload ID and the accepted file extensions, both set by CATUploadBox; the
 * array is kept by reference, not copied.
 */
using System;
namespace  com.quavanex.catjdialog
{

public class CATUploadForm:CATButton
  {
	public String    _id;
	public String[]  _acceptedExtensions;

	public CATUploadForm(CATDialog iDialog,String iName):base(iDialog,iName)
	  {
	  }

public virtual void setID(String iID)
	  {
		_id = iID;
	  }

public virtual String getID()
	  {
		return _id;
	  }

public virtual void setAcceptedExtensions(String[] iAcceptedExt)
	  {
		_acceptedExtensions = iAcceptedExt;
	  }

public virtual String[] getAcceptedExtensions()
	  {
		return _acceptedExtensions;
	  }
}
}
