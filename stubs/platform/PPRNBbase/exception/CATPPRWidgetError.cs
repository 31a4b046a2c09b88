// Stand-in for the platform's widget error: com.quavanex.PPRNBbase.exception.CATPPRWidgetError (a CATError shown in error boxes: catalog, message key).
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBbase.exception
{
    public class CATPPRWidgetError : CATError
    {
        public CATPPRWidgetError(string iCatalog, string iKey) : base(iCatalog, iKey) { }
        public CATPPRWidgetError(java.lang.Throwable iCause, string iCatalog, string iKey) : base(iCause, iCatalog, iKey) { }
    }
}
