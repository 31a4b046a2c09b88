using System;
namespace com.quavanex.catjdialog
{
	
	using System;
	using java.text;
	using java.util;
	
	/// <summary>
	/// Date editor keeping both the raw typed text and the parsed date; the text is parsed with the
	/// edit pattern, not the display pattern.
	/// </summary>
	public class CATDateEditor:CATDialog
	{
		private bool _enable;
		private bool _invalid;
		private com.quavanex.catjsystem.CATDate _date;
		private System.String _format;
		private System.String _edtfmt;
		private System.String _input;
		
		/// <summary> Creates a CATDateEditor object. 
		/// 
		/// </summary>
		public CATDateEditor(CATDialog iDialog, System.String iName):base(iDialog, iName)
		{
			_enable = true;
			_invalid = false;
			_date = null;
			_format = null;
			_edtfmt = null;
			_input = null;
			// Null selects the session locale's default pattern, so this needs a session reachable
			// through the parent at construction.
			setFormat(null);
		}
		
		/// <summary> Retrieves the selected Date. Could be null.
		/// 
		/// </summary>
		public virtual com.quavanex.catjsystem.CATDate getDate()
		{
			return _date;
		}
		
		/// <summary> Sets initial date.
		/// 
		/// </summary>
		public virtual void  setDate(com.quavanex.catjsystem.CATDate iDate)
		{
			if (_internalSetDate(null, iDate) == true)
			{
				sendNotification(CATPrivate._refreshContent);
			}
		}
		
		/// <summary> Retrieves the format pattern, see Date class javadoc for details.
		/// 
		/// </summary>
		public virtual System.String getFormat()
		{
			return _format;
		}
		
		/// <summary> Retrieves the edit format pattern.
		/// 
		/// </summary>
		public virtual System.String getEditFormat()
		{
			return _edtfmt;
		}
		
		/// <summary> Sets the format pattern.
		/// 
		/// </summary>
		public virtual void  setFormat(System.String iPattern)
		{
			if (iPattern == null)
			{
				System.String locale = getSession().getLocale();
				_format = com.quavanex.catjsystem.CATDateFormat.getDefaultDateFormat(locale, 0).toPattern();
				_edtfmt = _format;
			}
			else
			{
				_format = iPattern;
				// The edit pattern drops leading and trailing literal text from the display
				// pattern, e.g. "(dd/MM/yyyy)" becomes "dd/MM/yyyy".
				_edtfmt = getEditFormat(_format);
			}
		}
		
		/// <summary> Retrieves the default edition format pattern.
		/// 
		/// </summary>
		public static System.String getEditFormat(System.String format)
		{
			System.String pattern = format;
			
			if (format != null && format.Length > 1)
			{
				int s = 0;
				int e = format.Length-1;
				// Advance s to the first 'y', 'M' or 'd'; the loop reads ahead one character, so s
				// stops on that character.
				for (char c = format[s]; s < e && c != 'y' && c != 'M' && c != 'd'; s++)
					c = format[s+1];
				for (char c = format[e]; e > s && c != 'y' && c != 'M' && c != 'd'; e--)
					c = format[e-1];
				// If no date letters remain between s and e, the full pattern is returned
				// unchanged.
				if (e > s)
					pattern = pattern.Substring(s, (e + 1) - (s));
			}
			return pattern;
		}
		
		/// <summary> Returns is input is valid.
		/// 
		/// </summary>
		public virtual bool isInputValid()
		{
			// Empty or absent input counts as valid; non-empty input is valid only if the last
			// parse succeeded and a date is set.
			return !(_input != null && _input.Length != 0 && (_invalid || _date == null));
		}
		
		
		/// <summary> Returns is Date editor is enabled.
		/// 
		/// </summary>
		public virtual bool getEnable()
		{
			return _enable;
		}
		
		/// <summary> Sets is Date editor is enabled.
		/// 
		/// [Protected]
		/// </summary>
		public virtual void  setEnable(bool iEnable)
		{
			_enable = iEnable;
		}

		
		/// <summary> Sets the input text directly into the text-field.
		/// 
		/// </summary>
		public virtual bool _internalSetInputValue(CATNotificationList iNotifications, System.String iInput)
		{
			// Throws on null input; trimmed text is what gets stored and recorded.
			iInput = iInput.Trim();
			_input = iInput;
			if (_input.Length == 0)
				_date = null;
			else
			{
				SimpleDateFormat format = new SimpleDateFormat(_edtfmt);
				try
				{
					// Strict parsing, so out-of-range values such as month 13 raise ParseException
					// instead of rolling over.
					format.setLenient(false); //XIT0509535
					java.util.Date d = format.parse(iInput);
					_invalid = false;
					_date = new com.quavanex.catjsystem.CATDate(d);
				}
				catch (java.text.ParseException)
				{
					// On failure the previous date is kept, but isInputValid reports false through
					// _invalid.
					_invalid = true;
				}
				if (!isInputValid())
					System.Console.Error.WriteLine("Using date pattern: " + _edtfmt + " for locale: " + getSession().getLocale());
			}
			
			if (iNotifications != null && getRecordSupport() != null)
			{
				getRecordSupport().addEvent(this, "SetInputValue", new System.Object[]{iInput});
			}
			
			return true;
		}
		
		/// <summary> Return the input text directly from the text-field.
		/// 
		/// </summary>
		public virtual System.String _internalGetInputValue()
		{
			return _input;
		}
		
		/// <summary> Sets the date without updating the UI.
		/// 
		/// </summary>
		public virtual bool _internalSetDate(CATNotificationList iNotifications, com.quavanex.catjsystem.CATDate iDate)
		{
			if (iDate == null)
			{
				if (_date == null)
					return false;
			}
			else if (iDate.Equals(_date))
				return false;
			
			_date = iDate;
			// Clearing the text makes isInputValid true again after a programmatic date.
			_input = null;
			return true;
		}
		
		public override void  _internalRecordState(CATRecord iRecord, bool iRecursive)
		{
			iRecord.recordWidgetCheck(this, "Date", getDate());
		}
	}
}
