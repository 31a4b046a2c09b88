// Stand-in for the platform's display formats: com.quavanex.PPRNBbase.utils.PPRInfoFormatPrefs (dates as yyyy-MM-dd, booleans as Yes/No).
using System.Globalization;
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBbase.utils
{
    public static class PPRInfoFormatPrefs
    {
        // A CATDate, a java.util.Date or a yyyy-MM-dd text as a CATDate; null otherwise.
        public static CATDate toCATDate(CATSession iSession, object iValue)
        {
            if (iValue is CATDate d) return d;
            if (iValue is java.util.Date j) return new CATDate(j);
            System.DateTimeOffset t;
            return iValue is string s && System.DateTimeOffset.TryParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out t)
                ? new CATDate(new java.util.Date(t.ToUnixTimeMilliseconds())) : null;
        }

        public static string getBooleanFormatNls(bool iValue, CATSession iSession) { return iValue ? "Yes" : "No"; }
    }
}
