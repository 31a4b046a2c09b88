// Stand-in for the platform's attribute metadata: com.quavanex.PPRNBbase.attributes.PPRAttributesDefinition (names and types read from the repository service; operators by type).
using com.quavanex.catjsystem.catjsyreplica;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.interfaces.implementation;

namespace com.quavanex.PPRNBbase.attributes
{
    public class PPRAttributesDefinition : PPRAttributesDefinitionIF
    {
        private static readonly PPRNLSStringArray TextOperators = new PPRNLSStringArray(new[] { "=", "!=", "like" });
        private static readonly PPRNLSStringArray OrderOperators = new PPRNLSStringArray(new[] { "=", "!=", "<", "<=", ">", ">=" });
        private readonly AttributeDefList _attributes;

        public PPRAttributesDefinition(ClassDef iType) { _attributes = iType.getAttributes(); }

        public virtual int getAttributesCount() { return _attributes.getCount(); }
        public virtual PPRNLSStringIF getAttributeName(int i)
        {
            return i < 0 || i >= getAttributesCount() ? null : new PPRNLSString(_attributes.getItem(i).getName(), _attributes.getItem(i).getName());
        }
        public virtual string getAttributeInternalName(int i) { return _attributes.getItem(i).getName(); }
        public virtual int getAttributeType(int i)
        {
            AttributeType t = _attributes.getItem(i).getAttributeType();
            return t == AttributeType.Integer ? 1 : t == AttributeType.Date ? 10 : 0;
        }
        public virtual PPRNLSStringArrayIF getAttributeOperators(int i) { return getAttributeType(i) == 0 ? TextOperators : OrderOperators; }
        // The service gives no value lists.
        public virtual PPRNLSStringArrayIF getAttributeAuthorizedValues(int i) { return null; }
        public virtual PPRNLSStringArrayIF getAttributeHelpValues(int i) { return null; }
    }
}
