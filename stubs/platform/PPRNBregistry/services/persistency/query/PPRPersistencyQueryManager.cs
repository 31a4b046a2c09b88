// Stand-in for the saved-query store (PPRNBregistry): com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQueryManager (the saved queries, kept in memory by its server).
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
using java.util;

namespace com.quavanex.PPRNBregistry.services.persistency.query
{
    public class PPRPersistencyQueryManager
    {
        private readonly System.Collections.Generic.List<PPRPersistencyQuery> _queries = new System.Collections.Generic.List<PPRPersistencyQuery>();

        // The session user's queries (all users' when iAll).
        public virtual Vector getPersistencyQueryListFor(CATSession iSession, bool iAll)
        {
            Vector list = new Vector();
            foreach (PPRPersistencyQuery q in _queries)
                if (iAll || q.getUserName() == iSession.getUserID()) list.addElement(q);
            return list;
        }

        // The session user's queries on the adapter whose criteria have that search type.
        public virtual Vector getPersistencyQueryListFor(CATSession iSession, string iAdapter, int iQueryType)
        {
            Vector list = new Vector();
            foreach (PPRPersistencyQuery q in _queries)
                if (q.getUserName() == iSession.getUserID() && q.getAdapterId() == iAdapter && q.getCriteria().getSearchType() == iQueryType) list.addElement(q);
            return list;
        }

        public virtual PPRPersistencyQuery getPersistencyQuery(CATSession iSession, string iId)
        {
            foreach (PPRPersistencyQuery q in _queries)
                if (q.getId() == iId) return q;
            throw new CATPPRAccessError("PPRNUIQuery", "persist_query_load_error");
        }

        public virtual void store(PPRPersistencyQuery iQuery) { iQuery.setSaveStatus(0); _queries.Add(iQuery); }
        public virtual void update(PPRPersistencyQuery iQuery) { iQuery.setSaveStatus(0); }
        public virtual void delete(string iId) { _queries.Remove(getPersistencyQuery(null, iId)); }
    }
}
