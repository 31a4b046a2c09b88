// Stand-in for the platform's parameter strings: com.quavanex.PPRNBbase.utils.ParametersServices ("a=b&c=d" to a table and back).
namespace com.quavanex.PPRNBbase.utils
{
    public class ParametersServices
    {
        // Pairs split on iSeparator, each split at its first iEqual, the value decoded (EncodeDecodeString.encode escapes
        // separators in values); a pair without iEqual is skipped.
        public static java.util.Hashtable extractParameters(string iParameters, char iSeparator, char iEqual)
        {
            java.util.Hashtable table = new java.util.Hashtable();
            foreach (string pair in iParameters.Split(iSeparator, System.StringSplitOptions.RemoveEmptyEntries))
                if (pair.IndexOf(iEqual) >= 0)
                    table.put(pair.Substring(0, pair.IndexOf(iEqual)), System.Uri.UnescapeDataString(pair.Substring(pair.IndexOf(iEqual) + 1)));
            return table;
        }

        // The reverse, in the table's key order; null for a null table.
        public static string convertToString(java.util.Hashtable iParameters, char iSeparator, char iEqual)
        {
            if (iParameters == null) return null;
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            for (java.util.Enumeration e = iParameters.keys(); e.hasMoreElements();)
            {
                object key = e.nextElement();
                text.Append(text.Length > 0 ? iSeparator.ToString() : "").Append(key).Append(iEqual).Append(iParameters.get(key));
            }
            return text.ToString();
        }
    }
}
