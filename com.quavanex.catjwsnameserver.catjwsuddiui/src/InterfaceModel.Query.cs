using System;

using CATJWSInfra        = com.quavanex.catjwsinfra;

using Connection         = com.quavanex.catjwsinfra.uddi.Connection;
using Utils              = com.quavanex.catjwsinfra.uddi.Utils;
using PortTypeTModelInfo = com.quavanex.catjwsinfra.uddi.model.PortTypeTModelInfo;


namespace com.quavanex.catjwsnameserver.catjwsuddiui
{
  public sealed partial class InterfaceModel
  {
    /// <summary>
    /// Caches the registry's interfaces (tModel key to PortTypeTModelInfo) and times the inquiry,
    /// rounded up to whole milliseconds. Without a connection, or when the inquiry fails, the cache
    /// and the timing are left as they were.
    /// </summary>
    private void queryInterfaces()
    {
      Connection connection = UDDI.getConnection();
      if (null == connection)
        return;
      System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
      java.util.Hashtable interfaces = new java.util.Hashtable();
      try
      {
        PortTypeTModelInfo[] infos = connection.findPortTypeTModels();
        for (int i = 0; i < infos.Length; i++)
          interfaces.put(infos[i].getTModelKey(), infos[i]);
      }
      catch (CATJWSInfra.uddi.UDDIConnectionException e)
      {
        CATJWSInfra.TraceUtils.traceException(Utils.getTrace(),e);
        return;
      }
      _queryDuration = (long) Math.Ceiling(watch.Elapsed.TotalMilliseconds);
      _parent.cacheData(CACHED_DATA_KEY_INTERFACES,interfaces);
    }
  }
}
