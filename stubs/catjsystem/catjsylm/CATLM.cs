// Stand-in for the host's licence manager: com.quavanex.catjsystem.catjsylm.CATLM; it grants nothing.
namespace com.quavanex.catjsystem.catjsylm
{
    public sealed class CATLM
    {
        internal CATLM() { }
        public bool isFrameworkAuthorized(CATLMContext iContext, string iFramework, int iLevel) { return false; }
        public bool isProductAuthorized(CATLMContext iContext, string iProduct) { return false; }
    }
}
