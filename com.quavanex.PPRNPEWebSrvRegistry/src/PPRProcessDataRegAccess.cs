/*
 * Reads the registry path and name from JVM system properties once, when the class is first used.
 * main loads the action registry into a new, empty table.
 */
using System;
using System.Collections;
using com.quavanex.PPRNPEWebSrvRegistry;
namespace com.quavanex.PPRNPEWebSrvRegistry
{
	public partial class PPRProcessDataRegAccess
	{
		public static System.String regpath = java.lang.System.getProperty("PPRRegistryPath");

		public static System.String regname = java.lang.System.getProperty("PPRRegistryName");

		public static void main(System.String[] args)
		{
			PPRProcessDataRegAccess.LoadFromActionRegistry(new java.util.Hashtable());

		}

		public PPRProcessDataRegAccess()
		{
		}
	}
}
