// Stand-in for the BO engine's identifier: com.quavanex.defaultkit.BOEngineImpl.type.DefaultBOuid (a new uid is unique).
using com.quavanex.BOInterfaces.BODataInterfaces.type;

namespace com.quavanex.defaultkit.BOEngineImpl.type
{
    public class DefaultBOuid : BOuid
    {
        private readonly string _id = System.Guid.NewGuid().ToString("N");

        public virtual string getAsString() { return _id; }
    }
}
