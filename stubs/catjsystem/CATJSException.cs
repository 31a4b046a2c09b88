// Stand-in for the host class com.quavanex.catjsystem.CATJSException: only named in a using alias, never used; empty.
namespace com.quavanex.catjsystem
{
    public class CATJSException { }
}
