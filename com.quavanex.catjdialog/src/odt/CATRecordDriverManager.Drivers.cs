/*
 * Resolves record drivers by name and uses them to turn keys or key paths into criteria. getDriver
 * reads the driver's class name from an XML file found under the install path, creates an instance
 * and caches it by name. Failures are cached too, as NULLDRIVER, so a missing or broken driver is
 * reported once. The criteria methods return null when no driver is found, which tells callers to
 * record the plain keys.
 */
using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog.odt {
	public partial class CATRecordDriverManager
	{
		/**
		 * Returns the driver named by the Class attribute of resources/odtdriver/{driverfile}.XMLRecordDriver,
		 * or null. A model whose class is the driver class is its own driver.
		 */
		private object getDriver(String iDriverName, object self) {
			String name = getOnlyName(iDriverName);
			object driver = _recordDrivers.get(name);
			if (driver == null) {
				// NULLDRIVER is set first so that any failure below leaves it as the value to
				// cache.
				driver = NULLDRIVER;
				try {
					java.io.File f = CATUtilities.searchFile(_env.getValue("CATInstallPath", null), SUBDIR + "/" + name + EXTENSION);
					CATXMLNode root = (f == null) ? null : CATXMLNode.createNode(f);
					String className = (root == null) ? null : root.getAttr("Class", null);
					if (className == null) {
						java.lang.System.err.println("CATRecordDriverManager: no Class found for RecordDriver '" + name + "' in " + SUBDIR + ".");
					} else {
						java.lang.Class c = java.lang.Class.forName(className);
						// A model that is itself an instance of the driver class is returned as
						// its own driver, and this result is not cached.
						if (self != null && c.ToType().IsInstanceOfType(self)) return self;
						driver = c.getConstructor(new java.lang.Class[0]).newInstance(new object[0]);
					}
				} catch (System.Exception e) {
					java.lang.System.err.println("CATRecordDriverManager: RecordDriver '" + name + "' could not be loaded: " + e.Message);
				}
				_recordDrivers.put(name, driver);
			}
			// NULLDRIVER never leaves this method; callers see null.
			return (driver == NULLDRIVER) ? null : driver;
		}

		public virtual object[] getCriteriasFromKeys(CATDialog iDialog, object self, String iDriverName, String[] iKeys) /*throws Exception*/ {
			CATIKeyRecordDriver driver = getKeyDriver(iDriverName, self);
			// Without the driver the caller records the plain keys.
			if (driver == null) return null;
			return driver.getCriteriasFromKeys(getDriverArgs(iDriverName), iDialog, iKeys);
		}

		public virtual object[] getCriteriasFromKeyPaths(CATDialog iDialog, object self, String iDriverName, String[][] iKeyPaths) /*throws Exception*/ {
			CATIKeyPathRecordDriver driver = getKeyPathDriver(iDriverName, self);
			if (driver == null) return null;
			return driver.getCriteriasFromKeyPaths(getDriverArgs(iDriverName), iDialog, iKeyPaths);
		}
	}
}
