// Stand-in for the host's access token: com.quavanex.catjsystem.CATSecurityToken (opaque).
namespace com.quavanex.catjsystem
{
    public class CATSecurityToken { }
}
