using System;
namespace com.quavanex.catjdialog
{
	
	/// <summary>The CATGridLayout class definition. This class contains everything
	/// related to the layout of a CATJDialog, i.e. automatic computation of
	/// the sizes and positions of the inner widgets.
	/// </summary>
	public partial class CATGridLayout
	{
		
		/// <summary>Indicates whether the remaining space is automatically distributes
		/// among rows and columns when there is no "weight" specified or
		/// rows are not equal, e.g. when not included in 'getAvailableSize'.
		/// </summary>
		private static bool _stretchWhenNoWeight = false;
		
		/// <summary>Layout method espcially made for CATJDialog classes.
		/// </summary>
		public static CATRect[] layout(CATSize iAvailableSize, System.Object[] iDialogs, GC[] iConstraints, java.util.Hashtable iColumnWeight, java.util.Hashtable iRowWeight, CATIDialogSizer iSizer, int iHSpacing, int iVSpacing)
		{
			// There is one position slot per dialog; doLayout fills it, and no total size is
			// requested.
			CATRect[] oPositions = new CATRect[iDialogs.Length];
			CATGridLayout.doLayout(iAvailableSize, iDialogs, iConstraints, iColumnWeight, iRowWeight, iSizer, iHSpacing, iVSpacing, null, oPositions, false);
			return oPositions;
		}
		
		/// <summary>Returns the total size needed to display a set of dialogs.
		/// </summary>
		public static CATSize getMinimumSize(System.Object[] iDialogs, GC[] iConstraints, java.util.Hashtable iColumnWeight, java.util.Hashtable iRowWeight, CATIDialogSizer iSizer, int iHSpacing, int iVSpacing)
		{
			CATSize oSize = new CATSize(0, 0);
			// No available size is given, so only the needed total is computed into oSize.
			CATGridLayout.doLayout(null, iDialogs, iConstraints, iColumnWeight, iRowWeight, iSizer, iHSpacing, iVSpacing, oSize, null, false);
			return oSize;
		}
		
		/// <summary>Builds a "grid" with an optional predefined size. Inner component
		/// sizes or positions are not "filled" into the grid. Warning: if
		/// "iAvailableSize" is not specified (null) widgets could be positioned
		/// out of the grid size.
		/// </summary>
		public static CATGrid buildGrid(CATSize iAvailableSize, System.Object[] iDialogs, GC[] iConstraints, java.util.Hashtable iColumnWeight, java.util.Hashtable iRowWeight, CATIDialogSizer iSizer, int iHSpacing, int iVSpacing, CATSize oSize)
		{
			// The final true flag makes this the only shown caller that uses the return value of
			// doLayout.
			return CATGridLayout.doLayout(iAvailableSize, iDialogs, iConstraints, iColumnWeight, iRowWeight, iSizer, iHSpacing, iVSpacing, oSize, null, true);
		}
		
		
		
		/// <summary>Returns the weight value for the given column or row from
		/// the given Hashtable.
		/// </summary>
		private static int getWeight(java.util.Hashtable iWeightsTable, int i)
		{
			// A missing table, or a row or column without an entry, counts as weight 0.
			if (iWeightsTable == null)
				return 0;
			
			java.lang.Integer weight = (java.lang.Integer) iWeightsTable.get(new java.lang.Integer(i));
			if (weight != null)
			{
				return weight.intValue();
			}
			else
				return 0;
		}
		
		/// <summary>Sum all values between [iFirst; iFirst + iLength].
		/// </summary>
		private static int getSum(int[] iVals, int iFirst, int iLength)
		{
			int res = 0;
			// The end bound is exclusive: getSum(v, 1, 2) adds v[1] and v[2].
			for (int i = iFirst; i < iFirst + iLength; i++)
				res += iVals[i];
			return res;
		}
		
		/// <summary>Enlarge the sizes in ioSize of "iLength" elements starting at
		/// "iFirst" by "addSpace" (+-1) according to weights. ioSize must
		/// initially contain sizes of each row or column.
		/// </summary>
		private static void  enlarge(int[] ioSize, bool enlargeIfNoWeight, int iFirst, int iLength, int addSpace, java.util.Hashtable iWeights, int iOffset)
		{
			// Weights are looked up by i + iOffset, not by the array index i.
			int nbWeight = 0;
			for (int i = iFirst; i < iFirst + iLength; i++)
				nbWeight += getWeight(iWeights, i + iOffset);
			
			if (nbWeight == 0)
			{
				if (!enlargeIfNoWeight)
					return ;
				// no weights, spread uniformly
				int share = addSpace / iLength;
				// Integer division: spreading 10 over 3 slots adds 3 to each and leaves 1 unused.
				// iLength must be positive on this path.
				for (int i = iFirst; i < iFirst + iLength; i++)
					ioSize[i] += share;
			}
			else
			{
				for (int i = iFirst; i < iFirst + iLength; i++)
				{
					// Shares are rounded down: 10 with weights 1 and 2 adds 3 and 6, so 9 of the
					// 10 are placed.
					ioSize[i] += (addSpace * getWeight(iWeights, i + iOffset)) / nbWeight;
				}
			}
		}
	}
}
