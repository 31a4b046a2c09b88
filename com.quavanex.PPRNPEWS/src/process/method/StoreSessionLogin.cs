/*
 * A business-object method that registers a session token with the WSRegisterManager of a session.
 * run expects the token holder at index 0, the CATSession at index 1 and the string to register
 * the token under at index 2. It registers only when that string is not null. It produces no
 * results: getResults stays the empty array from the constructor, getErrorCode reports 1, and the
 * message, event and exception getters return null.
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
using com.quavanex.PPRNBregistry.services.register;
using com.quavanex.catjwsitype;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.catjwsinfra;
using java.lang;
using java.util;
namespace com.quavanex.PPRNPEWS.process.method
{	
	public class StoreSessionLogin : BOMethodStdImpl
	{
		/// <summary>
		///  COMPONENT_NAME is the component name under which trace messages are issued.
		/// </summary>
		
		public static System.String COMPONENT_NAME = "PPRPWS.Webservice.StoreSessionLogin";
		/// <summary>
		/// Whether each input is set is traced at level 32, never its value: the token holder carries the session token.
		/// </summary>
		private static CATIMonitor _trace = CATMonitorManager.getMonitor(StoreSessionLogin.COMPONENT_NAME);
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public System.Object[] obj_result;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public BOUserExeAccessContext _context;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public int result_code;

		public StoreSessionLogin()
		{
			// Never replaced, so getResults still returns this empty array after run.
			obj_result = new System.Object[0];
			// run does not change this value, so a skipped registration and a completed one both
			// report 1.
			result_code = 1;
		}

		/// <summary>
		/// setExecutionContext
		/// </summary>
		/// <param name="ctx"></param>
		public virtual void  setExecutionContext(BOUserExeAccessContext ctx)
		{
			// Stored as given; the registration in run takes its session from the inputs instead.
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
			if (inputs == null || inputs.Length < 3)
				throw new com.quavanex.corefoundation.BODataInterfaces.BOMethodExecutionException(new com.quavanex.BOInterfaces.exception.BOException("Missing parameter to execute ExecuteQuery method"));
			// Example: inputs of a token holder, a session and null give three trace lines, the
			// third with null?=true, and then nothing is registered.
			for (int i = 0; i < ( inputs.Length ); i++)
				_trace.traceText(32 , ">>>>>> StoreSessionLogin input["+i+"] null?=" + (inputs[i] == null ? "true" : "false"));
            
			// inputs[0] must be a SessionTokenHolder, because the value is read after a cast to
			// that concrete class, and inputs[1] must be a CATSession. The register manager is
			// used directly, so the session must have one or the call throws. A null inputs[2]
			// skips registration silently, with no error code or exception.
			if (inputs[2] != null)
				WSRegisterManager.getRegisterManager((CATSession)inputs[1]).registerSessionToken((System.String)inputs[2], ((SessionTokenHolder)(((ISessionTokenHolder)inputs[0]))).getValue());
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
			// Returns the constructor's array as is.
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
			// Null rather than an empty array; a caller must check for null here and in the two
			// getters below.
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
