/*
 * Dialog handler for an upload form. On a document change it reads the form's document string and
 * sets the form's ID; with a "$ext;ext$id" string it also sets the accepted extensions and the
 * label prompt. Closing unstacks the dialog's document manager.
 */
using System;
using com.ms.vjsharp.lang;
using static com.ms.vjsharp.lang.StringImpl;

namespace  com.quavanex.catjdialog
{

using java.util;

public class CATUploadBox
  {
	public  CATUploadForm   _UploadForm;
	public  CATLabel        _Label1;
	public  CATFrame        _Frm;

public virtual  void onDocumentChanged(CATDialog iDialog,CATNotification iNotification,Object iData)
	  {
		String document = CATDocumentManager.getDocument(_UploadForm);
		if (document == null) return;
		if (startsWith(document,"$"))
		  {
			// Example: "$pdf;doc$abc" gives ID "abc", extensions {"pdf","doc"} and a title ending
			// "pdf, doc"; "$abc", with no second '$', sets ID "abc" and leaves the extensions and
			// label unchanged.
			int i = indexOf(document,"$",1);
			if (i < 0) { _UploadForm.setID(substring(document,1)); return; }
			_UploadForm.setID(substring(document,i+1));
			String extensions = substring(document,1,i);
			StringTokenizer st = new StringTokenizer(extensions,";");
			String[] acceptedExtensions = new String[st.countTokens()];
			java.lang.StringBuffer buffer = new java.lang.StringBuffer();
			int k=0;
			while (st.hasMoreTokens())
			  {
				acceptedExtensions[k] = st.nextToken();
				if (k>0) buffer.append(", ");
				buffer.append(acceptedExtensions[k]);
				k++;
			  }
			_UploadForm.setAcceptedExtensions(acceptedExtensions);
			_Label1.setTitle(_Label1.getNLS("SelectWithExt","Select a file with extension: ")+buffer.ToString());
		  }
		else _UploadForm.setID(document);
	  }

public virtual  void onClose(CATDialog iDialog,CATNotification iNotification,Object iData)
	  {
		CATDocumentManager.getDocumentManager(iDialog).unstack();
	  }

public virtual Object MemberwiseClone()
{
	ObjectImpl.clone(this);
	return base.MemberwiseClone();
}

public override string ToString()
{return ObjectImpl.jloToString(this);}

}
}
