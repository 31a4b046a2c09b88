/*
 * Describes one viewer: its display name, ID, type and whether it is the current one, fixed at
 * construction and read through getters.
 */
using System;
using com.ms.vjsharp.lang;
namespace  com.quavanex.catjdialog
{
    public class CATViewerDescriptor
    {
	/// <summary>
	/// Values for the type field; the constructor accepts any int.
	/// </summary>
	public const int TYPE_3D = 0;
	public const int TYPE_2D = 1;

	private string displayName;
	private string viewerID;
	private int type;
	private bool current ;

public CATViewerDescriptor(String iDisplayName, String iViewerID,
					 int iType, bool iCurrent)
	  {
		displayName = iDisplayName;
		viewerID = iViewerID;
		type = iType;
		current = iCurrent;

		// Each field is printed to standard output as the descriptor is built.
		java.lang.System.@out.println("   iDisplayName : "+displayName);
		java.lang.System.@out.println("   iID          : "+viewerID);
		java.lang.System.@out.println("   iType        : "+type);
		java.lang.System.@out.println("   iCurrent     : "+(current ? "true" : "false"));
	  }

public virtual String getDisplayName()
	  {
		return displayName;
	  }
public virtual String getViewerID()
	  {
		return viewerID;
	  }
public virtual int getType()
	  {
		return type;
	  }
public virtual bool isCurrent()
	  {
		return current;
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
