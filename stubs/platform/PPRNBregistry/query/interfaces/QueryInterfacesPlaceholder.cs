// Namespace com.quavanex.PPRNBregistry.query.interfaces: 007 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.PPRNBregistry.query.interfaces
{
    internal class QueryInterfacesPlaceholder { }
}
