using System;

using CATJSystem          = com.quavanex.catjsystem;
using CATJWSInfra         = com.quavanex.catjwsinfra;

using Connection          = com.quavanex.catjwsinfra.uddi.Connection;
using Utils               = com.quavanex.catjwsinfra.uddi.Utils;
using BusinessServiceInfo = com.quavanex.catjwsinfra.uddi.model.BusinessServiceInfo;
using PortTypeTModelInfo  = com.quavanex.catjwsinfra.uddi.model.PortTypeTModelInfo;


namespace com.quavanex.catjwsnameserver.catjwsuddiui
{
  public sealed partial class ServiceModel
  {
    /// <summary>
    /// The filter is an interface name, as the inquiry page's combo lists them; null lists every
    /// implementation.
    /// </summary>
    public void setFilter(String iInterfaceName)
    {
      _portTypeTModelNameFilter = iInterfaceName;
    }

    /// <summary>
    /// Caches the implementations whose interface name matches the filter (service key to
    /// BusinessServiceInfo) and the distinct names of all interfaces for the filter combo, and
    /// times the inquiries, rounded up to whole milliseconds. Without a connection, or when an
    /// inquiry fails, the caches and the timing are left as they were.
    /// </summary>
    private void queryImplementations()
    {
      Connection connection = UDDI.getConnection();
      if (null == connection)
        return;
      System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
      java.util.Hashtable names = new java.util.Hashtable();
      java.util.Hashtable services = new java.util.Hashtable();
      try
      {
        PortTypeTModelInfo[] interfaces = connection.findPortTypeTModels();
        for (int i = 0; i < interfaces.Length; i++)
          names.put(interfaces[i].getTModelName(), interfaces[i].getTModelName());
        BusinessServiceInfo[] infos = connection.findBusinessServices();
        for (int i = 0; i < infos.Length; i++)
          if (null == _portTypeTModelNameFilter || _portTypeTModelNameFilter.Equals(infos[i].getPortTypeTModelName()))
            services.put(infos[i].getServiceKey(), infos[i]);
      }
      catch (CATJWSInfra.uddi.UDDIConnectionException e)
      {
        CATJWSInfra.TraceUtils.traceException(Utils.getTrace(),e);
        return;
      }
      _queryDuration = (long) Math.Ceiling(watch.Elapsed.TotalMilliseconds);
      _parent.cacheData(CACHED_DATA_KEY_IMPLEMENTATIONS,services);
      _parent.cacheData(CACHED_DATA_KEY_INTERFACES_NAMES,names);
    }

    /// <summary>
    /// Name, interface name, a WSDL text when the implementation has a WSDL overview URL and an
    /// Unpublish text; the NoData text for the placeholder row and missing values, as in the
    /// interface table.
    /// </summary>
    public override String getCell(String iKey, int iColumn)
    {
      CATJSystem.CATMessageCatalog catalog = UDDI.getMessageCatalog();
      java.util.Hashtable serviceCache = (java.util.Hashtable) _parent.restoreFromCache(CACHED_DATA_KEY_IMPLEMENTATIONS);
      BusinessServiceInfo info = null == serviceCache || null == iKey ? null : (BusinessServiceInfo) serviceCache.get(iKey);
      if (null != info)
      {
        if (0 == iColumn && null != info.getServiceName())
          return info.getServiceName();
        if (1 == iColumn && null != info.getPortTypeTModelName())
          return info.getPortTypeTModelName();
        if (2 == iColumn && null != info.getWsdlImplOverviewUrl())
          return null == catalog ? "" : catalog.get("UDDIInquiry","Implementation.WSDL");
        if (3 == iColumn)
          return null == catalog ? "" : catalog.get("UDDIInquiry","Implementation.Unpublish");
      }
      return null == catalog ? "" : catalog.get("UDDIInquiry","NoData");
    }
  }
}
