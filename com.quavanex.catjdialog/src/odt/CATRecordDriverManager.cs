/*
 * Hands out record drivers by names of the form "file@arg1,arg2" and checks that each driver
 * implements the required key interface. It forwards key queries to the driver, passing the
 * arguments parsed from the same name. The getKey*Driver methods report problems on stderr and
 * return null. The getKey*FromCriterias methods turn a missing driver or a null result into a
 * java.lang.Exception. init only keeps the environment and warns when CATInstallPath is unset.
 */
using System;
using java.lang;
using java.io;
using java.util;
using com.ms.vjsharp;
using com.quavanex.catjsystem.catjsyexception;
using com.quavanex.catjsystem.catjsylog;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog.odt {
	/**
	 * Driver Manager for loading drivers.
	 * Driver Name convention is "{driverfile}@{driverargs}"
	 *
	 * @version 1.0.0
	 */
	public partial class CATRecordDriverManager : CATServer
	{
		// driver directory in install 
		private const string SUBDIR = "resources/odtdriver";
		// driver extension
		private const string EXTENSION = ".XMLRecordDriver";
		
		// Singleton null object
		private readonly static object NULLDRIVER = new object();
		
		private java.util.Hashtable _recordDrivers;
		private CATEnvironment _env;

		//----------------------------------------------------------------------
		// Server stuff

		
		/**
		 * Keeps the environment on creation of session.
		 */
		public override void init(CATEnvironment iEnv) {
			// The environment is stored even when CATInstallPath is missing. Only a message is
			// printed, and no exception is thrown.
			_env = iEnv;
			String installPath = iEnv.getValue("CATInstallPath", null);
			if (installPath == null)
				java.lang.System.err.println("CATRecordDriverManager: Parameter " + "CATInstallPath" + " not set in environment, init failed.");
		}

		//----------------------------------------------------------------------

		public CATRecordDriverManager() {
			_recordDrivers = new java.util.Hashtable();
		}

		public virtual CATIKeyRecordDriver getKeyDriver(String iDriverName, object self) {
			// A null driver and a driver of the wrong type both return null. Only the stderr
			// message tells the two cases apart.
			object driver = getDriver(iDriverName, self);
			if (driver == null) {
				java.lang.System.err.println("CATRecordDriverManager: Warning. RecordDriver '" + iDriverName + "' not instantiated.");
				return null;
			}
			if (driver is CATIKeyRecordDriver)
				return (CATIKeyRecordDriver)driver;
			java.lang.System.err.println("CATRecordDriverManager: Warning. RecordDriver '" + iDriverName + "' is not of type CATIKeyRecordDriver.");
			return null;
		}
		public virtual CATIKeyPathRecordDriver getKeyPathDriver(String iDriverName, object self) {
			// Same checks as getKeyDriver, but against CATIKeyPathRecordDriver.
			object driver = getDriver(iDriverName, self); 
			if (driver == null) {
				java.lang.System.err.println("CATRecordDriverManager: Warning. RecordDriver '" + iDriverName + "' not instantiated.");
				return null;
			}
			if (driver is CATIKeyPathRecordDriver)
				return (CATIKeyPathRecordDriver)driver;
			java.lang.System.err.println("CATRecordDriverManager: Warning. RecordDriver '" + iDriverName + "' is not of type CATIKeyPathRecordDriver.");
			return null;
		}
		//----------------------------------------------------------------------

		private static String getOnlyName(String iDriverName) {
			// "table@a,b" gives "table"; a name without '@' is returned whole.
			int i = iDriverName.IndexOf('@');
			if (i < 0) return iDriverName;
			return iDriverName.Substring(0, i);
		}
		public static String[] getDriverArgs(String iDriverName) {
			int i = iDriverName.IndexOf('@');
			if (i < 0) return null;
			// "table@a,b" gives {"a","b"}. StringTokenizer skips empty tokens, so "table@a,,b"
			// also gives {"a","b"}. Both "table@" and a name without '@' give null.
			java.util.StringTokenizer t = new java.util.StringTokenizer(iDriverName.Substring(i+1), ",");
			int n = t.countTokens();
			if (n == 0) return null;
			String[] args = new String[n];
			for (int j=0; j<n; j++)
				args[j] = t.nextToken();
			return args;
		}
		//----------------------------------------------------------------------
			
		public virtual String[] getKeysFromCriterias(CATDialog iDialog, object self, String iDriverName, object[] iCriterias) /*throws Exception*/ {
			// The arguments are re-parsed from the full driver name on every call. A missing
			// driver and a null key array each raise a java.lang.Exception.
			CATIKeyRecordDriver driver = getKeyDriver(iDriverName, self);
			if (driver == null) throw new java.lang.Exception("Error: Could not get RecordDriver '" + iDriverName + "'.");
			String[] keys = driver.getKeysFromCriterias(getDriverArgs(iDriverName), iDialog, iCriterias);
			if (keys == null) throw new java.lang.Exception("Error: RecordDriver '" + iDriverName + "' could not retreive keys from criterias.");
			return keys;
		}


		public virtual String[][] getKeyPathsFromCriterias(CATDialog iDialog, object self, String iDriverName, object[] iCriterias) /*throws Exception*/ {
			// Same flow as getKeysFromCriterias. Each inner array of the result is one key path.
			CATIKeyPathRecordDriver driver = getKeyPathDriver(iDriverName, self);
			if (driver == null) throw new java.lang.Exception("Error: Could not get RecordDriver '" + iDriverName + "'.");
			String[][] keyPaths = driver.getKeyPathsFromCriterias(getDriverArgs(iDriverName), iDialog, iCriterias);
			if (keyPaths == null) throw new java.lang.Exception("Error: RecordDriver '" + iDriverName + "' could not retreive keys from criterias.");
			return keyPaths;
		}
		
	}
}
