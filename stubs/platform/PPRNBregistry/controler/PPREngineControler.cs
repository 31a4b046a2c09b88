// Stand-in for the platform's engine access: com.quavanex.PPRNBregistry.controler.PPREngineControler (the engine class the environment names in "PPRWSEngine").
using com.quavanex.catjsystem;
using com.quavanex.PPRNBregistry.controler.interfaces;

namespace com.quavanex.PPRNBregistry.controler
{
    public class PPREngineControler
    {
        // A new instance of the current session's engine class.
        public static PPRServiceEngine getPPRWSEngine()
        {
            return (PPRServiceEngine)java.lang.Class.forName(CATSession.getCurrentSession().getEnv().getValue("PPRWSEngine", null)).newInstance();
        }
    }
}
