/*
 * A business-object method whose members only store and report state. The context passed to
 * setExecutionContext is kept, while the results and error code stay at the empty array and 1 set
 * in the constructor. The attach and detach hooks are empty, and the message, event and exception
 * getters return null, so a caller reading results gets none.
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
using com.quavanex.catjwsitype;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.catjwsinfra;
using java.lang;
using com.quavanex.pprgenericws.ssossoW34;
using java.util;
namespace com.quavanex.PPRNPEWS.process.method
{	
	public class InitSessionLogin : BOMethodStdImpl
	{
		/// <summary>
		/// Initialised to an empty array. As a public field it can be filled by a caller, and
		/// getResults then returns it directly.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public System.Object[] obj_result;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public BOUserExeAccessContext _context;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public int result_code;

		public InitSessionLogin()
		{
			// Every getter reports the empty array and code 1 until a caller writes the public
			// fields.
			obj_result = new System.Object[0];
			result_code = 1;
		}

		/// <summary>
		/// setExecutionContext
		/// </summary>
		/// <param name="ctx"></param>
		public virtual void  setExecutionContext(BOUserExeAccessContext ctx)
		{
			// Replaces any earlier context; null is accepted and stored as is.
			_context = ctx;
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
			// Returns the same array instance on every call, not a copy.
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
			// Returns null, not an empty array, as do the event and exception getters.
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
