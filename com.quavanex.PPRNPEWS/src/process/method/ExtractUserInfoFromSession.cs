/*
 * Reads the user identifier from a CATSession passed as the first input and stores it as the
 * method's single result. Each input is first printed to standard output, and the error code stays
 * at the 1 set in the constructor.
 */
using System;
using com.quavanex.catjsystem;
using com.quavanex.corefoundation.BODataInterfaces;
using com.quavanex.BOInterfaces.exception;
using com.quavanex.BOInterfaces.BODataInterfaces.context;
using com.quavanex.BOInterfaces.BODataInterfaces;



namespace com.quavanex.PPRNPEWS.process.method
{
	public class ExtractUserInfoFromSession : com.quavanex.corefoundation.BODataProviderInterfaces.BOMethodStdImpl
	{

	public ExtractUserInfoFromSession()
	{
        obj_result = new object[0];
    	result_code = 1;
	}

	public virtual void setExecutionContext(BOUserExeAccessContext ctx)
	{
    	this._context = ctx;
	}

	public virtual void run(object[] inputs)
	{
    	// At least one input is required, and the first must be a CATSession or the cast below
    	// throws.
    	if (inputs == null || inputs.Length < 1)
        	throw new BOMethodExecutionException(new BOException("Missing parameter to execute PrepareUserInfoFromSession method"));
    	int i;
    	// Prints each input, including any beyond the first, which run otherwise ignores.
    	for (i = 0; i < inputs.Length; i++)
        	java.lang.System.@out.println(">>>>>> input=" + inputs[i]);
    	CATSession session = (CATSession)inputs[0];
    	obj_result = new object[1];
    	obj_result[0] = session.getUserID();
	}
	public object[] obj_result;
	public BOUserExeAccessContext _context;
	public int result_code;

	public virtual void attachedOn(BOObject iowner)
	{
	}

	public virtual void detached()
	{
	}

	public virtual object[] getResults()
	{
    	return obj_result;
	}

	public virtual int getErrorCode()
	{
    	return result_code;
	}

	public virtual string[] getErrorMessages()
	{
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
	}


}
