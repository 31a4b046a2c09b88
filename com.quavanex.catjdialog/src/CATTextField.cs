/*
 * Holds the state of one text entry widget: its text, password mode, enabled flag, size, length
 * limit, tooltip and expected format string. Text changes go through _internalSetText, which turns
 * null into an empty string, ignores unchanged text, and records a "SetText" event only when it is
 * given a notification list. setText passes no list, so it records nothing and sends a refresh
 * notification only when the text really changed. saveState and restoreState carry only the text
 * and the enabled flag, as a two-string array.
 */
namespace com.quavanex.catjdialog
{
	using System;
	
	public class CATTextField:CATDialog
	{
		public virtual System.String getText()
		{
			return _text;
		}
		public virtual void  setText(System.String iText)
		{
			if (_internalSetText(null, iText))
				sendNotification(CATPrivate._refreshText);
		}
		public virtual bool getPassword()
		{
			return _password;
		}
		public virtual void  setPassword(bool iPassword)
		{
			_password = iPassword;
		}
		public virtual int getWidth()
		{
			return _width;
		}
		public virtual void  setWidth(int iWidth)
		{
			_width = iWidth;
		}
		public virtual int getHeight()
		{
			return _height;
		}
		public virtual void  setHeight(int iHeight)
		{
			_height = iHeight;
		}
		public virtual int getMaxLength()
		{
			return _maxLength;
		}
		public virtual void  setMaxLength(int iMaxLength)
		{
			_maxLength = iMaxLength;
		}
		public virtual bool getEnable()
		{
			return _enable;
		}
		public virtual void  setEnable(bool iEnable)
		{
			_enable = iEnable;
		}
		public virtual System.String getTooltip()
		{
			return _tooltip;
		}
		public virtual void  setTooltip(System.String iTooltip)
		{
			_tooltip = iTooltip;
		}
		public virtual System.String getExpectedFormat()
		{
			return _expectedRegExp;
		}
		public virtual void  setExpectedFormat(System.String iRegExp)
		{
			_expectedRegExp = iRegExp;
		}
		private bool _password;
		private bool _enable;
		private int _width;
		private int _height;
		private int _maxLength;
		private System.String _text;
		private System.String _expectedRegExp;
		private System.String _tooltip;
		/// <summary>
		/// Defaults are enabled, 16 wide, 1 high, up to 10000 characters, empty text and no format,
		/// with the tooltip looked up through getNLS under the key "Tooltip".
		/// </summary>
		public CATTextField(CATDialog iDialog, System.String iName):base(iDialog, iName)
		{
			_password = false;
			_enable = true;
			_width = 16;
			_height = 1;
			_maxLength = 10000;
			_text = "";
			_expectedRegExp = null;
			_text = "";
			_tooltip = getNLS("Tooltip", null);
		}
		public override System.Object saveState()
		{
			System.String[] state = new System.String[2];
			state[0] = _text;
			state[1] = _enable ? "true" : "false";
			
			return state;
		}
		public override void  restoreState(System.Object iState)
		{
			if (iState is System.String[])
			{
				System.String[] state = (System.String[]) iState;
				// A state that is not a string array, or has any other length, leaves the field
				// unchanged.
				if (state.Length == 2)
				{
					_text = state[0];
					
					// Only the exact string "true" enables the field, so null or "True" disables
					// it.
					if (state[1] != null && String.CompareOrdinal(state[1], "true") == 0)
						_enable = true;
					else
						_enable = false;
				}
			}
		}
		public virtual bool _internalSetText(CATNotificationList iNotifications, System.String iText)
		{
			if (iText == null)
				iText = "";
			// The comparison is ordinal, so setting "abc" over "abc" returns false and causes no
			// refresh or record, while "ABC" counts as different and is applied.
			if (String.CompareOrdinal(_text, iText) == 0)
				return false;
			
			_text = iText;
			
			if (iNotifications != null && getRecordSupport() != null)
				getRecordSupport().addEvent(this, "SetText", new System.Object[]{iText});
			
			return true;
		}
		public override void  _internalRecordState(CATRecord iRecord, bool iRecursive)
		{
			// Only the text is recorded for checking, not the enabled flag.
			iRecord.recordWidgetCheck(this, "Text", getText());
		}
	}
}
