// Stand-in for the saved-query store (PPRNBregistry): com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQueryServer (the server "CATPPRPersistencyQuery" holding the manager over the file the environment names in PPRPersistencyQueryFile).
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;

namespace com.quavanex.PPRNBregistry.services.persistency.query
{
    public class PPRPersistencyQueryServer : CATServer
    {
        private PPRPersistencyQueryManager _manager;
        public override void init(CATEnvironment iEnv) { _manager = new PPRPersistencyQueryManager(iEnv.getValue("PPRPersistencyQueryFile", null)); }
        public virtual PPRPersistencyQueryManager getPersistencyQueryManager() { return _manager; }
    }
}
