// Stand-in for the BO engine's namespace com.quavanex.defaultkit.BOEngineImpl.method: 005 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.defaultkit.BOEngineImpl.method
{
    internal class BOEngineMethodPlaceholder { }
}
