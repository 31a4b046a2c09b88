// Stand-in for the host's locale date formats: com.quavanex.catjsystem.CATDateFormat (Java date pattern of a locale from .NET culture data).
namespace com.quavanex.catjsystem
{
    public class CATDateFormat
    {
        private readonly string _pattern;

        private CATDateFormat(string iPattern) { _pattern = iPattern; }

        public virtual string toPattern() { return _pattern; }

        // The locale's short date pattern ("en_US" -> "M/d/yyyy"); the style is not used. Unknown locales give the invariant pattern.
        public static CATDateFormat getDefaultDateFormat(string iLocale, int iStyle)
        {
            System.Globalization.CultureInfo culture;
            try { culture = System.Globalization.CultureInfo.GetCultureInfo((iLocale ?? "").Replace('_', '-')); }
            catch (System.Globalization.CultureNotFoundException) { culture = System.Globalization.CultureInfo.InvariantCulture; }
            // .NET and Java short date patterns share d, M and y; '/' is the culture's separator in .NET.
            string pattern = culture.DateTimeFormat.ShortDatePattern.Replace("/", culture.DateTimeFormat.DateSeparator);
            return new CATDateFormat(pattern);
        }
    }
}
