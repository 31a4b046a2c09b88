// Stand-in for the platform's criteria services: com.quavanex.PPRNBbase.utils.PPRCriteriaServices (conditions from edited values, values as operand text).
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.query;

namespace com.quavanex.PPRNBbase.utils
{
    public static class PPRCriteriaServices
    {
        // One condition per attribute, in attribute-name order.
        public static void addPPRCriteriaConditions(PPRCriteria ioCriteria, java.util.Hashtable iValues, string iOperator)
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            for (java.util.Enumeration e = iValues.keys(); e.hasMoreElements();) names.Add((string)e.nextElement());
            names.Sort(System.StringComparer.Ordinal);
            foreach (string name in names) ioCriteria.addCondition(new PPRCriteriaCondition(name, iOperator, convertAttributeValueToString(iValues.get(name))));
        }

        // Dates as yyyy-MM-dd (UTC), booleans as true/false, no value as "".
        public static string convertAttributeValueToString(object iValue)
        {
            if (iValue is CATDate d) iValue = d.getDate();
            if (iValue == null) return "";
            if (iValue is java.util.Date j)
                return System.DateTimeOffset.FromUnixTimeMilliseconds(j.getTime()).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            if (iValue is bool b) return b ? "true" : "false";
            return iValue.ToString();
        }
    }
}
