/*
 * Wraps WSDatasConvertor.convertFrom as a business-object method: run takes a ReplicaHolder and a
 * table name, converts that table into a WSDatasResultSet, and stores it as the single result that
 * getResults returns. Before run, or if run throws, getResults returns the empty array set in the
 * constructor.
 */
using System;
using com.quavanex.catjsystem;
using com.quavanex.corefoundation.BODataInterfaces;
using com.quavanex.BOInterfaces.exception;
using com.quavanex.BOInterfaces.BODataInterfaces.context;
using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.PPRNPEWS.utils;
using com.quavanex.PPRNBregistry.controler.interfaces.type;
using com.quavanex.catjwsinfra.catjwsitype;



namespace com.quavanex.PPRNPEWS.process.method
{
	public class ConvertDataSetToWSDatas : com.quavanex.corefoundation.BODataProviderInterfaces.BOMethodStdImpl
	{

	public ConvertDataSetToWSDatas()
	{
        obj_result = new object[0];
    	// The code starts at 1 and nothing here changes it, so getErrorCode reports 1 whether or
    	// not run has produced a result.
    	result_code = 1;
	}

	public virtual void setExecutionContext(BOUserExeAccessContext ctx)
	{
    	this._context = ctx;
	}

	public virtual void run(object[] inputs)
	{
    	// Inputs must be holder first, table name second; wrong element types fail in the casts
    	// below with InvalidCastException.
    	if (inputs == null || inputs.Length < 2)
        	throw new BOMethodExecutionException(new BOException("Missing parameter to execute ExecuteQuery method"));
    	ReplicaHolder replicaHolder = (ReplicaHolder)inputs[0];
    	string tableName = (string)inputs[1];
    	WSDatasResultSet resultSet = WSDatasConvertor.convertFrom(replicaHolder, tableName);
    	// The single element can be null when the replica or the table is missing, as convertFrom
    	// returns null then.
    	obj_result = new object[1];
    	obj_result[0] = resultSet;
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
