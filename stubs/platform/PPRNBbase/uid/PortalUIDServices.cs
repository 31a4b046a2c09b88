// Stand-in for the platform's UID factory: com.quavanex.PPRNBbase.uid.PortalUIDServices.
namespace com.quavanex.PPRNBbase.uid
{
    public class PortalUIDServices
    {
        public static PortalUID convertToUID(string iUID) { return PortalUID.getPortalUID(iUID); }
    }
}
