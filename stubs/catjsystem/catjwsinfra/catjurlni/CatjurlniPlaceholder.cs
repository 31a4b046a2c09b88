// Stand-in for the web-service layer's namespace com.quavanex.catjwsinfra.catjurlni: 005 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.catjwsinfra.catjurlni
{
    internal class CatjurlniPlaceholder { }
}
