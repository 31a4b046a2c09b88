using System;
using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.exception;
namespace com.quavanex.PPRProcess
{
	/// <summary>
	/// Sent on the session hookup when a process run ends: it carries the runner, the process key
	/// and, when the process failed, the error. Listeners register any instance (equality by type).
	/// </summary>
	public class PPRProcessStepNotification : CATHookupNotification
	{
		private String _processKey;
		private CATPPRCtrlError _exception;

		public PPRProcessStepNotification(Object iSource, String iProcessKey) : base(iSource)
		{
			_processKey = iProcessKey;
		}

		public String getProcessKey()
		{
			return _processKey;
		}

		public CATPPRCtrlError getException()
		{
			return _exception;
		}

		public void setException(CATPPRCtrlError iException)
		{
			_exception = iException;
		}
	}
}
