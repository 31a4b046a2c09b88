/*
 * Translates a tag through the dialog's NLS lookup. The key is prefix.tag when a prefix is set,
 * and the bare tag is the fallback text.
 */
using System;

namespace com.quavanex.catjdialog
{
	public class CATSimpleTranslator : CATITranslator
	{
		private System.String _prefix;

		public CATSimpleTranslator(System.String iPrefix)
		{
			_prefix = iPrefix;
		}

		public virtual System.String translate(CATDialog iDialog, System.String iTag)
		{
			return iDialog.getNLS((_prefix != null) ? (_prefix + "." + iTag) : iTag, iTag);
		}
	}
}
