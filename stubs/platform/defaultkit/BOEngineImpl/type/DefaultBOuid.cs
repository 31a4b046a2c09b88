// Stand-in for the BO engine's identifier: com.quavanex.defaultkit.BOEngineImpl.type.DefaultBOuid (a new uid is unique; a named one is that name).
using com.quavanex.BOInterfaces.BODataInterfaces.type;

namespace com.quavanex.defaultkit.BOEngineImpl.type
{
    public class DefaultBOuid : BOuid
    {
        private readonly string _id = System.Guid.NewGuid().ToString("N");

        public DefaultBOuid() { }
        public DefaultBOuid(string iName) { _id = iName; }

        public virtual string getAsString() { return _id; }
    }
}
