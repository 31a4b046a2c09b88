/*
 * A business-object method that takes a session and an adapter name, asks the session's
 * WSRegisterManager for the web service registered for that adapter, and returns it as the only
 * result. A caller sets the context, calls run, then reads getResults. getErrorCode reports the 1
 * set by the constructor unless a caller writes the public field. The error, event and exception
 * getters return null, so failures surface only as thrown exceptions or an unchanged result.
 */
using System;
using com.ms.vjsharp.lang;
using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.BOInterfaces.BODataInterfaces.context;
using com.quavanex.BOInterfaces.BODataInterfaces.type;
using com.quavanex.BOInterfaces.exception;
using com.quavanex.BOInterfaces.BODataInterfaces.imageregistry;
using com.quavanex.corefoundation.BODataProviderInterfaces;
using com.quavanex.corefoundation.BODataInterfaces;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.defaultkit.BOEngineImpl.type;
using com.quavanex.action;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.pprbregistry;
using com.quavanex.PPRNBregistry.services.register;
using com.quavanex.pprgenericws;
using com.quavanex.catjwsitype;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.catjwsinfra;
using com.quavanex.PPRNPEWS.server;
using java.lang;
using java.util;
namespace com.quavanex.PPRNPEWS.process.method
{	
	public class GetWebServiceForAdapter : BOMethodStdImpl
	{
		/// <summary>
		///  COMPONENT_NAME is the component name under which trace messages are issued.
		/// </summary>
		
		public static System.String COMPONENT_NAME = "PPRPWS.Webservice.GetWebServiceForAdapter";
		private static CATIMonitor _trace = CATMonitorManager.getMonitor(GetWebServiceForAdapter.COMPONENT_NAME);
		/// <summary>
		/// Starts as an empty array. Each run that finds a register manager replaces it with a
		/// one-element array.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public System.Object[] obj_result;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public BOUserExeAccessContext _context;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public int result_code;

		public GetWebServiceForAdapter()
		{
			obj_result = new System.Object[0];
			result_code = 1;
		}

		/// <summary>
		/// setExecutionContext
		/// </summary>
		/// <param name="ctx"></param>
		public virtual void  setExecutionContext(BOUserExeAccessContext ctx)
		{
			_context = ctx;
		}
		
		/// <summary>
		/// run
		/// </summary>
		/// <param name="inputs"></param>
		/// <exception cref="corefoundation.BODataInterfaces.BOMethodExecutionException">
		/// BOMethodExecutionException
		/// </exception>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/quavanex/corefoundation/BODataInterfaces/BOMethodExecutionException;")]
		public virtual void  run(System.Object[] inputs)
		{ 
	    	// check input parameter
			if (inputs == null || inputs.Length < 2)
				throw new com.quavanex.corefoundation.BODataInterfaces.BOMethodExecutionException(new com.quavanex.BOInterfaces.exception.BOException("Missing parameter to execute ExecuteQuery method"));
			// Every input is traced through its string form with no tracing-level check. Inputs
			// beyond the first two are logged but otherwise ignored.
			for (int i = 0; i < ( inputs.Length ); i++)
				_trace.traceText(">>>>>> input=" + inputs[i]);
			
			// inputs[0] must be a CATSession and inputs[1] a string, or the casts throw
			// InvalidCastException.
			WSRegisterManager registerManager = WSRegisterManager.getRegisterManager((CATSession)inputs[0]);
			// Without a register manager the results keep their previous value: the empty array on
			// a first run, or the last lookup on a reused instance.
			if (registerManager != null)
			{
				// A new array is made each time, so a result handed out earlier is not altered by
				// a later run.
				obj_result = new System.Object[1];
				obj_result[0] = registerManager.getWebServiceForAdapter((System.String)inputs[1]);
				_trace.traceText(">>>>>> adapter=" + obj_result[0]);
			}

		}
		
		/// <summary>
		/// attachedOn
		/// </summary>
		/// <param name="iowner"></param>
		public virtual void  attachedOn(BOObject iowner)
		{
		}
		
		/// <summary>
		/// detached
		/// </summary>
		public virtual void  detached()
		{
		}

		/// <summary>
		/// getResults
		/// </summary>
		/// <exception cref="corefoundation.BODataInterfaces.BOMethodExecutionException">
		/// BOMethodExecutionException
		/// </exception>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/quavanex/corefoundation/BODataInterfaces/BOMethodExecutionException;")]
		public virtual System.Object[] getResults()
		{
			// Returns the array itself, so a caller that writes into it changes what later callers
			// see.
			return obj_result;
		}
		
		/// <summary>
		/// getErrorCode
		/// </summary>
		public virtual int getErrorCode()
		{
			return result_code;
		}
		
		/// <summary>
		/// getErrorMessages
		/// </summary>
		public virtual System.String[] getErrorMessages()
		{
			return null;
		}

		/// <summary>
		/// getEventsToSend
		/// </summary>
		public virtual java.util.EventObject[] getEventsToSend()
		{
			return null;
		}
		
		/// <summary>
		/// getExceptionToThrow
		/// </summary>
		public virtual java.lang.Exception getExceptionToThrow()
		{
			return null;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		/// <summary>
		/// ToString
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
