// Namespace com.quavanex.PPRNBregistry.admin: 007 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.PPRNBregistry.admin
{
    internal class AdminPlaceholder { }
}
