// Stand-in for the BO engine's user context: com.quavanex.defaultkit.BOEngineImpl.DefaultBOUserExeContext (context values and the numbering of form instances).
using System.Collections.Generic;
using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.BOInterfaces.BODataInterfaces.context;
using com.quavanex.BOInterfaces.BODataInterfaces.type;

namespace com.quavanex.defaultkit.BOEngineImpl
{
    public class DefaultBOUserExeContext : BOUserExeContext
    {
        protected readonly java.util.Hashtable _values = new java.util.Hashtable();
        private readonly Dictionary<(string, BOObject), int> _instances = new Dictionary<(string, BOObject), int>();

        public virtual void putValue(string iName, string iValue) { _values.put(iName, iValue); }

        /// <summary> The instances of one template under one father are numbered 1, 2, ... in the order they are made. </summary>
        public virtual int getNewInstanceNumber(BOuid iTemplate, BOObject iFather)
        {
            (string, BOObject) lKey = (iTemplate.getAsString(), iFather);
            _instances.TryGetValue(lKey, out int lCount);
            return _instances[lKey] = lCount + 1;
        }
    }
}
