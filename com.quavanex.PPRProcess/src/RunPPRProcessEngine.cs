/*
 * Holds a process identifier and offers helpers to derive its short name and to fetch a process
 * user context with PPRProcessStreamAccess registered as the input stream renderer.
 */
using System;
using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.BOInterfaces.BODataInterfaces.type;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.corefoundation;
using com.quavanex.corefoundation.BODataInterfaces;
using com.quavanex.corefoundation.BOEngineInterfaces;
using com.quavanex.PPRNBbase.exception;
using JVMStringImpl = com.ms.vjsharp.lang.StringImpl;
namespace com.quavanex.PPRProcess
{
	public class RunPPRProcessEngine
	{
		private const String COMPONENT_NAME = "PPRProcess";
		private static CATIMonitor _trace = CATJSyMonitorServices.getCATIMonitor("RunPPRProcessEngine");
		private String _processID;

		/// <summary>
		/// The initial null is immediately replaced by the argument, which may itself be null.
		/// </summary>
		public RunPPRProcessEngine(String processID) : base()
		{
			_processID = null;
			_processID = processID;
		}

		/// <summary>
		/// Example: "x.y.Review" yields "Review". A null ID or one without a dot yields null.
		/// </summary>
		private String getProcessName()
		{
			String processName = null;
			if (_processID != null)
			{
				int pos = JVMStringImpl.lastIndexOf(_processID, ".");
				if (pos != -1)
					processName = JVMStringImpl.substring(_processID, (pos + 1));
			}
			return processName;
		}

		/// <summary>
		/// Not cached: each call reconfigures the manager and asks it for the context again.
		/// </summary>
		private BOProcessContext getUserContext()
		{
			ProcessManager _processManager = ProcessManager.getProcessManager();
			_processManager.setInputStreamRenderer("com.quavanex.PPRProcess.utils.PPRProcessStreamAccess");
			return _processManager.getProcessUserContext();
		}
	}
}
