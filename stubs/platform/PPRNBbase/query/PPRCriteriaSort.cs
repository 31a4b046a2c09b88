// Stand-in for the platform's sort clause: com.quavanex.PPRNBbase.query.PPRCriteriaSort (an attribute and its direction).
namespace com.quavanex.PPRNBbase.query
{
    public class PPRCriteriaSort
    {
        private readonly string _attributeName;
        private readonly bool _ascending;
        public PPRCriteriaSort(string iAttributeName, bool iAscending) { _attributeName = iAttributeName; _ascending = iAscending; }
        public virtual string getAttributeName() { return _attributeName; }
        public virtual bool isAscending() { return _ascending; }
    }
}
