// Stand-in for the platform's attribute metadata: com.quavanex.PPRNBbase.interfaces.PPRAttributesDefinitionIF (a type's attributes in one mode).
namespace com.quavanex.PPRNBbase.interfaces
{
    public interface PPRAttributesDefinitionIF
    {
        int getAttributesCount();
        // Null outside 0..count-1.
        PPRNLSStringIF getAttributeName(int i);
        string getAttributeInternalName(int i);
        // 0 string, 1 integer, 10 date.
        int getAttributeType(int i);
        PPRNLSStringArrayIF getAttributeOperators(int i);
        PPRNLSStringArrayIF getAttributeAuthorizedValues(int i);
        PPRNLSStringArrayIF getAttributeHelpValues(int i);
    }
}
