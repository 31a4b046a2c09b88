/*
 * A hookup notification whose payload, when it is a string, is read back as its message; any other
 * payload gives null.
 */
namespace com.quavanex.catjdialog
{
	using System;

	using com.ms.vjsharp.lang;
	
	public class CATOuterNotification : CATHookupNotification
	{
		public CATOuterNotification(System.String iMessage) : base(iMessage)
		{
		}
		
		public virtual System.String getMessage()
		{
			if (getObject() == null || !(getObject() is System.String)) return null;
			return (System.String) getObject();
		}
		
		public override System.String ToString()
		{
			return "CATOuterNotification: " + getObject();
		}
	}
}
