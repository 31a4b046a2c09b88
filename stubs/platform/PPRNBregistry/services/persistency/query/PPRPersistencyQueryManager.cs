// Stand-in for the saved-query store (PPRNBregistry): com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQueryManager (the saved queries, kept in the XML file its server names).
using System.Linq;
using System.Xml.Linq;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.uid;
using java.util;

namespace com.quavanex.PPRNBregistry.services.persistency.query
{
    public class PPRPersistencyQueryManager
    {
        private readonly System.Collections.Generic.List<PPRPersistencyQuery> _queries = new System.Collections.Generic.List<PPRPersistencyQuery>();
        private readonly string _file;

        // <Queries><Query Id User Adapter Name><Criteria .../></Query>...</Queries>; no file (or none yet) is an empty store.
        public PPRPersistencyQueryManager(string iFile)
        {
            _file = iFile;
            if (_file != null && System.IO.File.Exists(_file))
                foreach (XElement q in XElement.Load(_file).Elements("Query"))
                    _queries.Add(new PPRPersistencyQuery((string)q.Attribute("Id"), (string)q.Attribute("User"), (string)q.Attribute("Adapter"), (string)q.Attribute("Name"),
                        PPRCriteria.readCriteria(new java.io.StringReader(q.Elements().First().ToString()))));
        }

        private void save()
        {
            if (_file == null) return;
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(_file)));
            new XElement("Queries", _queries.Select(q => new XElement("Query", new XAttribute("Id", q.getId()), new XAttribute("User", q.getUserName() ?? ""),
                new XAttribute("Adapter", q.getAdapterId() ?? ""), new XAttribute("Name", q.getQueryName() ?? ""), XElement.Parse(q.getCriteria().ToString())))).Save(_file);
        }

        // The session user's queries (all users' when iAll).
        public virtual Vector getPersistencyQueryListFor(CATSession iSession, bool iAll)
        {
            Vector list = new Vector();
            foreach (PPRPersistencyQuery q in _queries)
                if (iAll || q.getUserName() == iSession.getUserID()) list.addElement(q);
            return list;
        }

        // The session user's queries on the adapter whose criteria have that search type (any adapter when null, any type when 0).
        public virtual Vector getPersistencyQueryListFor(CATSession iSession, string iAdapter, int iQueryType)
        {
            Vector list = new Vector();
            foreach (PPRPersistencyQuery q in _queries)
                if (q.getUserName() == iSession.getUserID() && (iAdapter == null || q.getAdapterId() == iAdapter) && (iQueryType == 0 || q.getCriteria().getSearchType() == iQueryType)) list.addElement(q);
            return list;
        }

        // By the query id, alone or as its PortalUID text.
        public virtual PPRPersistencyQuery getPersistencyQuery(CATSession iSession, string iId)
        {
            string id = PortalUID.getPortalUID(iId).toStringWithoutParameters();
            foreach (PPRPersistencyQuery q in _queries)
                if (q.getId() == id) return q;
            throw new CATPPRAccessError("PPRNUIQuery", "persist_query_load_error");
        }

        public virtual void store(PPRPersistencyQuery iQuery) { iQuery.setSaveStatus(0); _queries.Add(iQuery); save(); }
        public virtual void update(PPRPersistencyQuery iQuery) { iQuery.setSaveStatus(0); save(); }
        public virtual void delete(string iId) { _queries.Remove(getPersistencyQuery(null, iId)); save(); }
    }
}
