// Stand-in for the host's licence refusal: com.quavanex.catjsystem.CATLicensingError.
namespace com.quavanex.catjsystem
{
    public class CATLicensingError : java.lang.RuntimeException
    {
        public CATLicensingError() : base("No licence") { }
    }
}
