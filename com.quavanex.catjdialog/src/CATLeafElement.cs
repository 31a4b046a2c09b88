using System;

namespace com.quavanex.catjdialog
{
	/// <summary>
	/// Base of the widgets that hold no child widget.
	/// </summary>
	public abstract class CATLeafElement : CATDialog
	{
		public CATLeafElement(CATDialog iParent, String iName) : base(iParent, iName)
		{
		}

		public override bool _supportsChildren()
		{
			return false;
		}
	}
}
