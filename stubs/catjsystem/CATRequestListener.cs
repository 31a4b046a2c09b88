// Stand-in for the host's per-request hook: com.quavanex.catjsystem.CATRequestListener.
namespace com.quavanex.catjsystem
{
    public interface CATRequestListener
    {
        void start(CATSession iSession);
        void stop(CATSession iSession);
    }
}
