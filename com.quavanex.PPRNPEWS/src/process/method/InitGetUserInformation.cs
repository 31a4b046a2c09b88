/*
 * A business-object method that packs two strings into a UserNamePassword and pairs it with a new
 * ReplicaHolder, giving both as its two results. run validates the inputs and builds the results,
 * and getResults then hands them out. getErrorCode reports the 1 set by the constructor. The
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
using com.quavanex.pprgenericws;
using com.quavanex.catjwsitype;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.catjwsinfra;
using java.lang;
using java.util;
namespace com.quavanex.PPRNPEWS.process.method
{	
	public class InitGetUserInformation : BOMethodStdImpl
	{
		/// <summary>
		/// Empty until run. Afterwards index 0 holds the UserNamePassword and index 1 the
		/// ReplicaHolder.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public System.Object[] obj_result;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public BOUserExeAccessContext _context;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public int result_code;

		public InitGetUserInformation()
		{
			// An empty array rather than null, so calling getResults before run yields zero
			// results.
			obj_result = new System.Object[0];
			// Nothing in this class changes result_code, so getErrorCode reports 1 unless a caller
			// writes the public field.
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
				throw new com.quavanex.corefoundation.BODataInterfaces.BOMethodExecutionException(new com.quavanex.BOInterfaces.exception.BOException("Missing parameter to execute InitGetUserInformation method"));
            
			
			{
				// Inputs beyond the second are ignored. The first two must be strings or null, or
				// the casts throw InvalidCastException; null values are passed on unchanged.
				obj_result = new System.Object[2]; 
				// inputs[0] and inputs[1] go to the UserNamePassword constructor in that order.
				obj_result[0] = new UserNamePassword((System.String)inputs[0], (System.String)inputs[1]); 
				// A fresh holder is made on every run, so results from separate runs never share
				// one.
				obj_result[1] = new ReplicaHolder();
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
			// Returns the live array. A second run replaces it with a new array rather than
			// overwriting it.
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
