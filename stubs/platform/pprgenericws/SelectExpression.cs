// Stand-in for the generic web-service types: com.quavanex.pprgenericws.SelectExpression (a query's selection text).
namespace com.quavanex.pprgenericws
{
    public class SelectExpression
    {
        private readonly string _value;
        public SelectExpression(string iValue) { _value = iValue; }
        public virtual string getValue() { return _value; }
    }
}
