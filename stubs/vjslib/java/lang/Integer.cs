// Stand-in for the J# class library: java.lang.Integer, Long and Boolean wrappers over int, long and bool.
namespace java.lang
{
    public sealed class Integer
    {
        private readonly int _value;
        public Integer(int value) { _value = value; }
        public int intValue() => _value;
        public override string ToString() => toString(_value);
        public override bool Equals(object o) => o is Integer i && i._value == _value;
        public override int GetHashCode() => _value;
        public static string toString(int i) => i.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        public static string toHexString(int i) => ((uint)i).ToString("x");

        public static int parseInt(string s)
        {
            // Non-ASCII decimal digits are rejected here, while Java's parseInt accepts any
            // Unicode decimal digit.
            if (s == null || s.Length == 0 || char.IsWhiteSpace(s[0]) || char.IsWhiteSpace(s[s.Length - 1])
                || !int.TryParse(s, global::System.Globalization.NumberStyles.AllowLeadingSign, global::System.Globalization.CultureInfo.InvariantCulture, out int v))
                throw new NumberFormatException("For input string: \"" + s + "\"");
            return v;
        }
    }

    public sealed class Long
    {
        public static string toString(long l) => l.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class Boolean
    {
        private readonly bool _value;
        public Boolean(bool value) { _value = value; }
        public bool booleanValue() => _value;
        public override string ToString() => _value ? "true" : "false";
        public override bool Equals(object o) => o is Boolean b && b._value == _value;
        public override int GetHashCode() => _value ? 1231 : 1237;
        public static Boolean valueOf(string s) => new Boolean(s != null && s.Equals("true", global::System.StringComparison.OrdinalIgnoreCase));
    }
}
