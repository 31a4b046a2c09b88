namespace com.quavanex.catjdialog
{
	public partial class CATSessionCloseTimer
	{
		/// <summary>
		/// Marks the session with SESSION_CLOSE_VARIABLE, waits, then asks its session manager to
		/// close it, or to restart the given command; removing the mark meanwhile cancels the close.
		/// </summary>
		public virtual void run ()
		{
			_session.setProperty(SESSION_CLOSE_VARIABLE, this);
			System.Threading.Thread.Sleep((int)_wait);
			if (_session.getProperty(SESSION_CLOSE_VARIABLE) != this) return;
			_session.removeProperty(SESSION_CLOSE_VARIABLE);
			CATSessionManager manager = CATSessionManager.getSessionManager(_session);
			if (manager != null) manager.requestClose(_restartCommand, _restartDocument);
		}
	}
}
