/*
 * A CATNotification that also carries a CATCellSelection and a string value. Both stay null until
 * their setters are called.
 */
namespace com.quavanex.catjdialog
{
	public class CATCellChangedNotification : CATNotification
	{

	  private CATCellSelection _selection;

	  private string _value;

	  public CATCellChangedNotification(string description) : base(description)
	  {
	  }
	  public virtual CATCellSelection getSelection()
	  {
		return _selection;
	  }

	  public virtual string getValue()
	  {
		return _value;
	  }

	  public virtual void setSelection(CATCellSelection iSelection)
	  {
		_selection = iSelection;
	  }

	  public virtual void setValue(string iValue)
	  {
		_value = iValue;
	  }
	}
}
