// Stand-in for the web-service layer's namespace com.quavanex.catjwsitype: 005 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.catjwsitype
{
    internal class CatjwsitypePlaceholder { }
}
