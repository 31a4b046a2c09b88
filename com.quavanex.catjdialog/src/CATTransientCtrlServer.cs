/*
 * Marks listener classes as transient by exact class name and routes callbacks through per-session
 * wrappers. Classes are registered with addTransientClass, and isTransient answers false until
 * init has run. getCallbackListener returns a ListenerWrapper for a session and listener. A new
 * wrapper records itself in the session property "TransientCtrlList" and registers as a request
 * listener, so later calls reuse it until purgeWrappers clears them. getCallbackData packs a
 * method name and data into a MethodAndData, which the wrapper's onCallback, named by
 * getCallbackMethod, unpacks to reach the real listener.
 */
using com.ms.vjsharp.lang;
using System;
using static com.ms.vjsharp.lang.StringImpl;
namespace com.quavanex.catjdialog
{
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjsystem.catjsyprofiler;
using java.util;

public class CATTransientCtrlServer : CATServer
  {
	/// <summary>
	/// Class names registered as transient, each stored as both key and value; created on the first
	/// addTransientClass, so null means none are registered.
	/// </summary>
	private Hashtable _transient ;
	/// <summary>
	/// Set only by init; until then isTransient reports false for every object.
	/// </summary>
	private bool      _activated ;
	private static CATIMonitor _trace = com.quavanex.catjsystem.catjsymonitor.CATJSyMonitorServices.getCATIMonitor("CATTransientCtrlServer");

	/// <summary>
	/// The server counts listeners as transient once the host has started it.
	/// </summary>
	public override void init(com.quavanex.catjsystem.catjsyenv.CATEnvironment iEnv)
	  {
		_activated = true;
	  }

	public virtual  void addTransientClass(String iClassname)
	  {
		_trace.traceText("Add Transient Class: "+iClassname);
		if (_transient == null)
		  _transient = new Hashtable();
		// Registering the same name again just overwrites the entry.
		_transient.put(iClassname,iClassname);
	  }

	public virtual  bool isTransient(CATSession iSession, Object iObj)
	  {
		if (!_activated) return false;
		if (_transient == null) return false;
		// Matches the runtime class name exactly, so a subclass of a registered class is not
		// transient unless it is registered itself.
		return (_transient.get(ObjectImpl.getClass(iObj).getName()) != null);
	  }

	public virtual  Object getCallbackListener(CATSession iSession, Object iListener)
	  {
		ListenerWrapper wrapper = getWrapper(iSession,iListener);
		// The new wrapper's constructor stores itself via setWrapper, so the next call for the
		// same session and listener finds it.
		if (wrapper == null) wrapper = new ListenerWrapper(iSession,iListener);
		return wrapper;
	  }

	public virtual  Object getCallbackData(String iMethod, Object iData)
	  {
		return new MethodAndData(iMethod,iData);
	  }

	public virtual  String getCallbackMethod()
	  {
		// Names ListenerWrapper.onCallback, which expects as its data the MethodAndData built by
		// getCallbackData.
		return "onCallback";
	  }

	public static  CATTransientCtrlServer.ListenerWrapper getWrapper(CATSession iSession,Object iListener)
	  {
		// Wrappers live in a per-session Hashtable keyed by the listener object; no table yet
		// means no wrapper.
		Hashtable hash = (Hashtable)(iSession.getProperty("TransientCtrlList"));
		if (hash == null) return null;
		return (ListenerWrapper)hash.get(iListener);
	  }

	public static  void setWrapper(CATSession iSession,Object iListener,CATTransientCtrlServer.ListenerWrapper iWrapper)
	  {
		Hashtable hash = (Hashtable)iSession.getProperty("TransientCtrlList");
		// The table is created on the first store.
		if (hash == null) { hash = new Hashtable(); iSession.setProperty("TransientCtrlList",hash); };
		hash.put(iListener,iWrapper);
	  }

	/// <summary>
	/// Drops every wrapper for the session at once, with its request listener; the next
	/// getCallbackListener builds fresh ones.
	/// </summary>
	public static  void purgeWrappers(CATSession iSession)
	  {
		Hashtable hash = (Hashtable)iSession.getProperty("TransientCtrlList");
		if (hash != null) for (Enumeration e = hash.elements(); e.hasMoreElements(); ) iSession.removeRequestListener((ListenerWrapper)e.nextElement());
		iSession.removeProperty("TransientCtrlList");
	  }
public class ListenerWrapper : CATRequestListener
	  {

		private Object      _listener;
		private java.lang.Class _class;
		private Hashtable   _fields;

public ListenerWrapper(CATSession iSession,Object iListener)
		  {
			_listener = iListener;
			_class = ObjectImpl.getClass(iListener);
			// Recording itself in the session table is what lets getWrapper reuse it and lets
			// purgeWrappers remove it as a request listener.
			setWrapper(iSession,iListener,this);
			iSession.addRequestListener(this);
		  }

public virtual  void start(CATSession iSession)
		  {
		  }

public virtual  void stop(CATSession iSession)
		  {
		  }

/// <summary>
/// Calls the wrapped listener's method with the data given at registration.
/// </summary>
public virtual  void onCallback(CATDialog iDialog, CATNotification iNotification, Object iData)
		  {
			// The data must be a MethodAndData. The parameter types passed describe a target
			// taking (CATDialog, CATNotification, Object), and it receives the data stored at
			// registration as its third argument.
			MethodAndData md = (MethodAndData)iData;
			CATCallTracker.trackCall(iDialog.getSession(), iDialog, md._method, _listener, md._method,
				new java.lang.Class[] { java.lang.Class.FromType(typeof(CATDialog)), java.lang.Class.FromType(typeof(CATNotification)), java.lang.Class.FromType(typeof(Object)) },
				new Object[] { iDialog, iNotification, md._data });
		  }

public virtual  Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

public override string ToString()
			{return (ObjectImpl.jloToString(this));}

	}
	private class MethodAndData
{

public  MethodAndData(String iMethod,Object iData)
  {
    _method = iMethod;
    _data = iData;
  }

public String _method;
public Object  _data;

/// <summary>
/// Equal when the method names match and the data are both null or equal by Equals.
/// </summary>
public override bool Equals(Object iObj)
  {
    if (!(iObj is MethodAndData)) return false;
    if (!equals(_method,((MethodAndData)iObj)._method)) return false;
    if (_data == null) return (((MethodAndData)iObj)._data == null);
    return _data.Equals(((MethodAndData)iObj)._data);
  }

public override int GetHashCode()
  {
    // Hashes only the method name, which stays consistent with Equals since equal objects share a
    // name.
    return hashCode(_method);
  }

public virtual Object MemberwiseClone()
{
	ObjectImpl.clone(this);
	return base.MemberwiseClone();
}

public override string ToString()
{return (ObjectImpl.jloToString(this));}

}

public CATTransientCtrlServer()
{
}

public virtual Object MemberwiseClone()
{
	ObjectImpl.clone(this);
	return base.MemberwiseClone();
}

public override string ToString()
{return (ObjectImpl.jloToString(this));}

}
}
