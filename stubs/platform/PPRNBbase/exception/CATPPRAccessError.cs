// Stand-in for the platform's back-end access error: com.quavanex.PPRNBbase.exception.CATPPRAccessError (a CATError: cause, catalog, message key).
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBbase.exception
{
    public class CATPPRAccessError : CATError
    {
        public CATPPRAccessError(string iCatalog, string iKey) : base(iCatalog, iKey) { }
        public CATPPRAccessError(java.lang.Throwable iCause, string iCatalog, string iKey) : base(iCause, iCatalog, iKey) { }
    }
}
