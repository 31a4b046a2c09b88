/*
 * Shows the PortTypeTModelInfo entries that the owning UDDIInquiry dialog keeps in the session as
 * a three-column table: name, a WSDL link and an unpublish label. Every accessor reads the
 * hashtable again through restoreFromCache under CACHED_DATA_KEY_INTERFACES, so the table reflects
 * whatever the cache holds at that moment. A missing or empty cache still yields one placeholder
 * row, and that row shows the NoData message. refreshContent runs the query step before the base
 * refresh.
 */
using System;

using CATJDialog         = com.quavanex.catjdialog;
using CATJSystem         = com.quavanex.catjsystem;

using PortTypeTModelInfo = com.quavanex.catjwsinfra.uddi.model.PortTypeTModelInfo;


namespace com.quavanex.catjwsnameserver.catjwsuddiui
{
  /// <summary>
  /// InterfaceModel
  /// </summary>
  public sealed partial class InterfaceModel : CATJDialog.CATKeyTableModel
  {
    public const String CACHED_DATA_KEY_INTERFACES = "PortTypeTModels";

    private UDDIInquiry _parent;
    /// <summary>
    /// -1 means no query has been timed, and UDDIInquiry.updateFeedbackLabel leaves -1 out when it
    /// sums durations.
    /// </summary>
    private long _queryDuration;

    public InterfaceModel(UDDIInquiry parent)
    {
      _queryDuration = -1;
      _parent = parent;
    }

    public override long getQueryDuration()
    {
      return _queryDuration;
    }

    public override void refreshContent()
    {
      // The query step runs before the base refresh; swapping them would let the base refresh run
      // ahead of the new query.
      queryInterfaces();
      base.refreshContent();
    }

    public override int getColumnCount()
    {
      return 3;
    }

    public override int getColumnWidth(int iColumn)
    {
      if (0 == iColumn)
        return 50;
      if (1 == iColumn)
        return 32;
      if (2 == iColumn)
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
      if (0 == iColumn)
        return null == UDDI.getMessageCatalog() ? "" : UDDI.getMessageCatalog().get("UDDIInquiry","Interface.Name");
      return "";
    }

    public override int getKeyCount()
    {
      // A missing or empty cache is reported as 1, so the table keeps a single row. getKeys
      // supplies no key for that row, and getCell answers a null key with NoData. For example, 4
      // entries give 4 and 0 entries give 1.
      java.util.Hashtable interfaceCache = (java.util.Hashtable) _parent.restoreFromCache(CACHED_DATA_KEY_INTERFACES);
      if (null != interfaceCache)
      {
        int size = interfaceCache.size();
        return 0 == size ? 1 : size;
      }
      return 1;
    }

    public override void getKeys(int offset, String[] oKeys)
    {
      java.util.Hashtable interfaceCache = (java.util.Hashtable) _parent.restoreFromCache(CACHED_DATA_KEY_INTERFACES);
      if (null != interfaceCache)
      {
        int position = 0;
        int count = 0;
        // Each key is counted by its position in the Hashtable's enumeration order, and only keys
        // at or after offset are copied, until oKeys is full. With offset 2, a 2-slot array and 5
        // keys, positions 2 and 3 are copied. Slots that are not filled keep their prior content.
        for (java.util.Enumeration keys = interfaceCache.keys(); keys.hasMoreElements(); position++)
        {
          String key = (String) keys.nextElement();
          if (position >= offset && count < oKeys.Length)
            oKeys[count++] = key;
        }
      }
    }

    public override String getCell(String iKey, int iColumn)
    {
      CATJSystem.CATMessageCatalog catalog = UDDI.getMessageCatalog();
      java.util.Hashtable interfaceCache = (java.util.Hashtable) _parent.restoreFromCache(CACHED_DATA_KEY_INTERFACES);
      if (null != interfaceCache && null != iKey)
      {
        // A key that is not in the cache gives a null info, which sends columns 0 and 1 to the
        // NoData text below. Column 2 shows the unpublish label whether or not info exists.
        PortTypeTModelInfo info = (PortTypeTModelInfo) interfaceCache.get(iKey);
        if (0 == iColumn)
        {
          if (null != info && null != info.getTModelName())
            return info.getTModelName();
        }
        else if (1 == iColumn)
        {
          // Column 1 shows the WSDL label only when an overview URL exists; getType and getLink
          // then make this cell a link.
          if (null != info && null != info.getWsdlItfOverviewUrl())
            return null == catalog ? "" : catalog.get("UDDIInquiry","Interface.WSDL");
        }
        else if (2 == iColumn)
        {
          return null == catalog ? "" : catalog.get("UDDIInquiry","Interface.Unpublish");
        }
      }
      // Reached for a missing cache, a null key, a column past 2, or column 0 or 1 without data.
      return null == catalog ? "" : catalog.get("UDDIInquiry","NoData");
    }

    public override String getLink(String iKey, int iColumn)
    {
      java.util.Hashtable interfaceCache = (java.util.Hashtable) _parent.restoreFromCache(CACHED_DATA_KEY_INTERFACES);
      // Only column 1 carries a link, and it points to the WSDL overview URL; an entry without
      // that URL yields "".
      if (null != interfaceCache && null != iKey && 1 == iColumn)
      {
        PortTypeTModelInfo info = (PortTypeTModelInfo) interfaceCache.get(iKey);
        if (null != info)
          return null == info.getWsdlItfOverviewUrl() ? "" : info.getWsdlItfOverviewUrl();
      }
      return "";
    }

    public override int getType(String iKey, int iColumn)
    {
      java.util.Hashtable interfaceCache = (java.util.Hashtable) _parent.restoreFromCache(CACHED_DATA_KEY_INTERFACES);
      if (null != interfaceCache && null != iKey && 1 == iColumn)
      {
        PortTypeTModelInfo info = (PortTypeTModelInfo) interfaceCache.get(iKey);
        if (null != info)
          return null == info.getWsdlItfOverviewUrl() ? tSTRING : tLINK;
      }
      return tSTRING;
    }

    public override int getLinkTarget(String iKey, int iColumn)
    {
      java.util.Hashtable interfaceCache = (java.util.Hashtable) _parent.restoreFromCache(CACHED_DATA_KEY_INTERFACES);
      // The target depends only on the column and on the cache and key being present, not on
      // whether the entry has a URL.
      if (null != interfaceCache && null != iKey && 1 == iColumn)
        return LINKTARGET_NEWWINDOW;
      return LINKTARGET_CURRENTFRAME;
    }
  }
}
