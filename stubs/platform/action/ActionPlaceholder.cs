// Stand-in for the platform's namespace com.quavanex.action: 005 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.action
{
    internal class ActionPlaceholder { }
}
