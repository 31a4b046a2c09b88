// Stand-in for the platform's repository engine contract: com.quavanex.PPRNBregistry.controler.interfaces.PPRServiceEngine.
using com.quavanex.catjsystem;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.PPRNBbase.uid;

namespace com.quavanex.PPRNBregistry.controler.interfaces
{
    public interface PPRServiceEngine
    {
        void getObjectProperties(CATSession iSession, PortalUID iUID, string iMask, ReplicaHolder oResult);
    }
}
