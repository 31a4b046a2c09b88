using System;
using com.ms.vjsharp.lang;
using System.Collections;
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
using com.quavanex.catjwsitype;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.catjwsinfra;
using java.lang;
using com.quavanex.pprgenericws;
using java.util;
namespace com.quavanex.PPRNPEWS.process.method
{	
	public partial class RetrieveAdapterCredentials : BOMethodStdImpl
	{
		/// <summary>
		/// Never replaced after the constructor, so callers always get an empty array back.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public System.Object[] obj_result;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public BOUserExeAccessContext _context;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public int result_code;

		/// <summary>
		/// setExecutionContext
		/// </summary>
		/// <param name="iCtx"></param>
		public virtual void  setExecutionContext(BOUserExeAccessContext iCtx)
		{
			_context= iCtx;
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
            
			
			// The session is at index 0 and the adapter name at index 1. The credential table
			// comes from WASretreiveSSOCredential below.
			java.util.Hashtable credentialsTable = WASretreiveSSOCredential((CATSession)inputs[0], (System.String)inputs[1]);
			// Credentials are copied only into a writable user context. With any other context
			// type, or no table, the call does nothing and still succeeds.
			if ((credentialsTable != null) && (_context is BOUserExeContext))
			{
				// Each key and value is cast to a string, so a non-string entry throws part-way
				// and leaves the earlier entries already in the context. A key that already exists
				// in the context is overwritten.
				Enumeration creds = credentialsTable.keys();
				System.String credentialKey;
				while (creds.hasMoreElements())
				{
					credentialKey = (System.String)creds.nextElement();
					((BOUserExeContext) _context).putValue(credentialKey, (System.String) credentialsTable.get(credentialKey));
				}
			}
		}

		/// <summary>
		/// SSO credentials (name to value) for the adapter on the web service it is registered with in the
		/// session; null when the session has no register manager.
		/// </summary>
		private java.util.Hashtable WASretreiveSSOCredential(CATSession iSession, System.String adapter)
		{
			WSRegisterManager registerManager = WSRegisterManager.getRegisterManager(iSession);
			if (registerManager == null)
				return null;
			return com.quavanex.PPRNPEWS.sso.PrereqOnSSO.retreiveSSOCredentialAsHashtable(CATTrace.getTrace(), iSession, adapter, registerManager.getWebServiceForAdapter(adapter));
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
		/// <summary>
		/// attachedOn
		/// </summary>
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
		/// Results start empty and the code is 1, and run leaves both unchanged.
		/// </summary>
		public RetrieveAdapterCredentials()
		{
			obj_result = new System.Object[0];

			result_code = 1;
		}
		/// <summary>
		/// Shallow copy after the runtime clone check. The result array and the context are shared
		/// with the original.
		/// </summary>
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
