// Stand-in for the generic web-service types: com.quavanex.pprgenericws.SelectClause (what to read of an object: "<MaskName>mask</MaskName>").
namespace com.quavanex.pprgenericws
{
    public class SelectClause
    {
        private readonly string _value;
        public SelectClause(string iValue) { _value = iValue; }
        public virtual string getValue() { return _value; }
    }
}
