/*
 * A CATNotification that also carries a CATCellSelection, which stays null until setSelection is
 * called.
 */
namespace com.quavanex.catjdialog
{
	public class CATCellActionNotification : CATNotification
	{
	  private CATCellSelection _selection;

	  public CATCellActionNotification(string description) : base(description)
	  {
	  }
	  public virtual CATCellSelection getSelection()
	  {
		return _selection;
	  }

	  public virtual void setSelection(CATCellSelection iSelection)
	  {
		_selection = iSelection;
	  }
	}
}
