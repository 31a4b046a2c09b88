// Stand-in for the host's ODT (scripted replay test) contract: com.quavanex.catjsystem.catjsyodt.CATIOdt (marker).
namespace com.quavanex.catjsystem.catjsyodt
{
    public interface CATIOdt { }
}
