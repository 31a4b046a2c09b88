// Stand-in for the host's exception namespace com.quavanex.catjsystem.catjsyexception: 010 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.catjsystem.catjsyexception
{
    internal class CATException { }
}
