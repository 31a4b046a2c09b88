using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
	/// <summary>
	/// A message of a component's catalog, with a severity and an optional "/p1" parameter.
	/// </summary>
	public class CATMessage
	{
		private String _component;
		private String _msgId;
		private String _parameter;
		private int _severity;

		public CATMessage(String iComponent, String iMsgId, String iParameter, int iSeverity)
		{
			_component = iComponent;
			_msgId = iMsgId;
			_parameter = iParameter;
			_severity = iSeverity;
		}

		/// <summary>
		/// Puts the parameter in place of "/p1"; a null text stays null.
		/// </summary>
		public static String replaceParameters(String iText, String iParameter)
		{
			if (iText == null || iParameter == null)
				return iText;
			return iText.Replace("/p1", iParameter);
		}

		public virtual int getSeverity() => _severity;

		public virtual String getComponent() => _component;

		public virtual String getMsgId() => _msgId;

		/// <summary>
		/// The message text of the session's catalog, or the message id when the catalog lacks it.
		/// </summary>
		public virtual String getNLSMessage(CATSession iSession)
		{
			String text = iSession.getMessageCatalog().get(_component, _msgId);
			return replaceParameters(text != null ? text : _msgId, _parameter);
		}
	}
}
