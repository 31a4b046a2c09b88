// Stand-in for the BO engine's method contract: com.quavanex.corefoundation.BODataProviderInterfaces.BOMethodStdImpl (a process step's code: context, run, results, error code).
using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.BOInterfaces.BODataInterfaces.context;

namespace com.quavanex.corefoundation.BODataProviderInterfaces
{
    /// <summary> An interface: the method classes declare every member themselves (as virtual, with their own
    /// fields), so the engine reaches them only through an interface. A method without a run of its own keeps
    /// the results and error code it was built with. </summary>
    public interface BOMethodStdImpl
    {
        void setExecutionContext(BOUserExeAccessContext iContext);
        void run(object[] iInputs) { }
        object[] getResults();
        int getErrorCode();
        string[] getErrorMessages();
        java.util.EventObject[] getEventsToSend();
        java.lang.Exception getExceptionToThrow();
        void attachedOn(BOObject iOwner);
        void detached();
    }
}
