using System;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.lang;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.catjdialog
{
	/**
	 * <exnote>
	 *
	 * Server class managing how the asynchronous callbacks
	 * are called back.
	 *
	 * </exnote>
	 */
	public class CATAsyncCallbackServer : CATServer
	{
		/**
		 * @see #_mode
		 */
		public const int NONE = 0;
		/**
		 * @see #_mode
		 */
		public const int POLLING = 1;
		/**
		 * @see #_mode
		 */
		public const int REFRESH = 2;

		private static CATIMonitor _trace = com.quavanex.catjsystem.catjsymonitor.CATJSyMonitorServices.getCATIMonitor("CATAsyncCallbackServer");

		/**
		 * The mode of refreshing the model.
		 */
		private int _mode;

		/**
		 * the interval time while waiting for messages.
		 */
		private int _interval;

		/**
		 * @see CATServer#init
		 */
		public override void init(CATEnvironment iEnv)
		{
			// Unknown values, including the default "POLLING", leave _mode at the POLLING value
			// set by the constructor.
			String mode = iEnv.getValue("CATCallbackMethod", "POLLING");
			_trace.traceText("callback method: " + mode + " (may be one of " + "NONE" + "/" + "POLLING" + "/" + "REFRESH" + ")");
			// The comparison is case sensitive, so "none" falls back to POLLING.
			if (mode.Equals("NONE"))
				_mode = NONE;
			else if (mode.Equals("REFRESH"))
				_mode = REFRESH;

			// parseInt throws on a non-numeric value; the default is 50000 milliseconds, the same
			// as the constructor.
			_interval = java.lang.Integer.parseInt(iEnv.getValue("CATCallbackInterval", "50000"));
			_trace.traceText("callback interval (in milliseconds): " + _interval);
		}

		/**
		 * @return Returns the _mode.
		 */
		public virtual int getMethod()
		{
			return _mode;
		}

		/**
		 * @return Returns the _interval.
		 */
		public virtual int getInterval()
		{
			return _interval;
		}

		/**
		 * Constructs the asynchronous callback server.
		 */
		public CATAsyncCallbackServer()
		{
			_mode = POLLING;
			_interval = 50000;
		}
	}
}
