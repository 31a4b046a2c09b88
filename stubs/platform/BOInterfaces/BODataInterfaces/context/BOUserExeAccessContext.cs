// Stand-in for the BO engine's execution context: com.quavanex.BOInterfaces.BODataInterfaces.context.BOUserExeAccessContext (handed to each method).
namespace com.quavanex.BOInterfaces.BODataInterfaces.context
{
    public interface BOUserExeAccessContext
    {
    }
}
