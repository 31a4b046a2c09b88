// Stand-in for the platform's attribute lookups: com.quavanex.PPRNBbase.attributes.PPRAttributes (index by internal name, value <-> label).
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.interfaces;

namespace com.quavanex.PPRNBbase.attributes
{
    public static class PPRAttributes
    {
        // -1 when there is no such attribute.
        public static int getAttributeIndex(PPRAttributesDefinitionIF iDefinition, string iInternalName)
        {
            for (int i = 0; iDefinition != null && i < iDefinition.getAttributesCount(); i++)
                if (iDefinition.getAttributeInternalName(i) == iInternalName) return i;
            return -1;
        }

        // The label of an internal value in the attribute's authorized (else help) values; null when not listed.
        public static string getAttributeNlsValue(CATSession iSession, PPRAttributesDefinitionIF iDefinition, int i, string iInternalValue)
        {
            return map(values(iDefinition, i), iInternalValue, true);
        }

        public static string getAttributeInternalValue(CATSession iSession, PPRAttributesDefinitionIF iDefinition, int i, string iLabel)
        {
            return map(values(iDefinition, i), iLabel, false);
        }

        private static PPRNLSStringArrayIF values(PPRAttributesDefinitionIF iDefinition, int i)
        {
            if (iDefinition == null || i < 0) return null;
            return iDefinition.getAttributeAuthorizedValues(i) ?? iDefinition.getAttributeHelpValues(i);
        }

        private static string map(PPRNLSStringArrayIF iValues, string iValue, bool iToLabel)
        {
            if (iValues == null || iValue == null) return null;
            int k = System.Array.IndexOf(iToLabel ? iValues.getIds() : iValues.getLabels(), iValue);
            return k < 0 ? null : (iToLabel ? iValues.getLabels() : iValues.getIds())[k];
        }
    }
}
