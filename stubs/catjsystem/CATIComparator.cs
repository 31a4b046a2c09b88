// Stand-in for the host's comparator contract: com.quavanex.catjsystem.CATIComparator.
namespace com.quavanex.catjsystem
{
    public interface CATIComparator
    {
        int compare(object iFirst, object iSecond);
    }
}
