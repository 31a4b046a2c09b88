// Namespace com.quavanex.PPRNPEWS.server: GetWebServiceForAdapter imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.PPRNPEWS.server
{
    internal class ServerPlaceholder { }
}
