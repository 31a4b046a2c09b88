// Stand-in for the generic web-service types: com.quavanex.pprgenericws.ModeClause (the use attribute definitions are asked for, e.g. "QUERY").
namespace com.quavanex.pprgenericws
{
    public class ModeClause
    {
        private readonly string _value;
        public ModeClause(string iValue) { _value = iValue; }
        public virtual string getValue() { return _value; }
    }
}
