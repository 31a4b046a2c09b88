/*
 * Hookup notification tagged with a viewer ID; two are equal when their IDs match, whatever object
 * each one carries.
 */
using System;
using static com.ms.vjsharp.lang.StringImpl;
namespace  com.quavanex.catjdialog
{

    public class CATViewerNotification : CATHookupNotification
    {
	private String  id ;

public CATViewerNotification(Object iObject , String viewerId):base(iObject)
	  {
		id = viewerId;
	  }

	public override bool Equals(Object iObject)
	  {
		if ( ( iObject != null ) && ( iObject is CATViewerNotification ) )
		  {
			CATViewerNotification other = (CATViewerNotification)iObject;
			return equals( other.id, id );
		  }
		return false;
	  }
    }
}
