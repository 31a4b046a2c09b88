namespace com.quavanex.catjdialog
{

	/// <summary>
	/// The CATCheckBox class represents a checkbox: two stated control button.
	/// <p>
	/// This CATCheckBox implementation does not support Icons or Logo.  Please
	/// use a CATButton or a CATRadioButton widget to implement such features.
	/// </summary>
	public class CATCheckBox : CATDialog
	{
	  private bool _state;
	  private bool _enable;
	  private string _title;

	  /// <summary>
	  /// CATNotification: 'StateChanged'.
	  /// <p>The state of this CATCheckBox widget has been updated,
	  /// client of the GUI and Server the should use
	  /// <pre>_internalSetState()</pre> to record the new value, since clients of the GUI are
	  /// supposed to call the <pre>setState()</pre> method.
	  /// </summary>
	  public static CATNotification _stateChanged = new CATNotification("StateChanged");

	  /// <summary>
	  /// Starts unchecked and enabled; title defaults to the NLS "Title" resource, or the name.
	  /// </summary>
	  public CATCheckBox(CATDialog iDialog, string iName) : base(iDialog, iName)
	  {
		_state = false;
		_enable = true;
		_title = getNLS("Title", iName);
	  }

	  public virtual bool getState()
	  {
		return _state;
	  }

	  /// <summary>
	  /// A refresh is sent only when the state actually changes. No StateChanged notification is
	  /// queued and nothing is recorded, since no list is passed.
	  /// </summary>
	  public virtual void setState(bool iState)
	  {
		if (_internalSetState(null, iState))
		{
		  sendNotification(CATPrivate._refreshState);
		}
	  }

	  public virtual bool getEnable()
	  {
		return _enable;
	  }

	  public virtual void setEnable(bool iEnable)
	  {
		_enable = iEnable;
	  }

	  public virtual CATNotification getStateChangedNotification()
	  {
		return _stateChanged;
	  }

	  public virtual string getTitle()
	  {
		return _title;
	  }

	  /// <summary>
	  /// A null title is stored as null, unlike CATButton, and refreshes only if a title was set.
	  /// </summary>
	  public virtual void setTitle(string iTitle)
	  {
		if (iTitle == null)
		{
		  if (_title != null)
		  {
			_title = iTitle;
			sendNotification(CATPrivate._refreshTitle);
		  }
		}
		else if (_title == null || iTitle.CompareTo(_title) != 0)
		{
		  _title = iTitle;
		  sendNotification(CATPrivate._refreshTitle);
		}
	  }

	  /// <summary>
	  /// Returns false and does nothing when the state is unchanged. With a notification list, it
	  /// queues StateChanged and records a SetState event carrying the new boolean.
	  /// </summary>
	  public virtual bool _internalSetState(CATNotificationList iNotifications, bool iState)
	  {
		if (_state == iState)
		{
		  return false;
		}
		_state = iState;
		if (iNotifications != null)
		{
		  iNotifications.add(this, getStateChangedNotification());
		  if (getRecordSupport() != null)
		  {
			object[] args = new object[1];
			args[0] = new java.lang.Boolean(iState);
			getRecordSupport().addEvent(this, "SetState", args);
		  }
		}
		return true;
	  }

	  public override void _internalRecordState(CATRecord iRecord, bool iRecursive)
	  {
		iRecord.recordWidgetCheck(this, "State", new java.lang.Boolean(getState()));
	  }

	  /// <summary>
	  /// Layout is title, "true"/"false" for state, "true"/"false" for enable, as restoreState
	  /// expects.
	  /// </summary>
	  public override object saveState()
	  {
		string[] state = new string[3];
		state[0] = _title;
		state[1] = "" + (_state ? "true" : "false");
		state[2] = "" + (_enable ? "true" : "false");
		return state;
	  }

	  /// <summary>
	  /// Only a three-element string array is restored. Null or non-"true" flags restore as false;
	  /// no refresh is sent.
	  /// </summary>
	  public override void restoreState(object iState)
	  {
		if (iState is string[])
		{
		  string[] state = (string[]) iState;
		  if (state.Length == 3)
		  {
			_title = state[0];
			if (state[1] != null && state[1].CompareTo("true") == 0)
			{
			  _state = true;
			}
			else
			{
			  _state = false;
			}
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
