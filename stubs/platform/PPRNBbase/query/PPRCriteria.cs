// Stand-in for the platform's query object: com.quavanex.PPRNBbase.query.PPRCriteria (only named as a parameter type here).
namespace com.quavanex.PPRNBbase.query
{
    public class PPRCriteria
    {
    }
}
