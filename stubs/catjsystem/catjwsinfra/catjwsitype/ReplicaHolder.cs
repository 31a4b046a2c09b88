// Stand-in for the web-service layer's out-parameter: com.quavanex.catjwsinfra.catjwsitype.ReplicaHolder (holds the Replica an operation returns).
using com.quavanex.catjsystem.catjsyreplica;

namespace com.quavanex.catjwsinfra.catjwsitype
{
    public class ReplicaHolder
    {
        private Replica _value;
        public virtual Replica getValue() { return _value; }
        public virtual void setValue(Replica iValue) { _value = iValue; }
    }
}
