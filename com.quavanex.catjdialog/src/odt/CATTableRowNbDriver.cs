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
			CATKeyTableModel m = ((CATTable)iDialog).getKeyModel();
			if (m == null) return null;
			
			Integer[] iCriterias = new Integer[iKeys.Length];
			
			if (iKeys.Length == 0) return iCriterias;
			
			int I_KeyCount = m.getKeyCount();
			
			String[] iV_Keys = new String[I_KeyCount];
			
			m.getKeys(0, iV_Keys);
			
			Hashtable iH_Keys = new Hashtable(I_KeyCount);
			
			for (int i=0;i < iV_Keys.Length  ; i++)
				iH_Keys.put(iV_Keys[i], new Integer(i));
			
			for (int i=0; i<iKeys.Length; i++)
			{
				iCriterias[i] = (Integer)iH_Keys.get(iKeys[i]);
				if (iCriterias[i] == null) return null;
			}
			return iCriterias;
		}

		/**
		 * Returns for an array of row nb corresponding key Strings.
		 */
		public virtual String[] getKeysFromCriterias(String[] iArgs, CATDialog iDialog, object[] iCriterias) /*throws Exception*/ {
			// Despite the names, iLow ends up as the largest row and iUp as the smallest. Only
			// that span is fetched: rows {5,2,7} fetch 6 keys from row 2. iLow starts at 0, so
			// rows are assumed non-negative.
			CATKeyTableModel m = ((CATTable)iDialog).getKeyModel();
			if (m == null) return null;
			
			String[] iKeys = new String[iCriterias.Length];
			if (iCriterias.Length == 0) return iKeys;
			int iLow = 0;
			int iUp = int.MaxValue;
			for (int i=0; i<iCriterias.Length; i++)
			{
				int j = ((Integer)iCriterias[i]).intValue();
				if (j > iLow)
					iLow = j;
				if (j < iUp)
					iUp = j;
			}
			
			String[] iV_Keys = new String[iLow - iUp + 1];
			m.getKeys(iUp, iV_Keys);
			for (int i=0; i<iCriterias.Length; i++)
			{
				int j = ((Integer)iCriterias[i]).intValue();
				iKeys[i] = iV_Keys[j - iUp];
			}
			return iKeys;
		}
	}
}
