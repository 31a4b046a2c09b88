// Stand-in for the saved-query store (PPRNBregistry): com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQueryServer (the server "CATPPRPersistencyQuery" holding the manager).
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBregistry.services.persistency.query
{
    public class PPRPersistencyQueryServer : CATServer
    {
        private readonly PPRPersistencyQueryManager _manager = new PPRPersistencyQueryManager();
        public virtual PPRPersistencyQueryManager getPersistencyQueryManager() { return _manager; }
    }
}
