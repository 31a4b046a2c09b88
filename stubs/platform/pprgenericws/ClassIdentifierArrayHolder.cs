// Stand-in for the generic web-service types: com.quavanex.pprgenericws.ClassIdentifierArrayHolder (out parameter holding types).
namespace com.quavanex.pprgenericws
{
    public class ClassIdentifierArrayHolder
    {
        private ClassIdentifier[] _value;
        public virtual ClassIdentifier[] getValue() { return _value; }
        public virtual void setValue(ClassIdentifier[] iValue) { _value = iValue; }
    }
}
