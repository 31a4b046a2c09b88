/*
 * A method plug-in that only holds state: it keeps an execution context that none of its own
 * members read, returns the results and error code set at construction, reports no messages,
 * events or exception, and ignores attach and detach.
 */
using System;
using com.quavanex.catjsystem;
using com.quavanex.BOInterfaces.BODataInterfaces.context;
using com.quavanex.corefoundation.BODataInterfaces;
using com.quavanex.catjwsinfra;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.BOInterfaces.exception;
using com.quavanex.PPRNPEWS.sso;
using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.PPRNPEWS.process;
using com.quavanex.PPRNPEWS.utils;
using com.quavanex.catjwsinfra.catjfunction.natives;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjsystem.catjsyreplica;



namespace com.quavanex.PPRNPEWS.process.method
{
	/// <summary>
	/// Method plug-in with no run logic shown: the results stay an empty array and the error code
	/// stays 1.
	/// </summary>
	public class CollaborationLogonMethod : com.quavanex.corefoundation.BODataProviderInterfaces.BOMethodStdImpl
	{

	public CollaborationLogonMethod()
	{
    	// Initial state, returned as-is by getResults and getErrorCode.
    	this.obj_result = new object[0];
    	this.result_code = 1;
	}

	public virtual void setExecutionContext(BOUserExeAccessContext iCtx)
	{
    	this._context = iCtx;
	}

	public virtual object[] getResults()
	{
    	// Returns the field's own array, so a caller that changes its elements changes what later
    	// calls see.
    	return this.obj_result;
	}

	public virtual int getErrorCode()
	{
    	return this.result_code;
	}

	public virtual string[] getErrorMessages()
	{
    	// Null, not an empty array, so callers must check before iterating.
    	return null;
	}

	public virtual java.util.EventObject[] getEventsToSend()
	{
    	return null;
	}

	public virtual java.lang.Exception getExceptionToThrow()
	{
    	return null;
	}
	/// <summary>
	/// These fields are public, so other code can replace the results or error code between
	/// construction and the getters.
	/// </summary>
	public object[] obj_result;
	public BOUserExeAccessContext _context;
	public int result_code;

	/// <summary>
	/// The owner passed in is not stored.
	/// </summary>
	public virtual void attachedOn(BOObject iowner)
	{
	}

	public virtual void detached()
	{
	}

	}


}
