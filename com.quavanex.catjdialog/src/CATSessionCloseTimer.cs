/*
 * Holds what a delayed session close needs, namely the session, a wait in milliseconds, and a
 * command and document to restart with.
 */
using System;
using cor = System.Diagnostics;
using VJNative = com.ms.vjsharp.lang;
using java.lang;
using java.io;
using java.util;
using java.util.zip;

namespace com.quavanex.catjdialog
{
	public partial class CATSessionCloseTimer : java.lang.Runnable
	{
		public const System.String SESSION_CLOSE_VARIABLE = "KillThread.KillFlag";
		public com.quavanex.catjsystem.CATSession _session;
		public System.String _restartCommand;
		public System.String _restartDocument;
		/// <summary>
		/// Delay in milliseconds, copied from iWaitMillis; the constructor stores its arguments
		/// unchanged.
		/// </summary>
		public long _wait;

		public CATSessionCloseTimer (com.quavanex.catjsystem.CATSession iSession, long iWaitMillis, System.String iCommand, System.String iDocument)
		{
			_wait = iWaitMillis;
			_session = iSession;
			_restartCommand = iCommand;
			_restartDocument = iDocument;
		}
	}
}
