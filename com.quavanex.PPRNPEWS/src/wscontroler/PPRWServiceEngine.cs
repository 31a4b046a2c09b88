using System;
using com.ms.vjsharp.lang;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyreplica;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjwsinfra;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.pprgenericws;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBbase.interfaces.implementation;
using com.quavanex.PPRNPEWS.utils;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBregistry.controler.interfaces;
using com.quavanex.PPRNBregistry.controler.interfaces.type;
using com.quavanex.PPRNBregistry.resources;
using com.quavanex.PPRNBregistry.services.register;

namespace com.quavanex.PPRNPEWS.wscontroler
{
	/// <summary>
	/// Engine that forwards repository requests to the web service registered for an adapter. Every
	/// public method first resolves the service name and session token for the adapter, and skips
	/// the remote call entirely when either is null.
	/// </summary>
	public class PPRWServiceEngine : PPRServiceEngine
	{
		public static string COMPONENT_NAME = "PPRWSServiceEngine implementation ";
		private static CATIMonitor	_trace					= PPRNBLoggerWrapper.getLogger().createMonitor(COMPONENT_NAME);
		private static CATIMonitor	_traceTime				= PPRNBLoggerWrapper.getLogger().createMonitor("TIME TRACING");

		/**
		 * Returns the WS description of an object : list of properties, attributes or any other
		 * informations.
		 * This method is used to create the shell of an object or a list of objects.
		 *
		 * @param _session
		 *            The session
		 * @param uid
		 *            The uid of the object
		 * @param _mask
		 *            The mask requested
		 * @return a WSDatasResultSet in which all the information regarding the object
		 *         have been gathered
		 * @exception CATPPRCtrlError
		 *                when the function fails
		 */
		[Obsolete]
		public virtual WSDatasResultSet getObjectProperties(CATSession _session, PortalUID uid, string _mask)
		{
		    // The service name and the token are both looked up per call for the uid's adapter. If
		    // either lookup returns null, no request is sent and the method returns null.
		    string webServiceName = WSRegisterManager.getRegisterManager(_session).getWebServiceForAdapter(uid.getAdapter());
			SessionToken sessionToken = WSRegisterManager.getRegisterManager(_session).getSessionToken(uid.getAdapter());
			WSDatasResultSet result = null;
			
			if(sessionToken != null && webServiceName != null)
			{
				// Elapsed time is logged as the difference of two millisecond clocks around the
				// whole call. For example, 1000 and 1250 are logged as End(250).
				long t = java.lang.System.currentTimeMillis() ;
				
				_traceTime.traceText("getObjectProperties Start(0)") ;
				
				// The located service is cast to the generic services interface. A service
				// registered under this name must implement that interface.
				IPPRGenericServices2 lProxy = (IPPRGenericServices2) CATServiceManager.getInstance().findService(webServiceName);
				_trace.traceText(webServiceName + " lProxy null?=" + (lProxy == null ? "true" : "false"));
				if (lProxy == null) throw new CATPPRCtrlError(null, COMPONENT_NAME, "MsgWebService_error");
				
				Identifier of = new Identifier();
				// The object is identified to the service by the bytes of the uid's string form,
				// not by separate fields.
				of.setIdentifier(StringImpl.getBytes(uid.ToString()));

				// The mask name is sent wrapped in a MaskName element. A mask of "Default" becomes
				// "<MaskName>Default</MaskName>".
				SelectClause sc = new SelectClause("<MaskName>" + _mask + "</MaskName>");
				ReplicaHolder replicaHolder = new ReplicaHolder();
				Status status;
				try
				{
					status = lProxy.getObject(sessionToken, of, sc, replicaHolder);
					string strStatus = (status != null ? status.getStatus() : null);
					// Failure is detected by a case-insensitive search for "failed" anywhere in
					// the status text. "Query FAILED" and "failedLogin" both throw, and a null
					// status counts as success.
					if (strStatus != null && strStatus.ToLower().IndexOf("failed", StringComparison.Ordinal) != -1)
						throw new CATPPRCtrlError(new java.lang.Exception("getObjectProperties error"), COMPONENT_NAME, strStatus);
					// Conversion runs only when the status check passed, and it uses the uid's
					// type.
					result = WSDatasConvertor.convertFrom(replicaHolder, uid.getType());
				}
				catch (CATServiceException wsExp)
				{
					wsExp.printStackTrace();
					
					// As in the replica-holder overload below, the service exception is wrapped
					// in CATPPRCtrlError.
					throw new CATPPRCtrlError(wsExp, COMPONENT_NAME, "getObject error " + wsExp.getMessage());
				}
				
				long t2 = java.lang.System.currentTimeMillis() ;
				
				_traceTime.traceText("getObjectProperties End("+(t2-t)+")");

			}
			return result;
		}
		
		/**
		 * Returns the WS description of an object : list of properties, attributes or any other
		 * informations.
		 * This method is used to create the shell of an object or a list of objects.
		 *
		 * @param _session
		 *            The session
		 * @param uid
		 *            The uid of the object
		 * @param _mask
		 *            The mask requested
		 * @param replicaHolder
		 *            The result
		 * @exception CATPPRCtrlError
		 *                when the method fails
		 */
		public virtual void getObjectProperties(CATSession _session, PortalUID uid, string _mask, ReplicaHolder replicaHolder)
		{
		    // Same lookup as above. When the token or service is missing, the method returns
		    // without touching replicaHolder, so the caller sees whatever the holder already held.
		    string webServiceName = WSRegisterManager.getRegisterManager(_session).getWebServiceForAdapter(uid.getAdapter());
			SessionToken sessionToken = WSRegisterManager.getRegisterManager(_session).getSessionToken(uid.getAdapter());
			
			if(sessionToken != null && webServiceName != null)
			{
				_traceTime.traceText("getObjectProperties Start(0)") ;
				
				IPPRGenericServices2 lProxy = (IPPRGenericServices2) CATServiceManager.getInstance().findService(webServiceName);
				// The proxy diagnostic is built only when text tracing is on, which avoids the
				// string concatenation otherwise.
				if (_trace.isTracing(CATIMonitor.TextTracing))
	                _trace.traceText(webServiceName + " lProxy null?" + (lProxy == null ? "true" : "false"));  
				if (lProxy == null) throw new CATPPRCtrlError(null, COMPONENT_NAME, "MsgWebService_error");
				//Get the object definition
				Identifier of = new Identifier();
				of.setIdentifier(StringImpl.getBytes(uid.ToString()));

				SelectClause sc = new SelectClause("<MaskName>" + _mask + "</MaskName>");
				// execute action
				try
				{
	                // Only the remote getObject call is timed here, not the lookup or the proxy
	                // resolution.
	                long t = java.lang.System.currentTimeMillis() ;
	                
	                Status status = lProxy.getObject(sessionToken, of, sc, replicaHolder);
	                
	                long t2 = java.lang.System.currentTimeMillis() ;
	                
	                _traceTime.traceText("getObjectProperties End("+(t2-t)+")");

					string strStatus = (status != null ? status.getStatus() : null);
					// The status check uses the same case-insensitive "failed" search as the other
					// overload. It runs after the holder has already been filled by the service.
					if (strStatus != null && strStatus.ToLower().IndexOf("failed", StringComparison.Ordinal) != -1)
						throw new CATPPRCtrlError(new java.lang.Exception("getObjectProperties error"), COMPONENT_NAME, strStatus);
				}
				catch (CATServiceException wsExp)
				{
					wsExp.printStackTrace();
					
					// Service exceptions are wrapped in CATPPRCtrlError, so callers of this
					// overload must handle that error type.
					throw new CATPPRCtrlError(wsExp, COMPONENT_NAME, "getObject error " + wsExp.getMessage());
				}
			
			}	
		}
		
		/**
		 * Returns the WS description of a list of objects : list of properties, attributes or any other
		 * informations.
		 * This method is used to create the shell of an object or a list of objects.
		 *
		 * @param _session
		 *            The session
		 * @param uids
		 *            The uids of the objects
		 * @param _mask
		 *            The mask requested
		 * @param replicaHolder
		 *            The result
		 * @exception CATPPRCtrlError
		 *                when the method fails
		 */
		public virtual void getObjectsProperties(CATSession _session, PortalUID[] uids, string _mask, ReplicaHolder replicaHolder)
		{
			
			string webServiceName = null;
			string adapterID = null;
			SessionToken sessionToken = null;
			
			// The adapter, service and token all come from the first uid. An empty array leaves
			// them null, so no request is sent and replicaHolder is left as is.
			if(uids.Length>0) 
			{
			    adapterID = uids[0].getAdapter();
				webServiceName = WSRegisterManager.getRegisterManager(_session).getWebServiceForAdapter(adapterID);
				sessionToken = WSRegisterManager.getRegisterManager(_session).getSessionToken(adapterID);
			}

			if(sessionToken != null && webServiceName != null)
			{
				_traceTime.traceText("getObjectsProperties Start(0)") ;
				
				IPPRGenericServices2 lProxy = (IPPRGenericServices2) CATServiceManager.getInstance().findService(webServiceName);
				_trace.traceText(webServiceName + " lProxy null?=" + (lProxy == null ? "true" : "false"));
				if (lProxy == null) throw new CATPPRCtrlError(null, COMPONENT_NAME, "MsgWebService_error");
				//Get the object definition
				Identifier[] of = new Identifier[uids.Length];
				//send only id
				for(int i=0; i<uids.Length; i++)
				{
					// Only uids on the first uid's adapter get an identifier. Slots for other
					// adapters stay null but remain in the array, so the array length always
					// equals uids.Length. With uids on adapters A, B, A, slot 1 is null.
					if(adapterID.Equals(uids[i].getAdapter()))
					{
						of[i] = new Identifier();
						of[i].setIdentifier(StringImpl.getBytes(uids[i].ToString()));
					}
				}
				SelectClause sc = new SelectClause("<MaskName>" + _mask + "</MaskName>");
				// execute action
				try
				{
	                long t = java.lang.System.currentTimeMillis() ;
	                // All identifiers go out in a single getObjects request that fills the one
	                // shared holder.
	                Status status = lProxy.getObjects(sessionToken, of, sc, replicaHolder);
	                long t2 = java.lang.System.currentTimeMillis() ;
	                
	                _traceTime.traceText("getObjectsProperties End("+(t2-t)+")");

	                string strStatus = (status != null ? status.getStatus() : null);
					if (strStatus != null && strStatus.ToLower().IndexOf("failed", StringComparison.Ordinal) != -1)
						throw new CATPPRCtrlError(new java.lang.Exception("getObjectsProperties error"), COMPONENT_NAME, strStatus);
				}
				catch (CATServiceException wsExp)
				{
					wsExp.printStackTrace();
					
					throw new CATPPRCtrlError(wsExp, COMPONENT_NAME, "getObject error " + wsExp.getMessage());
				}
			
			}	
		}
		
		/**
		 * Queries the catalog service repository for the list of domains
		 * 
		 * @param _session
		 *            The session with the catalog
		 * @return The list of domain names
		 * @exception CATPPRCtrlError
		 *                If the query fails
		 */
		public virtual string[] getDomain(CATSession _session, string adapterID)
		{
			
		    // Returns domain names. When the token or service is missing, or the package list is
		    // null, the result is an empty array, never null.
		    string webServiceName = WSRegisterManager.getRegisterManager(_session).getWebServiceForAdapter(adapterID);
			SessionToken sessionToken = WSRegisterManager.getRegisterManager(_session).getSessionToken(adapterID);
			
			if(sessionToken != null && webServiceName != null)
			{
				long t = java.lang.System.currentTimeMillis() ;
				_traceTime.traceText("getDomain Start(0)") ;

				try
				{
					IPPRGenericServices2 lProxy = (IPPRGenericServices2) CATServiceManager.getInstance().findService(webServiceName);
					if (lProxy == null) throw new CATPPRCtrlError(null, COMPONENT_NAME, "MsgWebService_error");
					
					PackageDefinitionArrayHolder packages = new PackageDefinitionArrayHolder();
					// The returned status is not checked here. Only the holder's value decides the
					// result.
					Status status = lProxy.getPackagesDefinition(sessionToken, packages);
					
					// convert result
					PackageDefinition[] packageDef = packages.getValue();
					if(packageDef != null)
					{
						string[] str = new string[packageDef.Length];
						for (int i = 0; i < packageDef.Length; i++)
							str[i] = packageDef[i].getIdentifier().getName();
						
						long t2 = java.lang.System.currentTimeMillis() ;
						_traceTime.traceText("getDomain End("+(t2-t)+")") ;

					    return str;
					}
				}
				catch (CATServiceException wsExp)
				{
					wsExp.printStackTrace();
					
					throw new CATPPRCtrlError(wsExp, COMPONENT_NAME, "get_env_error");
				}
			}
			
			return new string[0];
		}
		
		/**
		 * Returns environments list.
		 * @param iSession the session
		 * @return LSString object
		 * @throws CATPPRCtrlError
		 */
		public virtual PPRNLSStringArrayIF getEnvironmentList(CATSession iSession, string adapter)
		{
			// Starts as null so that every path that produces no list falls back to the empty
			// array at the end.
			PPRNLSStringArrayIF tabStrings = null;
			// Get Authentication token
			string strWS = WSRegisterManager.getRegisterManager(iSession).getWebServiceForAdapter(adapter);
			SessionToken sessionToken = WSRegisterManager.getRegisterManager(iSession).getSessionToken(adapter);
			
			if(sessionToken != null && strWS != null)
			{
			    long t = 0;
			    // Start and End times are taken only while text tracing is on. Otherwise t stays 0
			    // and no End is logged, so the 0 is never used in a difference.
			    if(_traceTime.isTracing(CATIMonitor.TextTracing))
	            {
	                t = java.lang.System.currentTimeMillis() ;
	                _traceTime.traceText("getEnvironmentList Start(0)") ;
	            }
				try
				{
					//Get Service Proxy
					IPPRGenericServices2 lProxy = (IPPRGenericServices2) CATServiceManager.getInstance().findService(strWS);
					// A service name that resolves to no proxy yields the empty list instead of an
					// error.
					if (lProxy != null)
					{
						PackageDefinitionArrayHolder packages = new PackageDefinitionArrayHolder();
						Status status = lProxy.getPackagesDefinition(sessionToken, packages);
						
						// convert result
						PackageDefinition[] packageDef = packages.getValue();
						if(packageDef != null)
						{
							string[] tabid = new string[packageDef.Length];
							string[] tabName = new string[packageDef.Length];
							for (int i = 0; i < packageDef.Length; i++)
							{
							    // The id is the identifier's ID bytes turned into a string when
							    // present, and otherwise falls back to the name. The display text
							    // is the package alias.
							    tabid[i] = (packageDef[i].getIdentifier().getID() != null ? StringImpl.createString(packageDef[i].getIdentifier().getID()) : packageDef[i].getIdentifier().getName());
								tabName[i] = packageDef[i].getAlias();
							}
							tabStrings = new PPRNLSStringArray(tabid, tabName,false);
							
							if(_traceTime.isTracing(CATIMonitor.TextTracing))
							{
							    long t2 = java.lang.System.currentTimeMillis() ;
							    _traceTime.traceText("getEnvironmentList End("+(t2-t)+")") ;
							}
						}
					} //lProxy
				}
				catch (CATServiceException wsExp)
				{
				    _trace.traceException("PPRWSServiceEngine.getEnvironmentList("+adapter+")",wsExp);
					wsExp.printStackTrace();
					
					// A service exception here is traced and rethrown as CATPPRCtrlError with
					// the key "get_env_error", as in getDomain.
					throw new CATPPRCtrlError(wsExp, COMPONENT_NAME, "get_env_error");
				}
			}
				
			// Callers always get a non-null array, which is empty when nothing was listed.
			return tabStrings != null ? tabStrings : (new PPRNLSStringArray(new string[0]));
		}
		
		/**
		 * Queries the service for the list of type in a domain
		 * 
		 * @param _session
		 *            The session with the service
		 * @return The list of type names
		 * @exception CATPPRCtrlError
		 *                If the query fails
		 */
		public virtual string[] getTypes(CATSession _session, string adapterID, string domain)
		{
		    // Lists type names in a domain. This returns null, not an empty array, when the token
		    // or service is missing. A service exception is rethrown as CATPPRCtrlError.
		    string webServiceName = WSRegisterManager.getRegisterManager(_session).getWebServiceForAdapter(adapterID);
			SessionToken sessionToken = WSRegisterManager.getRegisterManager(_session).getSessionToken(adapterID);
			
			if(sessionToken != null && webServiceName != null)
			{
				long t = java.lang.System.currentTimeMillis() ;
				_traceTime.traceText("getTypes Start(0)") ;

				try
				{
					IPPRGenericServices2 lProxy = (IPPRGenericServices2) CATServiceManager.getInstance().findService(webServiceName);
					if (lProxy == null) throw new CATPPRCtrlError(null, COMPONENT_NAME, "MsgWebService_error");
					//create domain
					PackageIdentifier[] identifier = new PackageIdentifier[1];
					// The domain is sent as a single package identifier whose name and ID bytes
					// both come from the same domain string.
					identifier[0] = new PackageIdentifier(domain, StringImpl.getBytes(domain));
					
					ClassIdentifierArrayHolder classes = new ClassIdentifierArrayHolder();
					Status status = lProxy.getClassesShortDefinition(sessionToken, identifier, classes);
					
					// convert result
					ClassIdentifier[] tabClasses = classes.getValue();
					// A null class array from the service gives null, as a missing token does.
					if (tabClasses == null)
						return null;
					string[] str = new string[tabClasses.Length];
					for (int i = 0; i < tabClasses.Length; i++)
					    if(tabClasses[i]!=null)
							str[i] = tabClasses[i].getName();
					    else
							str[i] = "none";
					
					long t2 = java.lang.System.currentTimeMillis() ;
					_traceTime.traceText("getTypes End("+(t2-t)+")") ;
					
					return str;
				}
				catch (CATServiceException wsExp)
				{
					wsExp.printStackTrace();
					
					throw new CATPPRCtrlError(wsExp, COMPONENT_NAME, "get_type_error");
				}
			}
			
			// Reached when the token or service is missing.
			return null;
		}
		
		/**
		 * Returns types list.
		 * @param iSession the session
		 * @return LSString object
		 * @throws CATPPRCtrlError
		 */
		public virtual PPRNLSStringArrayIF getTypeList(CATSession iSession, string adapter, string environment)
		{
			PPRNLSStringArrayIF tabStrings = null;
			
			// Get Authentication token
			string strWS = WSRegisterManager.getRegisterManager(iSession).getWebServiceForAdapter(adapter);
			SessionToken sessionToken = WSRegisterManager.getRegisterManager(iSession).getSessionToken(adapter);
			
			if(sessionToken != null && strWS != null)
			{
			    long t = 0;
			    if(_traceTime.isTracing(CATIMonitor.TextTracing))
	            {
	                t = java.lang.System.currentTimeMillis() ;
	                _traceTime.traceText("getTypeList Start(0)") ;
	            }
				try
				{
					//Get Service Proxy
					IPPRGenericServices2 lProxy = (IPPRGenericServices2) CATServiceManager.getInstance().findService(strWS);
					
	                if (lProxy != null)
	                {
	    				//create domain
	    				PackageIdentifier[] identifier = new PackageIdentifier[1];
	    				// The environment is sent the same way as the domain in getTypes: its name
	    				// and its ID bytes come from the same string.
	    				identifier[0] = new PackageIdentifier(environment, StringImpl.getBytes(environment));
	    				
	    				ClassIdentifierArrayHolder classes = new ClassIdentifierArrayHolder();
	    				Status status = lProxy.getClassesShortDefinition(sessionToken, identifier, classes);
					
	    				// convert result
	    				ClassIdentifier[] tabClasses = classes.getValue();
	    				int i = 0;
	    				int count = 0;
	    				// A null class array is treated as zero classes, which produces an empty
	    				// PPRNLSStringArray rather than an error.
	    				if (tabClasses != null)
	    				    count = tabClasses.Length;
	                    string[] tabid = new string[count];
	                    string[] tabName = new string[count];
	    				
	    				for (i = 0; i < count; i++)
	                    {
	    					if(tabClasses[i]!=null)
	                        {
	                            // The id falls back to the name when the class has no ID bytes.
	                            // The display name is always the class name.
	                            tabid[i] = (tabClasses[i].getID() != null ? StringImpl.createString(tabClasses[i].getID()) : tabClasses[i].getName());
	                            tabName[i] = tabClasses[i].getName();
	                        }
	                        else
	                        {
	                            // Null entries become "none" for both id and name, so the
	                            // positions stay aligned with the service's array.
	                            tabid[i] = "none";
	                            tabName[i] = "none";
	                        }
	                    }
	                    
	                    tabStrings = new PPRNLSStringArray(tabid,tabName,false);
						
	    				if(_traceTime.isTracing(CATIMonitor.TextTracing))
	                    {
	                        long t2 = java.lang.System.currentTimeMillis() ;
	                        _traceTime.traceText("getTypeList End("+(t2-t)+")") ;
	                    }
	                }
				}
				catch (CATServiceException wsExp)
				{
					_trace.traceException("PPRWSServiceEngine.getTypeList("+adapter+","+environment+")",wsExp);
					wsExp.printStackTrace();
					
					// Traced and rethrown as CATPPRCtrlError with the key "get_type_error".
					throw new CATPPRCtrlError(wsExp, COMPONENT_NAME, "get_type_error");
				}
			}
			
			return tabStrings != null ? tabStrings : (new PPRNLSStringArray(new string[0]));
		}

		/**
		 * Returns the attributes definition of a type.
		 *
		 * @param iSession
		 *            The session
		 * @param adapterID
		 *            The adapter
		 * @param env
		 *            The environment of the type
		 * @param type
		 *            The type
		 * @param modeClause
		 *            The mode requested
		 * @param replicaHolder
		 *            The result
		 * @throws CATPPRCtrlError
		 *             when there is a problem with the Web service
		 */
		public virtual void getAttributesDefinition(CATSession iSession, string adapterID, string env, string type, ModeClause modeClause, ReplicaHolder replicaHolder)
		{
			string strWS = WSRegisterManager.getRegisterManager(iSession).getWebServiceForAdapter(adapterID);
			SessionToken sessionToken = WSRegisterManager.getRegisterManager(iSession).getSessionToken(adapterID);

			if(sessionToken != null && strWS != null)
			{
				long t = java.lang.System.currentTimeMillis() ;
				_traceTime.traceText("getAttributesDefinition Start(0)") ;

				try
				{
					IPPRGenericServices2 lProxy = (IPPRGenericServices2) CATServiceManager.getInstance().findService(strWS);
					if (lProxy == null) throw new CATPPRCtrlError(null, COMPONENT_NAME, "MsgWebService_error");
					// The type is sent with its name, its name bytes as ID, and the environment
					// bytes as its package.
					ClassIdentifier typeIdentifier = new ClassIdentifier(type, StringImpl.getBytes(type), StringImpl.getBytes(env));    
					
					// No extra classes are requested, so an empty array is passed.
					ClassIdentifier[] classes = new ClassIdentifier[0];
					// A null mode defaults to "QUERY".
					if(modeClause==null)
						modeClause = new ModeClause("QUERY");
					Status status = lProxy.getAttributesDefinition(sessionToken, typeIdentifier, classes, modeClause, replicaHolder);
					string strStatus = (status != null ? status.getStatus() : null);
					// A status containing "failed" in any case throws after the holder may already
					// have been written.
					if(strStatus != null && strStatus.ToLower().IndexOf("failed", StringComparison.Ordinal) != -1)
						throw new CATPPRCtrlError(new java.lang.Exception("getAttributesDefinition error"), COMPONENT_NAME, strStatus );
					
				}
				catch (CATServiceException wsExp)
				{
					// Service exceptions are rethrown without printing. The End time below is then
					// not logged.
					throw new CATPPRCtrlError(wsExp, COMPONENT_NAME, "getAttrError");
				}

				long t2 = java.lang.System.currentTimeMillis() ;
				_traceTime.traceText("getAttributesDefinition End("+(t2-t)+")") ;

			}

		}

		/**
		 * Returns the expand of an object 
		 * 
		 * @param _session The session 
		 * @param uid The uid of the object 
		 * @param iRelationName The relation name to expand
		 * @param filters Any filters
		 * @param direction The direction 
		 * @param iNumberOfLevels The level of expand
		 * @param replicaHolder The result
		 * @throws CATPPRCtrlError when an error occurs
		 */
		public virtual void expandObject(CATSession _session, PortalUID uid, string iRelationName, PPRCriteria filters, int direction, int iNumberOfLevels, ReplicaHolder replicaHolder)
		{
			
		    // The filters and direction arguments are not passed to the service. The request
		    // always uses a new DirEnum and the selection "not defined".
		    string webServiceName = WSRegisterManager.getRegisterManager(_session).getWebServiceForAdapter(uid.getAdapter());
			SessionToken sessionToken = WSRegisterManager.getRegisterManager(_session).getSessionToken(uid.getAdapter());
			if(sessionToken != null && webServiceName != null)
			{
				try
				{
					IPPRGenericServices2 lProxy = (IPPRGenericServices2) CATServiceManager.getInstance().findService(webServiceName);
					if (lProxy == null) throw new CATPPRCtrlError(null, COMPONENT_NAME, "MsgWebService_error");
					Identifier of = new Identifier();
					of.setIdentifier(StringImpl.getBytes(uid.ToString()));

					DirEnum dirEnum = new DirEnum();
					SelectExpression sx = new SelectExpression("not defined");
	                // The expand depth is passed through unchanged as iNumberOfLevels. The
	                // returned status is not inspected.
	                Status status = lProxy.expandObject(sessionToken, of, iRelationName, dirEnum, sx , iNumberOfLevels, replicaHolder);
				}
				catch (CATServiceException wsExp)
				{
					throw new CATPPRCtrlError(wsExp, COMPONENT_NAME, "MsgWebService_error");
				}
			
			}	
		}
		
		/**
		 * Returns the expand of an object 
		 * @param _session The session 
		 * @param uid The uid of the object 
		 * @param iRelationName The relation name to expand
		 * @param filters Any filters
		 * @param direction The direction 
		 * @param iNumberOfLevels The level of expand
		 * @return The result
		 * @throws CATPPRCtrlError when an error occurs
		 */
		[Obsolete]
		public virtual WSDatasResultSet expandObject(CATSession _session, PortalUID uid, string iRelationName, PPRCriteria filters, int direction, int iNumberOfLevels)
		{
			// Timing covers the lookups too, and End is logged even when no request was sent.
			long t = java.lang.System.currentTimeMillis() ;
			
			_traceTime.traceText("expandObject Start(0)") ;
			_trace.traceText("\n\n******** expand ******\n\n") ;
			
		    string webServiceName = WSRegisterManager.getRegisterManager(_session).getWebServiceForAdapter(uid.getAdapter());
			_trace.traceText("\n ws = " + webServiceName) ;
			SessionToken sessionToken = WSRegisterManager.getRegisterManager(_session).getSessionToken(uid.getAdapter());
			// Only whether there is a token is logged, never the token itself.
			_trace.traceText("\n sessionToken null?=" + (sessionToken == null ? "true" : "false")) ;
			WSDatasResultSet result = null;

			_trace.traceText("sessionToken null?="+(sessionToken == null ? "true" : "false")+" ws "+webServiceName) ;
			
			if(sessionToken != null && webServiceName != null)
			{
				try
				{
						IPPRGenericServices2 lProxy = (IPPRGenericServices2) CATServiceManager.getInstance().findService(webServiceName);
						if (lProxy == null) throw new CATPPRCtrlError(null, COMPONENT_NAME, "MsgWebService_error");

						Identifier of = new Identifier();
						of.setIdentifier(StringImpl.getBytes(uid.ToString()));

						DirEnum dirEnum = new DirEnum();
						SelectExpression sx = new SelectExpression("not defined");
						ReplicaHolder replicaHolder = new ReplicaHolder();

	                    Status status = lProxy.expandObject(sessionToken, of, iRelationName,
	                        dirEnum, sx , iNumberOfLevels, replicaHolder);

						// The result is converted with a null type, unlike getObjectProperties,
						// which passes the uid's type.
						result = WSDatasConvertor.convertFrom(replicaHolder, null);

				}
				catch (CATServiceException wsExp)
				{
					// Service exceptions are rethrown, so End is not logged on that path.
					throw new CATPPRCtrlError(wsExp, COMPONENT_NAME, "MsgWebService_error");
				}
			
			}	
			
			long t2 = java.lang.System.currentTimeMillis() ;
			_traceTime.traceText("expandObject End("+(t2-t)+")") ;
			
			return result;
		}
		
		
		/**
		 * Gets the document stream
		 * 
		 * @param _session The session
		 * @param uid The uid of the object 
		 * @return the stream
		 */
		public virtual sbyte[] getDocumentStream(CATSession _session, PortalUID uid)
		{
		    _trace.traceText("\n getDocumentStream adapter = " + uid.getAdapter());
		    string webServiceName = WSRegisterManager.getRegisterManager(_session).getWebServiceForAdapter(uid.getAdapter());
			_trace.traceText("\n getDocumentStream ws = " + webServiceName);
			SessionToken sessionToken = WSRegisterManager.getRegisterManager(_session).getSessionToken(uid.getAdapter());
			_trace.traceText("\n getDocumentStream sessionToken null?=" + (sessionToken == null ? "true" : "false"));
			// Starts as an empty array, so a missing token or service, or an empty replica,
			// returns zero bytes rather than null.
			sbyte[] stream = new sbyte[0];
	 
			if(sessionToken != null && webServiceName != null)
			{
	        	try
	            {
					IPPRGenericServices2 lProxy = (IPPRGenericServices2) CATServiceManager.getInstance().findService(webServiceName);
					if (lProxy == null) throw new CATPPRCtrlError(null, COMPONENT_NAME, "MsgWebService_error");
					Identifier of = new Identifier();
					of.setIdentifier(StringImpl.getBytes(uid.ToString()));
					// The MIME info is built from the uid's type.
					MimeInfo mInfo = new MimeInfo(uid.getType());
					ReplicaHolder replicaHolder = new ReplicaHolder();
	                Status st = lProxy.getDocumentStream1(sessionToken, of, new MimeInfoHolder(mInfo), replicaHolder);
					// The status is not checked. Only the presence of a replica decides whether
					// bytes are read.
					Replica replica = replicaHolder.getValue();
	                if(replica!=null)
	                {
	                	ClassDefSet classes = replica.getClasses();
	                	// The content is expected in the first instance of class "Stream", under
	                	// the value "Datas". The cast requires that value to be an sbyte array.
	                	com.quavanex.catjsystem.catjsyreplica.ClassDef streamClassDef = classes.getItem("Stream");
	                    InstanceSet instances = streamClassDef.getInstances();
	                    com.quavanex.catjsystem.catjsyreplica.Instance streamInst = instances.getItem(0);
	                    stream = (sbyte[]) PPRReplicaServices.getInstanceValue(streamInst, "Datas");
	                }
	            }
	            catch (CATServiceException wsExp)
	            {
					throw new CATPPRCtrlError(wsExp, COMPONENT_NAME, "MsgWebService_error");
				}
			
			}	
			return stream;
		}
		
		/**
		 * Gets the document URL
		 * 
		 * @param _session The session
		 * @param uid The uid of the object 
		 * @return the URL
		 */
		public virtual string getDocumentURL(CATSession _session, PortalUID uid)
		{
		    string webServiceName = WSRegisterManager.getRegisterManager(_session).getWebServiceForAdapter(uid.getAdapter());
			SessionToken sessionToken = WSRegisterManager.getRegisterManager(_session).getSessionToken(uid.getAdapter());
			// Null is returned when the token or service is missing. Otherwise the holder's value
			// is returned as set by the service.
			string url = null;
	 
			if(sessionToken != null && webServiceName != null)
			{
	        	try
	            {
					IPPRGenericServices2 lProxy = (IPPRGenericServices2) CATServiceManager.getInstance().findService(webServiceName);
					if (lProxy == null) throw new CATPPRCtrlError(null, COMPONENT_NAME, "MsgWebService_error");
					Identifier of = new Identifier();
					of.setIdentifier(StringImpl.getBytes(uid.ToString()));
					StringHolder extUrl = new StringHolder();
	                 Status st = lProxy.getDocumentURL(sessionToken, of, extUrl);
					url = extUrl.getValue();
	                
	            }
	            catch (CATServiceException wsExp) {
					throw new CATPPRCtrlError(wsExp ,COMPONENT_NAME, "MsgWebService_error");
				}
			
			}	
			return url;
		}
	}
}
