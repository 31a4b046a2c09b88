// Stand-in for the platform's adapter check: com.quavanex.PPRNBregistry.adapter.AdapterServices (calls back OK when every adapter has a session token, else KO with the error).
using System.Linq;
using System.Reflection;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.services.register;

namespace com.quavanex.PPRNBregistry.adapter
{
    public class AdapterServices
    {
        public virtual void checkAndInitAdapters(object iListener, PortalUID[] iUids, string iOKMethod, string iKOMethod)
        {
            check(iListener, iUids, iUids.Select(u => u.getAdapter()).ToArray(), iOKMethod, iKOMethod);
        }

        public virtual void checkAndInitAdapters(object iListener, string[] iAdapters, string iOKMethod, string iKOMethod)
        {
            check(iListener, iAdapters, iAdapters, iOKMethod, iKOMethod);
        }

        // Calls iOKMethod(items) when the current session registered a token for each adapter, else
        // iKOMethod(items, error "adapter_not_initialized" with the first adapter without one as /p1).
        private static void check(object iListener, object iItems, string[] iAdapters, string iOKMethod, string iKOMethod)
        {
            WSRegisterManager manager = WSRegisterManager.getRegisterManager(CATSession.getCurrentSession());
            int missing = System.Array.FindIndex(iAdapters, a => manager == null || manager.getSessionToken(a) == null);
            object[] args = new object[] { iItems };
            if (missing >= 0)
            {
                CATPPRCtrlError error = new CATPPRCtrlError(null, "PPRNBregistry", "adapter_not_initialized");
                error.setParameter(1, iAdapters[missing]);
                args = new object[] { iItems, error };
            }
            string name = missing < 0 ? iOKMethod : iKOMethod;
            try { iListener.GetType().GetMethods().First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(iListener, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
        }
    }
}
