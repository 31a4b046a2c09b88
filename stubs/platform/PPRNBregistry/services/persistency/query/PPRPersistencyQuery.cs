// Stand-in for the saved-query store (PPRNBregistry): com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQuery (a saved query: id, user, adapter, name, criteria, pending save status).
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.uid;

namespace com.quavanex.PPRNBregistry.services.persistency.query
{
    public class PPRPersistencyQuery
    {
        private string _id;
        private readonly string _userName, _adapterId;
        private string _queryName;
        private readonly PPRCriteria _criteria;
        private int _saveStatus;

        public PPRPersistencyQuery(string iUserName, string iAdapterId, string iQueryName, PPRCriteria iCriteria)
        {
            _userName = iUserName; _adapterId = iAdapterId; _queryName = iQueryName; _criteria = iCriteria;
            _id = System.Guid.NewGuid().ToString("N");
        }

        internal PPRPersistencyQuery(string iId, string iUserName, string iAdapterId, string iQueryName, PPRCriteria iCriteria)
            : this(iUserName, iAdapterId, iQueryName, iCriteria) { _id = iId; }

        public virtual string getId() { return _id; }
        public virtual string getUserName() { return _userName; }
        public virtual string getAdapterId() { return _adapterId; }
        public virtual string getQueryName() { return _queryName; }
        public virtual void setQueryName(string iName) { _queryName = iName; }
        public virtual PPRCriteria getCriteria() { return _criteria; }
        // 1 to be created, 2 to be updated.
        public virtual int getSaveStatus() { return _saveStatus; }
        public virtual void setSaveStatus(int iStatus) { _saveStatus = iStatus; }
        public virtual PortalUID getPortalUid() { return PortalUID.getPortalUID(_id + "?adapter=QueryAdapter&type=QUERYPERSIST"); }
    }
}
