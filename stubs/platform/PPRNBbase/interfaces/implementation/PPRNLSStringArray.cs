// Stand-in for the platform's id/label list: com.quavanex.PPRNBbase.interfaces.implementation.PPRNLSStringArray (ids with their display labels).
namespace com.quavanex.PPRNBbase.interfaces.implementation
{
    public class PPRNLSStringArray : PPRNLSStringArrayIF
    {
        private readonly string[] _ids;
        private readonly string[] _labels;

        // iNLSKeys (whether the labels are catalog keys) is not read by any caller.
        public PPRNLSStringArray(string[] iIds, string[] iLabels, bool iNLSKeys) { _ids = iIds; _labels = iLabels; }
        // Each id is its own label.
        public PPRNLSStringArray(string[] iIds) : this(iIds, iIds, false) { }

        public virtual string[] getIds() { return _ids; }
        public virtual string[] getLabels() { return _labels; }
    }
}
