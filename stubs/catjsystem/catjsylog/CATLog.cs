// Stand-in for the host's log namespace com.quavanex.catjsystem.catjsylog: 010 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.catjsystem.catjsylog
{
    internal class CATLog { }
}
