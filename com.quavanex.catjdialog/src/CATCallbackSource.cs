/*
 * Keeps, for each notification, an ordered list of listener callbacks and calls them when the
 * notification is sent. addCallback and removeCallback both swap a transient listener for the
 * proxy listener, method and data given by the session's CATTransientCtrl server, so a
 * registration and its removal match the same entry. Entries are matched by listener identity,
 * method name and equal data. sendNotification calls each listener's method with the signature
 * (CATDialog, CATNotification, Object), passing the sender, the notification and the entry's data.
 * Failures are reported through the owning dialog's session.
 */
namespace com.quavanex.catjdialog
{

	using java.util;
	using CATError = com.quavanex.catjsystem.CATError;
	using CATSession = com.quavanex.catjsystem.CATSession;
	using CATTrace = com.quavanex.catjsystem.CATTrace;
	using CATCallTracker = com.quavanex.catjsystem.catjsyprofiler.CATCallTracker;

	/// <summary>
	/// CATCallbackSource is a generic class intended to handle call back to a listener.
	/// </summary>
	public class CATCallbackSource
	{
	  /// <summary>
	  /// One trace is shared by all instances, and sendNotification logs each delivery through it.
	  /// </summary>
	  private static CATTrace _trace = new com.quavanex.catjsystem.CATTrace("CATCallbackSource");
	  /// <summary>
	  /// Maps each CATNotification to a Vector of Callback entries in registration order. It is
	  /// null until the first addCallback and again after reset.
	  /// </summary>
	  private Hashtable _callbacks;

	  public CATCallbackSource()
	  {
	  }

	  public virtual void addCallback(CATNotification iNotification, object iListener, string iMethod, object iData)
	  {
		// Takes the instance monitor, the same one that sendNotification locks and that the
		// Synchronized removeCallback and reset hold.
		lock (this)
		{
		  // Only a dialog has a session, and the current session is used when its own is null.
		  // Without a session or a server, the listener is registered as given.
		  if (this is CATDialog)
		  {
			CATSession session = ((CATDialog) this).getSession();
			if (session == null)
			{
			  session = CATSession.getCurrentSession();
			}
			if (session != null)
			{
			  CATTransientCtrlServer server = (CATTransientCtrlServer) com.quavanex.catjsystem.CATServerManager.getServer(session.getEnv(), "CATTransientCtrl");
			  if (server != null)
			  {
				if (server.isTransient(session, iListener))
				{
				  iListener = server.getCallbackListener(session, iListener);
				  // getCallbackData receives the caller's method name, so iMethod is reassigned
				  // only after it.
				  iData = server.getCallbackData(iMethod, iData);
				  iMethod = server.getCallbackMethod();
				}
			  }
			}
		  }

		  Callback callBack = new Callback();
		  callBack._target = iListener;
		  callBack._method = iMethod;
		  callBack._data = iData;

		  if (_callbacks == null)
		  {
			_callbacks = new Hashtable();
		  }
		  Vector v = (Vector) _callbacks.get(iNotification);
		  if (v == null)
		  {
			v = new Vector();
			_callbacks.put(iNotification, v);
		  }

		  // We should not add the same callback to a notification if it's already defined.
		  Enumeration cbs = v.elements();
		  while (cbs.hasMoreElements())
		  {
			Callback cb = (Callback) cbs.nextElement();
			// Compares the listener by identity and the method name exactly. For example,
			// registering (l, "onClick", "A") twice keeps one entry, while a later (l, "onClick",
			// "B") adds a second.
			if (callBack._target == cb._target && iMethod.CompareTo(cb._method) == 0)
			{
			  bool dataChange = false;

			  if (callBack._data == null)
			  {
				if (cb._data != null)
				{
				  dataChange = true;
				}
			  }
			  else
			  {
				if (!callBack._data.Equals(cb._data))
				{
				  dataChange = true;
				}
			  }

			  if (!dataChange)
			  {
				return;
			  }
			}
		  }

		  try
		  {
			// Checks that the listener's class has a public method with the callback signature. If
			// it does not, Assert reports it, and the entry is still appended below.
			com.ms.vjsharp.lang.ObjectImpl.getClass(iListener).getMethod(iMethod, new java.lang.Class[]{java.lang.Class.FromType(typeof(CATDialog)), java.lang.Class.FromType(typeof(CATNotification)), java.lang.Class.FromType(typeof(object))});
		  }
		  catch (java.lang.NoSuchMethodException)
		  {
			Assert("CATJDialog", "CallbackError", "Class [" + com.ms.vjsharp.lang.ObjectImpl.getClass(iListener).getName() + "] has no public callback method " + iMethod + "( CATDialog, CATNotification, Object )");
		  }

		  v.addElement(callBack);
		}
	  }

	  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	  public virtual void removeCallback(CATNotification iNotification, object iListener, string iMethod, object iData)
	  {
		if (_callbacks == null)
		{
		  return;
		}
		// A transient listener was registered through its proxy, so it is removed the same way.
		CATSession session = !(this is CATDialog) ? null : (((CATDialog) this).getSession() ?? CATSession.getCurrentSession());
		CATTransientCtrlServer server = session == null ? null : (CATTransientCtrlServer) com.quavanex.catjsystem.CATServerManager.getServer(session.getEnv(), "CATTransientCtrl");
		if (server != null && server.isTransient(session, iListener))
		{
		  iListener = server.getCallbackListener(session, iListener);
		  iData = server.getCallbackData(iMethod, iData);
		  iMethod = server.getCallbackMethod();
		}
		Vector v = (Vector) _callbacks.get(iNotification);
		if (v == null)
		{
		  return;
		}
		Enumeration callBacks = v.elements();
		while (callBacks.hasMoreElements())
		{
		  Callback callBack = (Callback) callBacks.nextElement();

		  // Only the first entry with the same listener, method and equal data is removed; entries
		  // that differ only in data stay.
		  if (iListener == callBack._target && iMethod.CompareTo(callBack._method) == 0)
		  {
			bool dataChange = false;

			if (iData == null)
			{
			  if (callBack._data != null)
			  {
				dataChange = true;
			  }
			}
			else
			{
			  if (!iData.Equals(callBack._data))
			  {
				dataChange = true;
			  }
			}

			if (!dataChange)
			{
			  v.removeElement(callBack);
			  // An emptied list is dropped so that hasCallback reports false for that
			  // notification.
			  if (v.size() == 0)
			  {
				_callbacks.remove(iNotification);
			  }
			  return;
			}
		  }
		}
	  }

	  public virtual bool hasCallback(CATNotification iNotification)
	  {
		// Returns true only when at least one entry is registered, and reads the table without
		// taking the lock.
		if (_callbacks == null)
		{
		  return false;
		}
		Vector v = (Vector) _callbacks.get(iNotification);
		if (v == null || v.size() <= 0)
		{
		  return false;
		}
		return true;
	  }

	  /// <summary>
	  /// Empties every listener list before dropping the table.
	  /// </summary>
	  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	  public virtual void reset()
	  {
		if (_callbacks != null)
		{
		   Enumeration notifications = _callbacks.elements();
		   while (notifications.hasMoreElements())
		   {
		   Vector v = (Vector) notifications.nextElement();
		   v.removeAllElements();
		   }
		   _callbacks.clear();
		   // Afterwards the table is null, so the next addCallback creates a fresh one.
		   _callbacks = null;
		}
	  }

	  public virtual void sendNotification(CATNotification iNotification)
	  {
		// Dispatch runs entirely under the instance lock, so every callback executes while the
		// lock is held.
		lock (this)
		{
		  if (_callbacks != null)
		  {
			Vector v = (Vector) _callbacks.get(iNotification);
			if (v != null)
			{
			  // Walks a copy, so callbacks that add or remove listeners for this notification
			  // change the stored list but not the current pass.
			  v = (Vector) v.clone();
			  java.lang.Class[] methodSig = new java.lang.Class[]{java.lang.Class.FromType(typeof(CATDialog)), java.lang.Class.FromType(typeof(CATNotification)), java.lang.Class.FromType(typeof(object))};
			  object[] methodArgs;
			  methodArgs = new object[3];
			  // The sender argument is the source only when it is a CATDialog and null otherwise.
			  // methodArgs is reused across listeners, and only the data slot changes.
			  if (this is CATDialog)
			  {
				methodArgs[0] = this;
			  }
			  else
			  {
				methodArgs[0] = null;
			  }
			  methodArgs[1] = iNotification;
			  Enumeration callBacks = v.elements();
			  while (callBacks.hasMoreElements())
			  {
				Callback callBack = (Callback) callBacks.nextElement();
				_trace.println("sendNotification [" + iNotification + "] from [" + this + "] to [" + callBack._target + "]");
				methodArgs[2] = callBack._data;
				try
				{
				  CATSession session = !(this is CATDialog) ? null : ((CATDialog) this).getSession();
				  CATCallTracker.trackCall(session, this, "sendNotification(" + iNotification + ")", callBack._target, callBack._method, methodSig, methodArgs);
				}
				catch (java.lang.reflect.InvocationTargetException e)
				{
				java.lang.Throwable t = e.getTargetException();
				  // A runtime exception from the listener is rethrown unwrapped, which ends
				  // delivery to the remaining listeners. A CATError is shown in an error box when
				  // the source is a dialog.
				  if (t is java.lang.RuntimeException)
				  {
					throw (java.lang.RuntimeException) t;
				  }
				  else if (t is CATError)
				  {
					if (this is CATDialog)
					{
					  ((CATDialog) this).errorBox((CATError) t);
					}
				  }
				  else
				  {

					Assert("CATJDialog", "CallbackError", "sendNotification failed, application exception in " + com.ms.vjsharp.lang.ObjectImpl.getClass(callBack._target).getName() + "." + callBack._method + " : " + t.getMessage());
				  }
				}
				catch (java.lang.NoSuchMethodException)
				{
				  Assert("CATJDialog", "CallbackError", "sendNotification failed, target of class [" + com.ms.vjsharp.lang.ObjectImpl.getClass(callBack._target).getName() + "] has no method " + callBack._method + "(CATDialog,CATNotification,Object)");
				}
				catch (java.lang.IllegalAccessException)
				{
				  Assert("CATJDialog", "CallbackError", "sendNotification failed, target of class [" + com.ms.vjsharp.lang.ObjectImpl.getClass(callBack._target).getName() + "] has no accessible (public) method " + callBack._method + "(CATDialog,CATNotification,Object)");
				}
				catch (System.Exception )
				{
				  // Any other failure is reported without its message, and delivery continues with
				  // the next listener.
				  Assert("CATJDialog", "CallbackError", "sendNotification failed, application exception in " + com.ms.vjsharp.lang.ObjectImpl.getClass(callBack._target).getName() + "." + callBack._method);
				}
			  }
			}
		  }
		}
	  }

	  private void Assert(string iFramework, string iMessage, string iDetails)
	  {
		// Reports through the dialog's session; for a source that is not a CATDialog the report is
		// dropped.
		if (this is CATDialog)
		{
		  ((CATDialog) this).getSession().Assert(iFramework, iMessage, iDetails);
		}
	  }
	}
}
