// Namespace com.quavanex.PPRNBregistry.query: 007 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.PPRNBregistry.query
{
    internal class QueryPlaceholder { }
}
