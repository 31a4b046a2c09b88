// Stand-in for the platform's query executor contract: com.quavanex.PPRNBbase.interfaces.PPRQueryResultModelIF (an adapter's query: attribute definitions, a page of matching objects, their count).
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.query;

namespace com.quavanex.PPRNBbase.interfaces
{
    public interface PPRQueryResultModelIF
    {
        PPRAttributesDefinitionIF getAttributesDefinition(CATSession iSession, string iEnvironment, string iType, string iMode);
        // Rows iStart..iEnd (inclusive; iEnd -1: to the last).
        PPRQueryObjectsIF getQueryObjects(CATSession iSession, PPRCriteria iCriteria, int iStart, int iEnd);
        // -1 when the adapter can't count.
        int getQueryObjectsCount(CATSession iSession, PPRCriteria iCriteria);
    }
}
