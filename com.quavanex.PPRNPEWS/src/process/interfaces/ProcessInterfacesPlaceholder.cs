// Namespace com.quavanex.PPRNPEWS.process.interfaces: 007 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.PPRNPEWS.process.interfaces
{
    internal class ProcessInterfacesPlaceholder { }
}
