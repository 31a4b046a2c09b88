// Stand-in for the host's replica data model: com.quavanex.catjsystem.catjsyreplica.AttributeType (column types).
namespace com.quavanex.catjsystem.catjsyreplica
{
    public sealed class AttributeType
    {
        public static readonly AttributeType String = new AttributeType("String");
        public static readonly AttributeType Integer = new AttributeType("Integer");
        public static readonly AttributeType Date = new AttributeType("Date");
        public static readonly AttributeType Reference = new AttributeType("Reference");

        private readonly string _name;
        private AttributeType(string iName) { _name = iName; }
        public override string ToString() { return _name; }
    }
}
