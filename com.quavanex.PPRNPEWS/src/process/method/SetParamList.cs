/*
 * A business-object method that keeps an execution context and reports fixed results: an empty
 * result array, error code 1, and null for error messages, events and the exception to throw. Its
 * attach and detach hooks do nothing. No member of the class changes the result fields once the
 * constructor has set them.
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
using java.util;
namespace com.quavanex.PPRNPEWS.process.method
{
	public class SetParamList : BOMethodStdImpl
	{
		/// <summary>
		/// These fields are public, so code outside the class may overwrite them; getResults and
		/// getErrorCode return whatever they hold.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public System.Object[] obj_result;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public BOUserExeAccessContext _context;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public int result_code;
		public SetParamList()
		{
			// Zero-length, so getResults yields an empty array rather than null.
			obj_result = new System.Object[0];

			// Stays null until setExecutionContext is called, which matches the field's default.
			_context = null;
			result_code = 1;
		}
		
		/// <summary>
		/// setExecutionContext
		/// </summary>
		/// <param name="ctx"></param>
		virtual public void  setExecutionContext(BOUserExeAccessContext ctx)
		{
			// Overwrites any earlier context, including with null.
			_context = ctx;
		}
		
		

		/// <summary>
		/// attachedOn
		/// </summary>
		/// <param name="iowner"></param>
		virtual public void  attachedOn(BOObject iowner)
		{
		}
		
		/// <summary>
		/// detached
		/// </summary>
		virtual public void  detached()
		{
		}
		
		/// <summary>
		/// getResults
		/// </summary>
		/// <exception cref="corefoundation.BODataInterfaces.BOMethodExecutionException">
		/// BOMethodExecutionException
		/// </exception>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/quavanex/corefoundation/BODataInterfaces/BOMethodExecutionException;")]
		virtual public System.Object[] getResults()
		{
			// No copy is made; callers receive the stored array.
			return obj_result;
		}
		
		/// <summary>
		/// getErrorCode
		/// </summary>
		virtual public int getErrorCode()
		{
			return result_code;
		}
		
		/// <summary>
		/// getErrorMessages
		/// </summary>
		virtual public System.String[] getErrorMessages()
		{
			return null;
		}
		
		/// <summary>
		/// getEventsToSend
		/// </summary>
		virtual public EventObject[] getEventsToSend()
		{
			// EventObject resolves to java.util.EventObject through the using directive, the same
			// type the other method classes name in full.
			return null;
		}
		
		/// <summary>
		/// getExceptionToThrow
		/// </summary>
		virtual public java.lang.Exception getExceptionToThrow()
		{
			return null;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        virtual public System.Object MemberwiseClone()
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
