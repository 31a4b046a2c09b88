// Stand-in for the host's namespace com.quavanex.catjsystem.catcharstream: 005 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.catjsystem.catcharstream
{
    internal class CATCharStream { }
}
