/*
 * A push-button dialog widget that holds a title, a tooltip and an enabled flag, and reports
 * activation. The GUI side calls _internalActivate with a notification list, which queues the
 * shared ButtonActivated notification and records an Activate event. saveState and restoreState
 * round-trip the three properties as a string array.
 */
namespace com.quavanex.catjdialog
{

	/// <summary>
	/// The CATButton class represents a simple activation widget.
	/// </summary>
	public class CATButton : CATDialog
	{

	  /// <summary>
	  /// CATNotification: 'ButtonActivated'.
	  /// <p>This CATButton is activated. Client of the GUI calls
	  /// <pre>_internalActivate(null)</pre> (notification key for internal servers updates).
	  /// </summary>
	  public static CATNotification _buttonActivated = new CATNotification("ButtonActivated");

	  private string _title;
	  private string _tooltip;
	  private bool _enable;

	  public CATButton(CATDialog iDialog, string iName) : base(iDialog, iName)
	  {
		_enable = true;
		_title = getNLS("Title", getName());
		_tooltip = getNLS("Tooltip", null);
	  }

	  public virtual CATNotification getButtonActivatedNotification()
	  {
		return _buttonActivated;
	  }

	  public virtual bool getEnable()
	  {
		return _enable;
	  }

	  public virtual void setEnable(bool iEnable)
	  {
		_enable = iEnable;
	  }

	  public virtual string getTitle()
	  {
		return _title;
	  }

	  public virtual void setTitle(string iTitle)
	  {
		// A null title falls back to the widget name. An unchanged title sends no refresh, while a
		// new one sends CATPrivate._refreshTitle; setEnable and setTooltip send nothing.
		if (iTitle == null)
		{
		  iTitle = getName();
		}
		if (iTitle.Equals(_title))
		{
		  return;
		}
		_title = iTitle;
		sendNotification(CATPrivate._refreshTitle);
	  }

	  public virtual string getTooltip()
	  {
		return _tooltip;
	  }

	  public virtual void setTooltip(string iTooltip)
	  {
		_tooltip = iTooltip;
	  }

	  public virtual bool _internalActivate(CATNotificationList iNotifications)
	  {
		// With a null list nothing is queued or recorded, and the result is true in every case.
		if (iNotifications != null)
		{
		  iNotifications.add(this, getButtonActivatedNotification());
		  if (getRecordSupport() != null)
		  {
			getRecordSupport().addEvent(this, "Activate", new object[]{});
		  }
		}

		return true;
	  }

	  public override object saveState()
	  {
		string[] state = new string[3];
		state[0] = _title;
		state[1] = _tooltip;
		// Index 2 holds "true" or "false", and restoreState reads the indexes in this same order.
		state[2] = "" + (_enable ? "true" : "false");
		return state;
	  }

	  public override void restoreState(object iState)
	  {
		if (iState is string[])
		{
		  string[] state = (string[]) iState;
		  // Anything other than a three-element string array is ignored and leaves the state
		  // unchanged. Enabled becomes true only for the exact text "true", so null or any other
		  // text disables.
		  if (state.Length == 3)
		  {
			_title = state[0];
			_tooltip = state[1];
			if (state[2] != null && state[2].CompareTo("true") == 0)
			{
			  _enable = true;
			}
			else
			{
			  _enable = false;
			}
		  }
		}
	  }
	}
}
