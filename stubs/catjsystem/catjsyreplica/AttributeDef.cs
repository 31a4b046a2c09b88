// Stand-in for the host's replica data model: com.quavanex.catjsystem.catjsyreplica.AttributeDef (a column: name, type, referenced table).
namespace com.quavanex.catjsystem.catjsyreplica
{
    public class AttributeDef : Element
    {
        private readonly AttributeType _type;
        private readonly ClassDef _classDef;

        public AttributeDef(string iName, AttributeType iType) : base(iName) { _type = iType; }

        // A column that refers to rows of another table.
        public AttributeDef(string iName, ClassDef iClassDef) : base(iName) { _type = AttributeType.Reference; _classDef = iClassDef; }

        public virtual AttributeType getAttributeType() { return _type; }
        public virtual ClassDef getClassDef() { return _classDef; }
    }
}
