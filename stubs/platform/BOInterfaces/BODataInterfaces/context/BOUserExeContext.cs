// Stand-in for the BO engine's writable context: com.quavanex.BOInterfaces.BODataInterfaces.context.BOUserExeContext (holds named context values).
namespace com.quavanex.BOInterfaces.BODataInterfaces.context
{
    public interface BOUserExeContext : BOUserExeAccessContext
    {
        void putValue(string iName, string iValue);
    }
}
