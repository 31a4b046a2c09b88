// Stand-in for the generic web-service types: com.quavanex.pprgenericws.PackageDefinitionArrayHolder (out parameter holding environments).
namespace com.quavanex.pprgenericws
{
    public class PackageDefinitionArrayHolder
    {
        private PackageDefinition[] _value;
        public virtual PackageDefinition[] getValue() { return _value; }
        public virtual void setValue(PackageDefinition[] iValue) { _value = iValue; }
    }
}
