// Stand-in for the host's settings error: com.quavanex.catjsystem.catjsysetting.CATSettingException.
namespace com.quavanex.catjsystem.catjsysetting
{
    public class CATSettingException : CATSystemException
    {
        public CATSettingException(string iMessage) : base(iMessage) { }
    }
}
