// Stand-in for the host's ODT (scripted replay test) contract: com.quavanex.catjsystem.catjsyodt.CATIOdt.
namespace com.quavanex.catjsystem.catjsyodt
{
    public interface CATIOdt
    {
        // Runs a recorded script; returns its return code (0 when every check passed).
        int replay(string iScript);
    }
}
