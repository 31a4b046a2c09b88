// Stand-in for the host's server registry: com.quavanex.catjsystem.CATServerManager (one server per environment and name, class from "CATServer.<name>").
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using com.quavanex.catjsystem.catjsyenv;

namespace com.quavanex.catjsystem
{
    public class CATServerManager
    {
        private static readonly ConditionalWeakTable<CATEnvironment, Dictionary<string, CATServer>> _servers = new ConditionalWeakTable<CATEnvironment, Dictionary<string, CATServer>>();

        // Returns null (with a message on stderr) when the name is not configured or the class cannot be created.
        public static CATServer getServer(CATEnvironment iEnv, string iName)
        {
            Dictionary<string, CATServer> servers = _servers.GetOrCreateValue(iEnv);
            lock (servers)
            {
                CATServer server;
                if (servers.TryGetValue(iName, out server)) return server;
                string className = iEnv.getValue("CATServer." + iName, null);
                if (className == null)
                {
                    System.Console.Error.WriteLine("CATServerManager: server [" + iName + "] not configured (CATServer." + iName + ")");
                    return null;
                }
                try
                {
                    server = (CATServer)java.lang.Class.forName(className).getConstructor(new java.lang.Class[0]).newInstance(new object[0]);
                }
                catch (java.lang.Throwable t)
                {
                    System.Console.Error.WriteLine("CATServerManager: cannot create server [" + iName + "] of class " + className + ": " + t);
                    return null;
                }
                server.init(iEnv);
                servers[iName] = server;
                return server;
            }
        }
    }
}
