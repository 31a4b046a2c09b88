// Stand-in for the host's client browser description: com.quavanex.catjsystem.CATBrowserProperties (opaque).
namespace com.quavanex.catjsystem
{
    public class CATBrowserProperties { }
}
