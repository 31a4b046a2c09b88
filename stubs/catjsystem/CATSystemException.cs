// Stand-in for the host's checked system error: com.quavanex.catjsystem.CATSystemException (base of CATSettingException).
namespace com.quavanex.catjsystem
{
    public class CATSystemException : java.lang.Exception
    {
        public CATSystemException(string iMessage) : base(iMessage) { }
    }
}
