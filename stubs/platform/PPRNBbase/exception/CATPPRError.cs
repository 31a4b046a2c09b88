// Stand-in for the platform's component ids: com.quavanex.PPRNBbase.exception.CATPPRError (PPRComponentIdNPM.createMonitor(), the NPM component's trace).
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNBbase.exception
{
    public class CATPPRError
    {
        public static readonly ComponentId PPRComponentIdNPM = new ComponentId("PPRNPM");

        public class ComponentId
        {
            private readonly string _name;
            public ComponentId(string iName) { _name = iName; }
            public virtual CATIMonitor createMonitor() { return CATJSyMonitorServices.getCATIMonitor(_name); }
        }
    }
}
