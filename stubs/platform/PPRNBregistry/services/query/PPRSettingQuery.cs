// Stand-in for the query registry (PPRNBregistry): com.quavanex.PPRNBregistry.services.query.PPRSettingQuery (a query offered in the list: preset (1, an XMLDlg), saved (2), Find-In (3, on a root object)).
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.services.persistency.query;

namespace com.quavanex.PPRNBregistry.services.query
{
    public class PPRSettingQuery
    {
        private readonly int _type;
        private readonly string _tag, _xmlDlg;
        private readonly PortalUID _uid, _root;
        private readonly PPRPersistencyQuery _persistent;

        public PPRSettingQuery(int iType, string iTag, PortalUID iUID, string iXmlDlg, PPRPersistencyQuery iPersistent, PortalUID iRoot)
        {
            _type = iType; _tag = iTag; _uid = iUID; _xmlDlg = iXmlDlg; _persistent = iPersistent; _root = iRoot;
        }

        // 1 preset, 2 saved, 3 Find-In, -1 not a query.
        public static int getSettingQueryTypeFromPortalUID(PortalUID iUID)
        {
            if (iUID == null || iUID.getAdapter() != "QueryAdapter") return -1;
            return System.Array.IndexOf(new[] { "QUERYXMLDlg", "QUERYPERSIST", "QUERYFindIn" }, iUID.getType()) is int i && i >= 0 ? i + 1 : -1;
        }

        public static PPRSettingQuery getSettingQuery(PortalUID iUID) { return getSettingQuery(CATSession.getCurrentSession(), iUID); }

        public static PPRSettingQuery getSettingQuery(CATSession iSession, PortalUID iUID)
        {
            switch (getSettingQueryTypeFromPortalUID(iUID))
            {
                case 1:
                    java.util.Vector presets = PPRSettingQueryGroup.loadQueryGroup(iSession, "QuerySettings").getQueries();
                    for (int i = 0; i < presets.size(); i++)
                        if (((PPRSettingQuery)presets.elementAt(i)).getPortalUid().ToString() == iUID.ToString()) return (PPRSettingQuery)presets.elementAt(i);
                    break;
                case 2:
                    if (getPersistencyQueryManager(iSession) != null)
                        return buildPPRSettingQuery(getPersistencyQueryManager(iSession).getPersistencyQuery(iSession, iUID.toStringWithoutParameters()));
                    break;
                case 3:
                    if (iSession.getProperty("PPRSettingQuery." + iUID) != null) return (PPRSettingQuery)iSession.getProperty("PPRSettingQuery." + iUID);
                    break;
            }
            throw new CATPPRAccessError("PPRNUIQuery", "open_query_error");
        }

        public static PPRSettingQuery buildPPRSettingQuery(PPRPersistencyQuery iQuery)
        {
            return new PPRSettingQuery(2, iQuery.getQueryName(), iQuery.getPortalUid(), "PPRQueryProcess" + iQuery.getCriteria().getSearchType(), iQuery, null);
        }

        // A Find-In query (search type 1 or 4) on the root object, kept in the session.
        public static PPRSettingQuery buildPPRSettingQuery(CATSession iSession, PortalUID iRoot, int iSearchType)
        {
            PortalUID uid = PortalUID.getPortalUID(iRoot.toStringWithoutParameters() + "-" + iSearchType + "?adapter=QueryAdapter&type=QUERYFindIn");
            PPRSettingQuery query = new PPRSettingQuery(3, "Find in " + iRoot.toStringWithoutParameters(), uid, "PPRQueryProcess" + iSearchType, null, iRoot);
            iSession.setProperty("PPRSettingQuery." + uid, query);
            return query;
        }

        // The manager of server "CATPPRPersistencyQuery"; null without one.
        public static PPRPersistencyQueryManager getPersistencyQueryManager(CATSession iSession)
        {
            PPRPersistencyQueryServer server = CATServerManager.getServer(iSession.getEnv(), "CATPPRPersistencyQuery") as PPRPersistencyQueryServer;
            return server == null ? null : server.getPersistencyQueryManager();
        }

        public virtual int getSettingQueryType() { return _type; }
        public virtual string getTag() { return _tag; }
        public virtual PortalUID getPortalUid() { return _uid; }
        // A preset's view; for a saved or Find-In query, the view of the process that edits it ("PPRQueryProcess<search type>"),
        // and "PPRQueryResultsProcess" the one that shows its results.
        public virtual string getXmlDlg() { return _xmlDlg; }
        public virtual PPRPersistencyQuery getPersistentQuery() { return _persistent; }
        public virtual string getLazyQueryXmlDlg() { return _xmlDlg; }
        public virtual string getLazyQueryResultsXmlDlg() { return "PPRQueryResultsProcess"; }
        public virtual string getFindInPortalUid() { return _root == null ? null : _root.ToString(); }
    }
}
