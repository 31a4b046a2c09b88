/*
 * A business-object method whose run checks that at least two inputs were given and traces each of
 * them, without computing anything. The results therefore stay the empty array made by the
 * constructor, and the error code stays 1. The message, event and exception getters return null. A
 * caller sets the context, calls run to validate and log the inputs, then reads getResults, which
 * yields zero results.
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
using com.quavanex.catjwsitype;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.catjwsinfra;
using java.lang;
using java.util;
namespace com.quavanex.PPRNPEWS.process.method
{	
	public class PrepareQueryObject : BOMethodStdImpl
	{
		/// <summary>
		///  COMPONENT_NAME is the component name under which trace messages are issued.
		/// </summary>
		
		public static System.String COMPONENT_NAME = "PPRPWS.Webservice.PrepareQueryObject";
		/// <summary>
		/// One monitor, named by COMPONENT_NAME, is shared by all instances; run writes its input
		/// trace lines to it.
		/// </summary>
		private static CATIMonitor _trace = CATMonitorManager.getMonitor(PrepareQueryObject.COMPONENT_NAME);
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public System.Object[] obj_result;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public BOUserExeAccessContext _context;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public int result_code;

		public PrepareQueryObject()
		{
			// Stays the empty array after run, since run never assigns it.
			obj_result = new System.Object[0];
			// No method here changes this value, so getErrorCode reports 1 even after run has
			// thrown.
			result_code = 1;
		}

		/// <summary>
		/// setExecutionContext
		/// </summary>
		/// <param name="ctx"></param>
		public virtual void  setExecutionContext(BOUserExeAccessContext ctx)
		{
			// Kept for the caller; run works only from its inputs.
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
			// Each input, however many, is traced through its string form with no tracing-level
			// check, and nothing else is done with them. Example: a single input throws in the
			// check above before any tracing, while three inputs give three trace lines.
			for (int i = 0; i < ( inputs.Length ); i++)
				_trace.traceText(">>>>>> input=" + inputs[i]);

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
			// Returns the field itself, which run leaves unchanged.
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
			// Null signals no messages; the event and exception getters below follow the same
			// rule.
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
