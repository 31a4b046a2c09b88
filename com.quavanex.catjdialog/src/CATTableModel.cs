/*
 * Adapter that exposes a row-indexed model through the string-keyed CATKeyTableModel API. Keys are
 * decimal row numbers, and each key-based getter parses the key back to an int and forwards to the
 * row-based method. Optional features are detected at runtime by testing whether the instance is
 * also a CATTableModelTypeEx, CATTableModelTypeEx2 or CATTableModelTypeExCollab; otherwise fixed
 * defaults apply.
 */
using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
	[Obsolete]
	public abstract class CATTableModel : CATKeyTableModel
	{
		public abstract System.String getCell(int iRow, int iColumn);


		public abstract int getRowCount();

		public override System.String getCell(System.String iKey, int iColumn)
		{
			// Int32.Parse throws on keys that are not plain integers, so keys must come from
			// getKeys.
			return getCell(Int32.Parse(iKey), iColumn);
		}

		/// <summary>
		/// Fills the whole array with consecutive row numbers starting at iFirst; for example,
		/// iFirst 5 and length 3 give "5", "6", "7". The array length, not the row count, bounds
		/// the loop.
		/// </summary>
		public override void getKeys(int iFirst, System.String[] oKey)
		{
			for (int c = 0; c < oKey.Length; c++)
			{
				oKey[c] = ("" + (c + iFirst));
			}
		}

		public override int getKeyCount()
		{
			// Activates the model on the current session before asking the subclass for its row
			// count.
			activate(CATSession.getCurrentSession());
			return getRowCount();
		}

		public override int getLevel(System.String iKey, int iColumn)
		{
			return getLevel(Int32.Parse(iKey), iColumn);
		}

		public virtual int getLevel(int iRow, int iColumn)
		{
			return 0;
		}

		public override int getType(System.String iKey, int iColumn)
		{
			if (this is CATTableModelTypeEx)
			{
				return ((CATTableModelTypeEx)this).getType(Int32.Parse(iKey), iColumn);
			}

			return 0;
		}

		public override bool getState(System.String iKey, int iColumn)
		{
			if (this is CATTableModelTypeEx)
			{
				return ((CATTableModelTypeEx)this).getCheck(Int32.Parse(iKey), iColumn);
			}

			return false;
		}

		public override System.String getImage(System.String iKey, int iColumn)
		{
			if (this is CATTableModelTypeEx)
			{
				return ((CATTableModelTypeEx)this).getImage(Int32.Parse(iKey), iColumn);
			}

			return null;
		}

		public override System.String getLink(System.String iKey, int iColumn)
		{
			if (this is CATTableModelTypeEx)
			{
				return ((CATTableModelTypeEx)this).getLink(Int32.Parse(iKey), iColumn);
			}

			return null;
		}

		/// <summary>
		/// Cells count as enabled when the subclass provides no enable support.
		/// </summary>
		public override bool getEnable(System.String iKey, int iColumn)
		{
			if (this is CATTableModelTypeEx2)
			{
				return ((CATTableModelTypeEx2)this).getEnable(Int32.Parse(iKey), iColumn);
			}

			return true;
		}

		public override bool isALiveName(System.String iKey, int iColumn)
		{
			if (this is CATTableModelTypeExCollab)
			{
				return ((CATTableModelTypeExCollab)this).isALiveName(Int32.Parse(iKey), iColumn);
			}

			return false;
		}

		public override int getRenderType(System.String iKey, int iColumn)
		{
			if (this is CATTableModelTypeExCollab)
			{
				return ((CATTableModelTypeExCollab)this).getRenderType(Int32.Parse(iKey), iColumn);
			}

			return 0;
		}
	}
}
