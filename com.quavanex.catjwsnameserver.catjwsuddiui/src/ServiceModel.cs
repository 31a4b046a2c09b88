/*
 * Shows the BusinessServiceInfo entries that the owning UDDIInquiry dialog keeps in the session as
 * a four-column table, where column 2 links to each entry's WSDL implementation overview URL. Each
 * accessor reads the hashtable again through restoreFromCache under
 * CACHED_DATA_KEY_IMPLEMENTATIONS, and a missing or empty cache still yields one row.
 * refreshContent runs the query step before the base refresh. UDDIInquiry sets the interface-name
 * filter and refreshes this model when its combo changes.
 */
using System;

using CATJDialog          = com.quavanex.catjdialog;
using CATJSystem          = com.quavanex.catjsystem;

using BusinessServiceInfo = com.quavanex.catjwsinfra.uddi.model.BusinessServiceInfo;


namespace com.quavanex.catjwsnameserver.catjwsuddiui
{
  /// <summary>
  /// ServiceModel
  /// </summary>
  public sealed partial class ServiceModel : CATJDialog.CATKeyTableModel
  {
    public const String CACHED_DATA_KEY_IMPLEMENTATIONS = "BusinessServices";
    /// <summary>
    /// Session cache key whose hashtable values are interface names;
    /// UDDIInquiry.updateInterfaceList reads it to fill the filter combo.
    /// </summary>
    public const String CACHED_DATA_KEY_INTERFACES_NAMES = "PortTypeTModelNames";

    private UDDIInquiry _parent;
    /// <summary>
    /// Starts as null, which is also what UDDIInquiry passes when the default filter entry is
    /// chosen.
    /// </summary>
    private String _portTypeTModelNameFilter;
    private long _queryDuration;

    public ServiceModel(UDDIInquiry parent)
    {
      _portTypeTModelNameFilter = null;
      // -1 marks a model with no timed query, and updateFeedbackLabel leaves it out of the total.
      _queryDuration = -1;
      _parent = parent;
    }

    public override long getQueryDuration()
    {
      return _queryDuration;
    }

    public override void refreshContent()
    {
      queryImplementations();
      // The query step runs before the base refresh, so the base refresh comes after it.
      base.refreshContent();
    }

    public override int getColumnCount()
    {
      return 4;
    }

    public override int getColumnWidth(int iColumn)
    {
      if (0 == iColumn)
        return 50;
      if (1 == iColumn)
        return 50;
      if (2 == iColumn)
        return 32;
      if (3 == iColumn)
        return 10;
      return base.getColumnWidth(iColumn);
    }

    public override int getColumnAlignment(int iColumn)
    {
      if (0 == iColumn)
        return ALIGN_LEFT;
      return ALIGN_CENTER;
    }

    public override String getColumnTitle(int iColumn)
    {
      CATJSystem.CATMessageCatalog catalog = UDDI.getMessageCatalog();
      if (0 == iColumn)
        return null == catalog ? "" : catalog.get("UDDIInquiry","Implementation.Name");
      if (1 == iColumn)
        return null == catalog ? "" : catalog.get("UDDIInquiry","Implementation.InterfaceName");
      // Columns 2 and 3 have no title, so they show as empty headers.
      return "";
    }

    public override int getKeyCount()
    {
      java.util.Hashtable serviceCache = (java.util.Hashtable) _parent.restoreFromCache(CACHED_DATA_KEY_IMPLEMENTATIONS);
      if (null != serviceCache)
      {
        int size = serviceCache.size();
        // An empty or missing cache gives 1, so a single placeholder row remains; 6 entries give
        // 6.
        return 0 == size ? 1 : size;
      }
      return 1;
    }

    public override void getKeys(int offset, String[] oKeys)
    {
      java.util.Hashtable serviceCache = (java.util.Hashtable) _parent.restoreFromCache(CACHED_DATA_KEY_IMPLEMENTATIONS);
      if (null != serviceCache)
      {
        int position = 0;
        int count = 0;
        // Keys are counted in Hashtable enumeration order and copied from position offset on,
        // until oKeys is full. Offset 0 with a 3-slot array and 2 keys fills 2 slots and leaves
        // the third untouched.
        for (java.util.Enumeration keys = serviceCache.keys(); keys.hasMoreElements(); position++)
        {
          String key = (String) keys.nextElement();
          if (position >= offset && count < oKeys.Length)
            oKeys[count++] = key;
        }
      }
    }

    public override String getLink(String iKey, int iColumn)
    {
      java.util.Hashtable serviceCache = (java.util.Hashtable) _parent.restoreFromCache(CACHED_DATA_KEY_IMPLEMENTATIONS);
      // Only column 2 is a link, and it points to the entry's WSDL implementation overview; a
      // missing entry or URL yields "".
      if (null != serviceCache && null != iKey && 2 == iColumn)
      {
        BusinessServiceInfo info = (BusinessServiceInfo) serviceCache.get(iKey);
        if (null != info)
          return null == info.getWsdlImplOverviewUrl() ? "" : info.getWsdlImplOverviewUrl();
      }
      return "";
    }

    public override int getType(String iKey, int iColumn)
    {
      java.util.Hashtable serviceCache = (java.util.Hashtable) _parent.restoreFromCache(CACHED_DATA_KEY_IMPLEMENTATIONS);
      if (null != serviceCache && null != iKey && 2 == iColumn)
      {
        BusinessServiceInfo info = (BusinessServiceInfo) serviceCache.get(iKey);
        if (null != info)
          return null == info.getWsdlImplOverviewUrl() ? tSTRING : tLINK;
      }
      return tSTRING;
    }

    public override int getLinkTarget(String iKey, int iColumn)
    {
      java.util.Hashtable serviceCache = (java.util.Hashtable) _parent.restoreFromCache(CACHED_DATA_KEY_IMPLEMENTATIONS);
      // Any column-2 cell gets a new window once the cache and key exist, whether or not the entry
      // has a URL.
      if (null != serviceCache && null != iKey && 2 == iColumn)
        return LINKTARGET_NEWWINDOW;
      return LINKTARGET_CURRENTFRAME;
    }
  }
}
