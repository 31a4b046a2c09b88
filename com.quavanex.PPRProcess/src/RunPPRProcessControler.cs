/*
 * Hosts a multi-step business process inside a dialog frame. On creation it calls start unless
 * lazy init is "true". Each engine result goes to buildResultPanel, which either renders the next
 * form with Previous, Next and Cancel buttons, or clears the frame and then activates the next
 * page, unstacks the document or sends ProcessTerminated. The rendered widget and the three
 * buttons are shared state, and they are unhooked before the frame is cleared or the dialog is
 * destroyed. Parameters travel as an ampersand-separated key=value string converted to and from a
 * Hashtable.
 */
using System;
using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.BOInterfaces.BODataInterfaces.type;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.corefoundation;
using com.quavanex.corefoundation.BODataInterfaces;
using com.quavanex.corefoundation.BOEngineInterfaces;
using com.quavanex.defaultkit.BOEngineImpl;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.utils;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.controler;
using com.quavanex.PPRNBregistry.dialog;
using com.ms.vjsharp.cor;
using java.util;
using GC = com.quavanex.catjdialog.GC;
using JVMStringImpl = com.ms.vjsharp.lang.StringImpl;
namespace com.quavanex.PPRProcess
{
	public partial class RunPPRProcessControler : PPRWidgetDialog
	{
		/// <summary>
		/// Component name passed to every error object and error box created in buildResultPanel.
		/// </summary>
		private const String COMPONENT_NAME = "PPRProcess";

		/// <summary>
		/// Filled on first use by getUserContext and reused afterwards.
		/// </summary>
		private BOProcessContext _userContext;

		private String _step;
		private String _processKey;

		/// <summary>
		/// Dotted identifier. The text after its last dot is both the process name in error
		/// messages and the message catalog used for button titles.
		/// </summary>
		private String _processID;
		/// <summary>
		/// Passed to isBackSupported and isLastProcessStep to decide whether the Previous and Next
		/// buttons appear.
		/// </summary>
		private BOuid _processBOuid;

		/// <summary>
		/// Page activated when the process terminates. When null, the document is unstacked or
		/// ProcessTerminated is sent instead.
		/// </summary>
		private String _nextPage;

		/// <summary>
		/// Filled by setParameters from an ampersand-separated string and read back by
		/// getParameters.
		/// </summary>
		private Hashtable _paramList;

		/// <summary>
		/// Button flags are strings compared with "true" exactly and case-sensitively, so any other
		/// value hides the button.
		/// </summary>
		private String _buttonOk;

		private String _buttonCancel;

		private String _buttonBack;

		/// <summary>
		/// When exactly "true", onStartProcess does not start the process on creation.
		/// </summary>
		private String _lazyInit;

		/// <summary>
		/// When not "true", errors are reported only through the step notification on the session
		/// hookup, without an error box.
		/// </summary>
		private String _displayError;
		/// <summary>
		/// Output values of the terminated process, copied from a DefaultBOProcessV11 result and
		/// forwarded to the next page as parameters.
		/// </summary>
		private Hashtable _outputs;

		/// <summary>
		/// Buttons are kept so removeCallBackButtons can detach their callbacks; each is null while
		/// not shown.
		/// </summary>
		private CATButton subButtonPrevious;

		private CATButton subButtonNext;

		private CATButton subButtonCancel;

		/// <summary>
		/// Static, so every instance sends and exposes the same notification object when its
		/// process ends off the top of the stack.
		/// </summary>
		[JavaFlags(8)]
		public static CATNotification _processTerminated = new CATNotification("ProcessTerminated");

		public static CATTrace _trace = new CATTrace("RunPPRProcessControler");
		public CATFrame _frame;

		/// <summary>
		/// Output of the latest step; set to null on termination and on error.
		/// </summary>
		public BOObject _output;
		/// <summary>
		/// Widget rendered for the current step; its close notification is observed through the
		/// session hookup.
		/// </summary>
		private PPRWidgetDialog _currentWidget;

		/// <summary>
		/// Registers onStartProcess on the create notification, so the process can start only once
		/// the dialog exists. Defaults: OK and Cancel shown, Back hidden, eager start, errors
		/// displayed.
		/// </summary>
		public RunPPRProcessControler(CATDialog iParent, String iName) : base(iParent, iName, "PPRProcess")
		{
			_userContext = null;
			_step = null;
			_processKey = null;
			_processID = null;
			_processBOuid = null;
			_nextPage = null;
			_paramList = null;
			_buttonOk = "true";
			_buttonCancel = "true";
			_buttonBack = "false";
			_lazyInit = "false";
			_displayError = "true";
			_outputs = null;
			_currentWidget = null;
			addCallback(getCreateNotification(), this, "onStartProcess", null);
			_trace.println("Instanciate RunPPRProcessControler");
		}

		/// <summary>
		/// Removes the create callback added by the constructor and all button callbacks, so no
		/// handler fires on a dialog being torn down.
		/// </summary>
		private void detachCallBack()
		{
            removeCallback(getCreateNotification(), this, "onStartProcess", null);
			removeCallBackButtons();
		}

		/// <summary>
		/// Each removal repeats the notification, target and method name used when buildResultPanel
		/// added it. The fields are nulled, so a second call does nothing.
		/// </summary>
		private void removeCallBackButtons()
		{
			if (subButtonPrevious != null)
			{
				subButtonPrevious.removeCallback(subButtonPrevious.getButtonActivatedNotification(), this, "backProcess", null);
				subButtonPrevious = null;
			}
			if (subButtonNext != null)
			{
				subButtonNext.removeCallback(subButtonNext.getButtonActivatedNotification(), this, "okProcess", null);
				subButtonNext = null;
			}
			if (subButtonCancel != null)
			{
				subButtonCancel.removeCallback(subButtonCancel.getButtonActivatedNotification(), this, "cancelProcess", null);
				subButtonCancel = null;
			}
		}

		/// <summary>
		/// Sets the same defaults but registers no create callback, so onStartProcess is not called
		/// automatically for this instance.
		/// </summary>
		public RunPPRProcessControler() : base()
		{
			_userContext = null;
			_step = null;
			_processKey = null;
			_processID = null;
			_processBOuid = null;
			_nextPage = null;
			_paramList = null;
			_buttonOk = "true";
			_buttonCancel = "true";
			_buttonBack = "false";
			_lazyInit = "false";
			_displayError = "true";
			_outputs = null;

			_currentWidget = null;
		}

		public CATNotification getProcessTerminatedNotification()
		{
			return _processTerminated;
		}

		public String getCtrlName()
		{
			return "PPRProcessWidget";
		}

		public ActionDescription[] getSupportedActions()
		{
			return null;
		}

		/// <summary>
		/// Any lazy-init value other than exactly "true" starts the process here.
		/// </summary>
		public void onStartProcess(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			_trace.println("onStartProcess _processID=" + _processID);

			if (!JVMStringImpl.equals(getLazyInit(), "true"))
				this.start(iSource);
		}

		/// <summary>
		/// The widget is closed and callbacks removed before base destruction, so none of them
		/// outlive the dialog.
		/// </summary>
		public override void requestDestruction()
		{
			java.lang.System.@out.println("requestDestruction");

			unregisterCurrentWidget();

			detachCallBack();

			base.requestDestruction();
		}

		/// <summary>
		/// Performs the same cleanup as requestDestruction without requesting base destruction.
		/// </summary>
		public override void listenDestroyEvent()
		{
			java.lang.System.@out.println("listenDestroyEvent");

			unregisterCurrentWidget();

			detachCallBack();
		}

		public void setOKButton(String button)
		{
			_buttonOk = button;
		}

		public String getOKButton()
		{
			return _buttonOk;
		}

		public void setCancelButton(String button)
		{
			_buttonCancel = button;
		}

		public String getCancelButton()
		{
			return _buttonCancel;
		}

		public void setBackButton(String button)
		{
			_buttonBack = button;
		}

		public String getBackButton()
		{
			return _buttonBack;
		}

		public String getNextPage()
		{
			return _nextPage;
		}

		public void setNextPage(String page)
		{
			_nextPage = page;
			_trace.println("setNextPage=" + _nextPage);
		}

		public String getProcessID()
		{
			return _processID;
		}

		public void setProcessID(String id)
		{
			_processID = id;
            _trace.println("setProcessID=" + _processID);
		}

		public String getStep()
		{
			return _step;
		}

		public void setStep(String step)
		{
			_step = step;
			_trace.println("setStep=" + _step);
		}

		public String getLazyInit()
		{
			return _lazyInit;
		}

		public void setLazyInit(String lazyInit)
		{
			_lazyInit = lazyInit;
		}

		public String getDisplayError()
		{
			return _displayError;
		}

		public void setDisplayError(String displayError)
		{
			_displayError = displayError;
		}

		public Hashtable getParamList()
		{
			return _paramList;
		}

		public void setParamList(Hashtable paramList)
		{
			_paramList = paramList;
		}

		/// <summary>
		/// A null string leaves the current table untouched. Otherwise the table is replaced, e.g.
		/// "a=1&amp;b=2" gives a→1 and b→2.
		/// </summary>
		public void setParameters(String @params)
		{

			if (_trace.isActivated())
				_trace.println("setParameters(" + @params + ")");
			if ((@params) != null)
				_paramList = ParametersServices.extractParameters(@params, '&', '=');
		}

		/// <summary>
		/// Inverse of setParameters, joining _paramList back into key=value pairs separated by
		/// '&amp;'.
		/// </summary>
		public String getParameters()
		{
			String _params = ParametersServices.convertToString(_paramList, '&', '=');
			if (_trace.isActivated())
				_trace.println("getParameters=" + _params);
			return _params;
		}

		/// <summary>
		/// Drops this controller's onWidgetClose hook before closing the widget itself.
		/// _currentWidget ends up null even if it already was. Needs _frame when a widget is set.
		/// </summary>
		private void unregisterCurrentWidget()
		{
			if (_currentWidget != null)
			{
				CATHookup.getHookup((_frame).getSession()).removeCallback(_currentWidget.getCloseNotification(), this, "onWidgetClose", null);
				_currentWidget.processCloseNotification(null);
			}
			_currentWidget = null;
		}

		/// <summary>
		/// Unregistering first means at most one widget close hook is held at a time.
		/// </summary>
		private void registerCurrentWidget(PPRWidgetDialog widget)
		{
			unregisterCurrentWidget();
			_currentWidget = widget;
			CATHookup.getHookup((_frame).getSession()).addCallback(_currentWidget.getCloseNotification(), this, "onWidgetClose", null);
		}

		public Hashtable getOutputs()
		{
			return _outputs;
		}

		/// <summary>
		/// Dispatches on the result status: 2 ends the process, -11 takes the error path, and any
		/// other status renders the returned form.
		/// </summary>
		[JavaFlags(4)]
		public void buildResultPanel(BOProcessContext _context, BOResult _result)
		{

			_trace.println(">>>>> BOResult=" + _result + " status=" + _result.getStatus());

			//Display xml serialization
			_trace.println("XML result=" + _result.getXMLDescription());

			if (_result.getStatus() == 2)
			{
				_trace.println("process terminated");
				_output = null;
				_trace.println("process terminated _result.getOutputs()=" + _result.getOutputs());
				// Outputs are copied only from a DefaultBOProcessV11; any other output type leaves
				// _outputs as it was.
				if (_result.getOutputs() is DefaultBOProcessV11)
				{
					DefaultBOProcessV11 bo = (DefaultBOProcessV11)_result.getOutputs();
					_outputs = bo.getOutputValues();
				}


				// Frame content and all callbacks are removed before navigating away.
				clearFrame();
				detachCallBack();

				_trace.println("getNextPage()=" + getNextPage() + " isOnTop()=" + isOnTop());
				if (getNextPage() != null)
				{
					CATDocumentManager _documentManager = CATDocumentManager.getDocumentManager(_frame);

					// Joins outputs in Hashtable enumeration order, e.g. {id=7, mode=edit} becomes
					// "id=7&mode=edit". Empty when there are no outputs.
					java.lang.StringBuffer @params = new java.lang.StringBuffer("");
					if (_outputs != null)
					{
						Enumeration keys = _outputs.keys();
						bool first = true;

						while (keys.hasMoreElements())
						{
							String key = (String)keys.nextElement();
							_trace.println("key[" + key + "]=" + _outputs.get(key));
							if (!first)
								@params.append("&");
							@params.append(key + "=" + _outputs.get(key));
							first = false;
						}
					}

					// The close is processed before the next page is activated.
					processCloseNotification((_frame).getSession());

					_documentManager.activate(getNextPage(), @params.ToString());

				}
				else
				{
					processCloseNotification((_frame).getSession());
					// A dialog on top of the document stack is unstacked; otherwise its container
					// learns of the end through ProcessTerminated.
					if (isOnTop())
					{
						CATDocumentManager _documentManager = CATDocumentManager.getDocumentManager(_frame);
						_documentManager.unstack();
					}
					else
						sendNotification(_processTerminated);

					// Listeners on the session hookup get a step notification carrying this
					// controller and _processKey, with no exception attached.
					CATHookup.getHookup((_frame).getSession()).sendNotification(new PPRProcessStepNotification(this, _processKey));
				}
			}
			else if (_result != null && _result.getStatus() != -11)
			{

				_output = _result.getOutputs();
				// Only a BOForm whose renderer supports JDIALOG_DESCRIPTION is rendered; other
				// outputs leave the frame as it was.
				if (_output is BOForm)
				{
					_trace.println("_output result=" + _output);
					// do rendering
					BORenderer _renderer = ((BOForm)_output).getRenderer();

					if (_renderer.isRepTypeSupported("JDIALOG_DESCRIPTION"))
					{
						clearFrame();
						// create associated CATDialog here
						CATFrame appFrame = new CATFrame(_frame, "appli");

						_frame.setConstraints(appFrame, new GC(0, 0, 2, 1, 4, 0));


						// create one frame to render 
						CATFrame renderFrame = new CATFrame(appFrame, "renderer");


						// create Hash Table of additional arguments which must be passed to the this methods
						// here another CATFrame is passed for rendering screen
						Hashtable _variables = new Hashtable();
						// The renderer receives the target frame under "CATFrame" and may return
						// the created widget under "PPRWidgetDialog" in the same table.
						_variables.put("CATFrame", renderFrame);

						// The frame returned by the renderer replaces renderFrame and is the one
						// laid out inside appFrame.
						renderFrame = (CATFrame)_renderer.getRepresentation("JDIALOG_DESCRIPTION", _variables);
						PPRWidgetDialog dialog = (PPRWidgetDialog)_variables.get("PPRWidgetDialog");
						if (dialog != null)
							registerCurrentWidget(dialog);

						appFrame.setConstraints(renderFrame, new GC(0, 0, 2, 1, 4, 0));


						// button frame         
						CATFrame buttonFrame = new CATFrame(appFrame, "actions");

						// Creates the buttons

						String cmd_action = null;
						// Example: "a.b.Order" gives cmd_action "Order". With no dot, no titles
						// are looked up and the buttons keep the titles set at construction.
						if (_processID != null)
						{
							int pos = JVMStringImpl.lastIndexOf(_processID, ".");
							if (pos != -1)
								cmd_action = JVMStringImpl.substring(_processID, (pos + 1));
						}

						// Increments for each button shown, so visible buttons take successive
						// columns.
						int col = 0;

						// Previous needs both the flag and back support from the context for this
						// process.
						if (JVMStringImpl.equals(getBackButton(), "true")
							&& _context.isBackSupported(_processBOuid))
						{
							subButtonPrevious = new CATButton(buttonFrame, "Previous");
							String commandTitle = null;
							if (cmd_action != null)
								commandTitle = this.getSession().getMessageCatalog().get(cmd_action, (_output.getBOName().getName()) + ".Previous.Title");
							if (commandTitle != null)
								subButtonPrevious.setTitle(commandTitle);
							subButtonPrevious.addCallback(subButtonPrevious.getButtonActivatedNotification(), this, "backProcess", null);
							buttonFrame.setConstraints(subButtonPrevious, new GC(col, 0, 1, 1, 6, 0));
							col++;
						}
						// Next is hidden on the last step even when the OK flag is "true". When
						// shown it becomes the default button.
						if (JVMStringImpl.equals(getOKButton(), "true")
							&& !getUserContext().isLastProcessStep(_processBOuid))
						{
							subButtonNext = new CATButton(buttonFrame, "Next");
							String commandTitle = null;
							if (cmd_action != null)
								commandTitle = this.getSession().getMessageCatalog().get(cmd_action, (_output.getBOName().getName()) + ".Next.Title");
							if (commandTitle != null)
								subButtonNext.setTitle(commandTitle);
							subButtonNext.addCallback(subButtonNext.getButtonActivatedNotification(), this, "okProcess", null);
							buttonFrame.setConstraints(subButtonNext, new GC(col, 0, 1, 1, 6, 0));
							col++;
							appFrame.setDefaultButton(subButtonNext);
						}

						// Cancel depends only on its flag.
						if (JVMStringImpl.equals(getCancelButton(), "true"))
						{
							subButtonCancel = new CATButton(buttonFrame, "Cancel");
							String commandTitle = null;
							if (cmd_action != null)
								commandTitle = this.getSession().getMessageCatalog().get(cmd_action, (_output.getBOName().getName()) + ".Cancel.Title");
							if (commandTitle != null)
								subButtonCancel.setTitle(commandTitle);
							subButtonCancel.addCallback(subButtonCancel.getButtonActivatedNotification(), this, "cancelProcess", null);
							buttonFrame.setConstraints(subButtonCancel, new GC(col, 0, 1, 1, 5, 0));
						}
						buttonFrame.setColumnResizable(0, 1);
						appFrame.setConstraints(buttonFrame, new GC(1, 1, 1, 1, 6, 0));
					}
				}
			}
			else if (_result != null)
			{
				// Error path: same teardown as termination, then the process name and the result's
				// XML go both on the step notification and, if displayError is "true", into an
				// error box.
				_output = null;
				clearFrame();
				processCloseNotification(_frame.getSession());
				if (isOnTop())
				{
					CATDocumentManager _documentManager = CATDocumentManager.getDocumentManager(_frame);
					_documentManager.unstack();
				}
				else
					sendNotification(_processTerminated);

				CATPPRCtrlError err = new CATPPRCtrlError(null, COMPONENT_NAME, "process_error");
				err.setParameter(1, getProcessName());
				err.setParameter(2, _result.getXMLDescription());
				PPRProcessStepNotification notif = new PPRProcessStepNotification(this, _processKey);
				notif.setException(err);
				CATHookup.getHookup((_frame).getSession()).sendNotification(notif);
				if (JVMStringImpl.equals(getDisplayError(), "true"))
				{
					CATPPRWidgetError ex = new CATPPRWidgetError(COMPONENT_NAME, "process_error");
					ex.setParameter(1, getProcessName());
					ex.setParameter(2, _result.getXMLDescription());
					CATDocumentManager.getDocumentManager(_frame).errorBox(ex, COMPONENT_NAME, CATErrorBox.ERROR);
				}
				else
					_trace.println("RunPPRProcessController.buildResultPanel An error occurred. It's up to the listeners to display it!");
			}
		}

		/// <summary>
		/// Same derivation as cmd_action. Null when the ID is null or has no dot.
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
		/// Closes the widget and unhooks the buttons before destroying each child of _frame, so no
		/// callback points at a destroyed control.
		/// </summary>
		[JavaFlags(4)]
		public void clearFrame()
		{
			unregisterCurrentWidget();
			removeCallBackButtons();
			Enumeration items = _frame.getChildren();
			if (items != null)
			{
				while (items.hasMoreElements())
				{
					CATDialog child = (CATDialog)items.nextElement();
					child.requestDestruction();
				}
			}
		}

		/// <summary>
		/// Recursively collects control values keyed by control name, descending into frames and
		/// user dialogs with the same table. A text field named "processID" is stored under
		/// "_processUID", and a combo box without a selection is stored as "". A later control with
		/// the same name overwrites an earlier one.
		/// </summary>
		[JavaFlags(4)]
		public Hashtable extractParametersFromFrame(CATDialog frame, Hashtable _variables)
		{
			if (_variables == null)
				_variables = new Hashtable();

			Enumeration items = frame.getChildren();
			if (items != null)
			{
				while (items.hasMoreElements())
				{
					CATDialog child = (CATDialog)items.nextElement();
					_trace.println("child name=" + child.getName());
					if (child is CATFrame)
						_variables = extractParametersFromFrame((CATFrame)child, _variables);
					else if (child is CATUserDialog)
						_variables = extractParametersFromFrame((CATUserDialog)child, _variables);
					else if (child is CATTextField)
					{
						_trace.println(" value=" + ((CATTextField)child).getText());
						if (JVMStringImpl.equals(child.getName(), "processID"))
							_variables.put("_processUID", ((CATTextField)child).getText());
						else
							_variables.put(child.getName(), ((CATTextField)child).getText());
					}
					else if (child is CATComboBox)
					{
						_trace.println(" value=" + ((CATComboBox)child).getSelection());
						if (((CATComboBox)child).getSelection() != null)
							_variables.put(child.getName(), ((CATComboBox)child).getSelection());
						else
							_variables.put(child.getName(), "");
					}
				}
			}
			return _variables;
		}

		/// <summary>
		/// Drops everything up to the first '?', splits on '&amp;' and splits each token at its
		/// first '='. Tokens without '=' are skipped, e.g. "p?x=1&amp;y&amp;z=a=b" adds x→1 and
		/// z→"a=b". The table must not be null.
		/// </summary>
		private Hashtable extractParameters(String parameters, Hashtable table)
		{
			int pos = JVMStringImpl.indexOf(parameters, "?");
			if (pos != -1)
				parameters = JVMStringImpl.substring(parameters, (pos + 1));
			StringTokenizer tokenizer = new StringTokenizer(parameters, "&");
			while (tokenizer.hasMoreTokens())
			{
				String param = tokenizer.nextToken();
				pos = JVMStringImpl.indexOf(param, "=");
				if (pos != -1)
					table.put(JVMStringImpl.substring(param, 0, pos), JVMStringImpl.substring(param, (pos + 1)));
			}
			return table;
		}

		/// <summary>
		/// The first call sets PPRProcessStreamAccess as the manager's input stream renderer before
		/// fetching the context; later calls return the cached context.
		/// </summary>
		[JavaFlags(4)]
		public BOProcessContext getUserContext()
		{
			if (_userContext == null)
			{
				ProcessManager _processManager = ProcessManager.getProcessManager();
				_processManager.setInputStreamRenderer("com.quavanex.PPRProcess.utils.PPRProcessStreamAccess");
				_userContext = _processManager.getProcessUserContext();
			}
			return _userContext;
		}

	}//RunPPRProcessControler
}
