using System;
namespace com.quavanex.catjdialog
{
	
	/// <summary>CATFocus is the control giving the focus to another control. To do so
	/// you have to create an instance of CATFocus in a <b>non</b> user-made
	/// container. You can set the "value" of this control a "container id",
	/// such value helps you to identify the kind of the container considered
	/// as the ODT layout root while giving it the focus.
	/// </summary>
	public class CATFocus : CATDialog
	{
		/// <summary>
		/// This class adds no state or behavior of its own; everything it does comes from
		/// CATDialog.
		/// </summary>
		public CATFocus(CATDialog iParent, System.String iName):base(iParent, iName)
		{
		}
	}
}
