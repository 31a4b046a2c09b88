/*
 * Holds a request for a viewer: the documents, scripts, an action type and a target viewer ID, set
 * once by a constructor and read through getters.
 */
using System;
using com.ms.vjsharp.lang;
namespace  com.quavanex.catjdialog
{

public class CATViewerAction
  {
	/// <summary>
	/// Values for the type; the constructors store any int without checking it.
	/// </summary>
	public const int OPEN_IN_3D = 0;
	public const int OPEN_IN_2D = 1;
	public const int ADD_IN = 2;

	private  string[]  docs;
	private  string viewerID ;
	private  int type ;
	private  string[] scripts ;

    public  CATViewerAction(string[] iDocs, string[] scripts, int iType)
	  {
		this.docs = iDocs;
		this.type = iType;
		// Without an ID argument the viewer ID is the empty string, not null.
		this.viewerID = "";
		this.scripts = scripts;
	  }

	public CATViewerAction(string[] iDocs, string[] scripts, int iType, String iViewerID)
	  {
		this.docs = iDocs;
		this.type = iType;
		this.viewerID = iViewerID;
		this.scripts = scripts;
	  }


	public virtual string[] getDocuments()
	  {
		return this.docs;
	  }

	public virtual int getType()
	  {
		return this.type;
	  }

	public virtual string getViewerID()
	  {
		return this.viewerID;
	  }

    public virtual string[] getScripts()
      {
          return this.scripts;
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
