/*
 * A mutable pair: a column index and an ascending flag.
 */
namespace com.quavanex.catjdialog
{
	public class CATColumnSort
	{
	  public int _col;
	  public bool _ascending;
	}
}
