using System;
using java.lang;
using java.util;
using com.ms.vjsharp;

namespace com.quavanex.catjdialog.odt {

	/**
	 * Table row nb driver.
	 *
	 * @version 1.0.0
	 */
	public class CATTableRowNbDriver : CATIKeyRecordDriver
	{
		/**
		 * Returns for an array of row nb key corresponding Integer objects.
		 */
		public virtual object[] getCriteriasFromKeys(String[] iArgs, CATDialog iDialog, String[] iKeys) /*throws Exception*/
		{
			// Maps each key to its row index in the table's key model. Returns null if any key is
			// missing or there is no model, and an empty array for no keys.
			CATKeyTableModel model = ((CATTable)iDialog).getKeyModel();
			if (model == null) return null;
			
			Integer[] criterias = new Integer[iKeys.Length];
			
			if (iKeys.Length == 0) return criterias;
			
			int keyCount = model.getKeyCount();
			
			String[] allKeys = new String[keyCount];
			
			model.getKeys(0, allKeys);
			
			Hashtable rowOfKey = new Hashtable(keyCount);
			
			for (int i=0;i < allKeys.Length  ; i++)
				rowOfKey.put(allKeys[i], new Integer(i));
			
			for (int i=0; i<iKeys.Length; i++)
			{
				criterias[i] = (Integer)rowOfKey.get(iKeys[i]);
				if (criterias[i] == null) return null;
			}
			return criterias;
		}

		/**
		 * Returns for an array of row nb corresponding key Strings.
		 */
		public virtual String[] getKeysFromCriterias(String[] iArgs, CATDialog iDialog, object[] iCriterias) /*throws Exception*/ {
			// maxRow ends up as the largest row and minRow as the smallest. Only
			// that span is fetched: rows {5,2,7} fetch 6 keys from row 2. maxRow starts at 0, so
			// rows are assumed non-negative.
			CATKeyTableModel model = ((CATTable)iDialog).getKeyModel();
			if (model == null) return null;
			
			String[] keys = new String[iCriterias.Length];
			if (iCriterias.Length == 0) return keys;
			int maxRow = 0;
			int minRow = int.MaxValue;
			for (int i=0; i<iCriterias.Length; i++)
			{
				int row = ((Integer)iCriterias[i]).intValue();
				if (row > maxRow)
					maxRow = row;
				if (row < minRow)
					minRow = row;
			}
			
			String[] spanKeys = new String[maxRow - minRow + 1];
			model.getKeys(minRow, spanKeys);
			for (int i=0; i<iCriterias.Length; i++)
			{
				int row = ((Integer)iCriterias[i]).intValue();
				keys[i] = spanKeys[row - minRow];
			}
			return keys;
		}
	}
}
