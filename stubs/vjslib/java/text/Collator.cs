// Stand-in for the J# class library: java.text.Collator over System.Globalization.CompareInfo of the current culture.
namespace java.text
{
    public class Collator
    {
        public const int PRIMARY = 0, SECONDARY = 1, TERTIARY = 2, IDENTICAL = 3;
        private readonly System.Globalization.CompareInfo _compare = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
        private int _strength = TERTIARY;

        public static Collator getInstance() => new Collator();
        public void setStrength(int strength) => _strength = strength;

        // PRIMARY ignores accents and case, SECONDARY ignores case only.
        public int compare(string source, string target)
        {
            var options = _strength switch
            {
                PRIMARY => System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreNonSpace,
                SECONDARY => System.Globalization.CompareOptions.IgnoreCase,
                _ => System.Globalization.CompareOptions.None,
            };
            return System.Math.Sign(_compare.Compare(source, target, options));
        }
    }
}
