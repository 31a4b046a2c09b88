/*
 * Subclasses CATComboBox without adding anything; the constructor only forwards its dialog and
 * name.
 */
using System;
using System.Runtime.CompilerServices;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
	public class CATNativeComboBox : CATComboBox
	{
		public CATNativeComboBox(CATDialog iDialog, System.String iName)
			: base(iDialog, iName)
		{
		}
	}
}
