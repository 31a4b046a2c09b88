/*
 * Identifies a table cell by a row key and a column index, and keeps the obsolete integer row in
 * step with the key. It writes itself out as a replay script call or as a Java constructor
 * expression.
 */
namespace com.quavanex.catjdialog
{
	using CATScriptWriter = com.quavanex.catjsystem.catjsyscriptengine.CATScriptWriter;

	public class CATCellSelection
	{
	  [System.Obsolete]
	  public int _row;
	  public string _key;
	  public int _column;

	  public CATCellSelection()
	  {
		_row = 0;
		_key = "0";
		_column = 0;
	  }

	  [System.Obsolete]
	  public CATCellSelection(int iRow, int iCol)
	  {
		_row = 0;
		_key = "0";
		_column = 0;
		_row = iRow;
		_key = java.lang.Integer.toString(iRow);
		_column = iCol;
	  }

	  public CATCellSelection(string iKey, int iCol)
	  {
		_row = 0;
		_key = "0";
		_column = 0;
		_key = iKey;
		try
		{
		  // The key is also parsed into _row: a key of "12" gives 12, while a non-numeric key such
		  // as "A7" leaves _row at 0.
		  _row = java.lang.Integer.parseInt(_key);
		}
		catch (System.Exception)
		{
		  _row = 0;
		}
		_column = iCol;
	  }

	  public override string ToString()
	  {
		return com.ms.vjsharp.lang.ObjectImpl.jloToString(this) + " key=" + _key + " col=" + _column;
	  }

	  public virtual string toScript(CATScriptWriter iWriter)
	  {
		// Registers this class with the writer, then emits CellSelection(key, column), the same
		// two arguments SCRIPT_CellSelection takes.
		iWriter.needClassForReplay(com.ms.vjsharp.lang.ObjectImpl.getClass(this));
		return "CellSelection(" + CATScriptWriter.serialize(_key) + ", " + _column + ")";
	  }

	  public virtual string toJava(CATScriptWriter iWriter)
	  {
		return "new com.quavanex.catjdialog.CATCellSelection(" + CATScriptWriter.serialize(_key) + ", " + _column + ")";
	  }

	  public static CATCellSelection SCRIPT_CellSelection(string iKey, int iCol)
	  {
		return new CATCellSelection(iKey, iCol);
	  }
	}
}
