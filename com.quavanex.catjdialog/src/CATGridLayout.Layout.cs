using System;
namespace com.quavanex.catjdialog
{
	public partial class CATGridLayout
	{
		/// <summary>The grid algorithm. Columns and rows get the size their widgets need (a
		/// widget spanning several cells enlarges them by weight), then the space left in
		/// iAvailableSize goes to the weighted columns and rows. oSize receives the needed size,
		/// oPositions the widget rectangles placed in their cells by anchor and justify. A dialog
		/// without constraint is left out.
		/// </summary>
		private static CATGrid doLayout(CATSize iAvailableSize, System.Object[] iDialogs, GC[] iConstraints, java.util.Hashtable iColumnWeight, java.util.Hashtable iRowWeight, CATIDialogSizer iSizer, int iHSpacing, int iVSpacing, CATSize oSize, CATRect[] oPositions, bool iBuildGrid)
		{
			int firstC = Int32.MaxValue, firstR = Int32.MaxValue, lastC = Int32.MinValue, lastR = Int32.MinValue;
			CATSize[] sizes = new CATSize[iDialogs.Length];
			for (int i = 0; i < iDialogs.Length; i++)
			{
				GC gc = iConstraints[i];
				if (gc == null)
					continue;
				firstC = Math.Min(firstC, gc._x);
				firstR = Math.Min(firstR, gc._y);
				lastC = Math.Max(lastC, gc._x + gc._w - 1);
				lastR = Math.Max(lastR, gc._y + gc._h - 1);
				sizes[i] = iSizer.getSize(iDialogs[i]);
				if (sizes[i] == null)
					sizes[i] = new CATSize(0, 0);
			}
			if (lastC < firstC)
			{
				firstC = firstR = 0;
				lastC = lastR = -1;
			}
			int[] cols = new int[lastC - firstC + 1];
			int[] rows = new int[lastR - firstR + 1];
			// Single cells first, so that spanning widgets only add what their cells still lack.
			for (int pass = 0; pass < 2; pass++)
			{
				for (int i = 0; i < iDialogs.Length; i++)
				{
					GC gc = iConstraints[i];
					if (gc == null)
						continue;
					if ((gc._w == 1) == (pass == 0))
						fit(cols, gc._x - firstC, gc._w, sizes[i].w, iHSpacing, iColumnWeight, firstC);
					if ((gc._h == 1) == (pass == 0))
						fit(rows, gc._y - firstR, gc._h, sizes[i].h, iVSpacing, iRowWeight, firstR);
				}
			}
			int totalW = getSum(cols, 0, cols.Length) + Math.Max(cols.Length - 1, 0) * iHSpacing;
			int totalH = getSum(rows, 0, rows.Length) + Math.Max(rows.Length - 1, 0) * iVSpacing;
			if (oSize != null)
			{
				oSize.w = totalW;
				oSize.h = totalH;
			}
			if (iAvailableSize != null)
			{
				if (iAvailableSize.w > totalW && cols.Length > 0)
					enlarge(cols, _stretchWhenNoWeight, 0, cols.Length, iAvailableSize.w - totalW, iColumnWeight, firstC);
				if (iAvailableSize.h > totalH && rows.Length > 0)
					enlarge(rows, _stretchWhenNoWeight, 0, rows.Length, iAvailableSize.h - totalH, iRowWeight, firstR);
			}
			int[] xs = offsets(cols, iHSpacing);
			int[] ys = offsets(rows, iVSpacing);
			if (oPositions != null)
			{
				for (int i = 0; i < iDialogs.Length; i++)
				{
					GC gc = iConstraints[i];
					if (gc == null)
						continue;
					int c = gc._x - firstC, r = gc._y - firstR;
					int cellW = getSum(cols, c, gc._w) + (gc._w - 1) * iHSpacing;
					int cellH = getSum(rows, r, gc._h) + (gc._h - 1) * iVSpacing;
					// FILLH/FILLV take the whole cell; otherwise LEFT/RIGHT, TOP/BOTTOM, or centred.
					int w = ((gc._justify & GC.FILLH) != 0) ? cellW : sizes[i].w;
					int h = ((gc._justify & GC.FILLV) != 0) ? cellH : sizes[i].h;
					int x = ((gc._align & GC.LEFT) != 0) ? xs[c] : ((gc._align & GC.RIGHT) != 0) ? xs[c] + cellW - w : xs[c] + (cellW - w) / 2;
					int y = ((gc._align & GC.TOP) != 0) ? ys[r] : ((gc._align & GC.BOTTOM) != 0) ? ys[r] + cellH - h : ys[r] + (cellH - h) / 2;
					oPositions[i] = new CATRect(x, y, w, h);
				}
			}
			if (!iBuildGrid)
				return null;
			// The grid holds the cells: each cell's rectangle and the dialog covering it.
			System.Object[][] components = new System.Object[cols.Length][];
			CATRect[][] positions = new CATRect[cols.Length][];
			for (int c = 0; c < cols.Length; c++)
			{
				components[c] = new System.Object[rows.Length];
				positions[c] = new CATRect[rows.Length];
				for (int r = 0; r < rows.Length; r++)
					positions[c][r] = new CATRect(xs[c], ys[r], cols[c], rows[r]);
			}
			for (int i = 0; i < iDialogs.Length; i++)
			{
				GC gc = iConstraints[i];
				if (gc == null)
					continue;
				for (int c = gc._x - firstC; c < gc._x - firstC + gc._w; c++)
					for (int r = gc._y - firstR; r < gc._y - firstR + gc._h; r++)
						components[c][r] = iDialogs[i];
			}
			return new CATGrid(firstC, firstR, cols, rows, components, positions);
		}
		
		/// <summary>Enlarges "iLength" sizes from "iFirst" so that together with the spacing
		/// they hold "iNeeded". The rounding left by enlarge goes to the last one.
		/// </summary>
		private static void fit(int[] ioSize, int iFirst, int iLength, int iNeeded, int iSpacing, java.util.Hashtable iWeights, int iOffset)
		{
			int missing = iNeeded - getSum(ioSize, iFirst, iLength) - (iLength - 1) * iSpacing;
			if (missing <= 0)
				return;
			enlarge(ioSize, true, iFirst, iLength, missing, iWeights, iOffset);
			ioSize[iFirst + iLength - 1] += iNeeded - getSum(ioSize, iFirst, iLength) - (iLength - 1) * iSpacing;
		}
		
		/// <summary>Start offset of each column or row.
		/// </summary>
		private static int[] offsets(int[] iSizes, int iSpacing)
		{
			int[] res = new int[iSizes.Length];
			for (int i = 1; i < iSizes.Length; i++)
				res[i] = res[i - 1] + iSizes[i - 1] + iSpacing;
			return res;
		}
	}
}
