// Stand-in for the generic web-service types: com.quavanex.pprgenericws.StringHolder (out parameter holding a string).
namespace com.quavanex.pprgenericws
{
    public class StringHolder
    {
        private string _value;
        public virtual string getValue() { return _value; }
        public virtual void setValue(string iValue) { _value = iValue; }
    }
}
