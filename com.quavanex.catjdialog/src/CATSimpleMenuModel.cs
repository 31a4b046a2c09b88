/*
 * A flat menu model built from a fixed list of command ids. No item is a submenu or checkbox, and
 * labels come from the dialog's NLS lookup with the id itself as fallback. getItems returns that
 * same list whatever id or context is asked for.
 */
using System;
using java.util;

namespace com.quavanex.catjdialog
{
	public class CATSimpleMenuModel :
		CATMenuModel
	{
		private Vector _commands;

		private CATDialog _dialog;

		public CATSimpleMenuModel(CATDialog iDialog, System.String[] iCommands)
		{
			_dialog = iDialog;
			_commands = new Vector(iCommands.Length);
			for (int i = 0; i < iCommands.Length; i++)
			{
				_commands.addElement(iCommands[i]);
			}
		}

		public virtual bool isSubMenu(System.String iCommandID, System.Object iContext)
		{
			return false;
		}

		public virtual bool isCheckBox(System.String iCommandID, System.Object iContext)
		{
			return false;
		}

		public virtual bool isChecked(System.String iCommandID, System.Object iContext)
		{
			return false;
		}

		/// <summary>
		/// Only the RemoveRole command, matched case-insensitively and shown on a table context,
		/// gets an icon; every other item has none.
		/// </summary>
		public virtual System.String getItemIcon(System.String iCommandID, System.Object iContext)
		{
            if (string.Equals(iCommandID, "RemoveRole", StringComparison.OrdinalIgnoreCase) && iContext is CATTable)
			{
				return "icons/small/I_CMD_lcadelete.gif";
			}

			return null;
		}

		public virtual System.String getItemLabel(System.String iCommandID, System.Object iContext)
		{
			return _dialog.getNLS(iCommandID, iCommandID);
		}

		public virtual Enumeration getItems(System.String iCommandID, System.Object iContext)
		{
			return _commands.elements();
		}
	}
}
