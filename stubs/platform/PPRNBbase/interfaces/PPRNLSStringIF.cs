// Stand-in for the platform's localised string: com.quavanex.PPRNBbase.interfaces.PPRNLSStringIF (an internal value and its label).
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBbase.interfaces
{
    public interface PPRNLSStringIF
    {
        string getInternalName();
        string getNLSName(CATSession iSession);
    }
}
