// Stand-in for the host's locale map: com.quavanex.catjsystem.CATCodePageV5Map (locale -> language folder name).
namespace com.quavanex.catjsystem
{
    public class CATCodePageV5Map
    {
        // The English name of the locale's language ("en_US" -> "English"); "English" when unknown.
        public static string getLanguage(string iLocale)
        {
            if (string.IsNullOrEmpty(iLocale)) return "English";
            string lang = iLocale.Split('_', '-')[0];
            try
            {
                System.Globalization.CultureInfo c = System.Globalization.CultureInfo.GetCultureInfo(lang);
                return c.ThreeLetterISOLanguageName == "ivl" ? "English" : c.EnglishName;
            }
            catch (System.Globalization.CultureNotFoundException) { return "English"; }
        }
    }
}
