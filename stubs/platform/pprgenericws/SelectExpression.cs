// Stand-in for the generic web-service types: com.quavanex.pprgenericws.SelectExpression (a query's selection text).
namespace com.quavanex.pprgenericws
{
    public class SelectExpression
    {
        private readonly string _value;
        public SelectExpression(string iValue) { _value = iValue; }
        // An XML object's text.
        public SelectExpression(com.quavanex.catjsystem.catjsyxmlapp.ICATXml iXml) : this(iXml == null ? null : iXml.ToString()) { }
        public virtual string getValue() { return _value; }
    }
}
