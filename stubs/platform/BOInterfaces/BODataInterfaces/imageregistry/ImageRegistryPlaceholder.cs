// Stand-in for the BO engine's namespace com.quavanex.BOInterfaces.BODataInterfaces.imageregistry: 005 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.BOInterfaces.BODataInterfaces.imageregistry
{
    internal class ImageRegistryPlaceholder { }
}
