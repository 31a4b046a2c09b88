// Stand-in for the BO engine's process object: com.quavanex.defaultkit.BOEngineImpl.DefaultBOProcessV11 (a run's name and, once done, its output values by name).
using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.BOInterfaces.BODataInterfaces.type;

namespace com.quavanex.defaultkit.BOEngineImpl
{
    public class DefaultBOProcessV11 : BOObject
    {
        private readonly string _name;
        private readonly java.util.Hashtable _outputs = new java.util.Hashtable();

        public DefaultBOProcessV11(string iName) { _name = iName; }

        public virtual BOName getBOName() { return new BOName(_name); }
        public virtual java.util.Hashtable getOutputValues() { return _outputs; }
    }
}
