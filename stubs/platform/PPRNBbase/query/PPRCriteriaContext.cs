// Stand-in for the platform's search context: com.quavanex.PPRNBbase.query.PPRCriteriaContext (the root object a search is limited to).
namespace com.quavanex.PPRNBbase.query
{
    public class PPRCriteriaContext
    {
        private readonly string _root;
        public PPRCriteriaContext(string iRoot) { _root = iRoot; }
        public virtual string getRoot() { return _root; }
        // The object's text without its parameters.
        public virtual string getRootLabel() { return _root == null ? null : _root.Split('?', '&')[0]; }
    }
}
