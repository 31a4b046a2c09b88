// Stand-in for the platform's namespace com.quavanex.pprbregistry: 005 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.pprbregistry
{
    internal class PprbregistryPlaceholder { }
}
