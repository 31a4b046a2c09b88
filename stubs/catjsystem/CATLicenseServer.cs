// Stand-in for the host's licence server: com.quavanex.catjsystem.CATLicenseServer; its licence manager refuses every request.
using com.quavanex.catjsystem.catjsylm;

namespace com.quavanex.catjsystem
{
    public class CATLicenseServer
    {
        public static CATLM getLM(CATSession iSession) { return new CATLM(); }
        public static CATLMContext getContext(CATSession iSession) { return new CATLMContext(); }
    }
}
