// Stand-in for the generic web-service types: com.quavanex.pprgenericws.Identifier (an object's identifier bytes).
namespace com.quavanex.pprgenericws
{
    public class Identifier
    {
        private sbyte[] _identifier;
        public virtual sbyte[] getIdentifier() { return _identifier; }
        public virtual void setIdentifier(sbyte[] iIdentifier) { _identifier = iIdentifier; }
    }
}
