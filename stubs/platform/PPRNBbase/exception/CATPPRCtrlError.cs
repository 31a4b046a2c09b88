// Stand-in for the platform's controller error: com.quavanex.PPRNBbase.exception.CATPPRCtrlError (a CATError: cause, catalog, message key).
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBbase.exception
{
    public class CATPPRCtrlError : CATError
    {
        public CATPPRCtrlError(java.lang.Throwable iCause, string iCatalog, string iKey) : base(iCause, iCatalog, iKey) { }
    }
}
