// Stand-in for the host's named server base: com.quavanex.catjsystem.CATServer.
using com.quavanex.catjsystem.catjsyenv;

namespace com.quavanex.catjsystem
{
    public abstract class CATServer
    {
        public virtual void init(CATEnvironment iEnv) { }
    }
}
