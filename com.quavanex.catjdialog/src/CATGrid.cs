/*
 * Holds a computed grid of column widths, row heights, components and their positions, where
 * column and row numbers start at a given first column and row instead of zero. Each accessor
 * subtracts that origin before reading its array, and the two-dimensional arrays are indexed by
 * column first, then row.
 */
using System;
namespace com.quavanex.catjdialog
{
	
	/// <summary>The CATGrid class definition.
	/// </summary>
	public class CATGrid
	{
		private int _firstC;
		private int _firstR;
		private int[] _cols;
		private int[] _rows;
		private System.Object[][] _components;
		private CATRect[][] _positions;
		
		public CATGrid(int iFirstColumn, int iFirstRow, int[] iColumns, int[] iRows, System.Object[][] iComponents, CATRect[][] iPositions)
		{
			_firstC = iFirstColumn;
			_firstR = iFirstRow;
			_cols = iColumns;
			_rows = iRows;
			_components = iComponents;
			_positions = iPositions;
		}
		public virtual int getColumnWidth(int iColumn)
		{
			// With a first column of 2, column 3 reads _cols[1]; a column outside getFirstColumn
			// to getLastColumn throws IndexOutOfRangeException.
			return _cols[iColumn - _firstC];
		}
		public virtual int getRowHeight(int iRow)
		{
			return _rows[iRow - _firstR];
		}
		public virtual int getFirstColumn()
		{
			return _firstC;
		}
		public virtual int getFirstRow()
		{
			return _firstR;
		}
		public virtual int getLastColumn()
		{
			// Counts the first column itself: first column 2 with three widths gives 4.
			return _firstC + _cols.Length - 1;
		}
		public virtual int getLastRow()
		{
			return _firstR + _rows.Length - 1;
		}
		public virtual System.Object getComponent(int iColumn, int iRow)
		{
			return _components[iColumn - _firstC][iRow - _firstR];
		}
		public virtual CATRect getPosition(int iColumn, int iRow)
		{
			return _positions[iColumn - _firstC][iRow - _firstR];
		}
		public override System.String ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(new System.Text.StringBuilder("CATGrid(").Append(_rows.Length).Append(" rows x ").Append(_cols.Length).Append(" cols)").ToString());
			sb.Append(" - rows height");
			// Indexes printed here start at zero, not at the first row or column.
			for (int i = 0; i < _rows.Length; i++)
				sb.Append(" ").Append(i).Append(":").Append(_rows[i]);
			sb.Append(" - cols width");
			for (int i = 0; i < _cols.Length; i++)
				sb.Append(" ").Append(i).Append(":").Append(_cols[i]);
			return sb.ToString();
		}
	}
}
