using System;
using com.quavanex.catjdialog;
using com.quavanex.corefoundation.BOEngineInterfaces;
using com.quavanex.defaultkit.BOEngineImpl.type;
namespace com.quavanex.PPRProcess
{
	/// <summary>
	/// Starts the process and moves it on the step buttons: each engine answer goes to
	/// buildResultPanel, except a step the shown form's check refused (null), which leaves the
	/// form as it is.
	/// </summary>
	public partial class RunPPRProcessControler
	{
		/// <summary>
		/// Runs the process named by ProcessID from Step (its first step when none) with the
		/// parameter list. The key the step notification carries is "ProcessID" or "ProcessID/Step".
		/// </summary>
		public void start(CATDialog iSource)
		{
			_trace.println("start _processID=" + _processID + " _step=" + _step);
			_processBOuid = new DefaultBOuid(_processID);
			_processKey = _step == null ? _processID : _processID + "/" + _step;
			buildResultPanel(getUserContext(), getUserContext().startProcess(_processBOuid, _step, _paramList));
		}

		public void okProcess(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			showResult(getUserContext().nextStep(_processBOuid, extractParametersFromFrame(_frame, null)));
		}

		public void backProcess(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			showResult(getUserContext().previousStep(_processBOuid));
		}

		public void cancelProcess(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			if (getUserContext().cancelProcess(_processBOuid) != null)
				closeProcess();
		}

		/// <summary>
		/// The rendered widget closed itself: the process is cancelled as by the Cancel button.
		/// </summary>
		public void onWidgetClose(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			cancelProcess(iSource, iNotification, iData);
		}

		private void showResult(BOResult iResult)
		{
			if (iResult != null)
				buildResultPanel(getUserContext(), iResult);
		}

		/// <summary>
		/// A cancelled process closes as a terminated one without a next page: no outputs are
		/// taken.
		/// </summary>
		private void closeProcess()
		{
			clearFrame();
			detachCallBack();
			processCloseNotification(_frame.getSession());
			if (isOnTop())
				CATDocumentManager.getDocumentManager(_frame).unstack();
			else
				sendNotification(_processTerminated);
			CATHookup.getHookup(_frame.getSession()).sendNotification(new PPRProcessStepNotification(this, _processKey));
		}
	}
}
