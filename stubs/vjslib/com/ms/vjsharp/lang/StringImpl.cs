// Stand-in for the J# class library: com.ms.vjsharp.lang.StringImpl, the java.lang.String methods for System.String.
namespace com.ms.vjsharp.lang
{
    public static class StringImpl
    {
        private static readonly System.Text.Encoding _charset = System.Text.Encoding.UTF8;

        // Null-safe: a null string equals only null (callers rely on this for missing flags).
        public static bool equals(string s, object o) => s == null ? o == null : o is string t && string.Equals(s, t);
        public static int compareTo(string s, string t) => Diff(s, t);
        public static int length(string s) => s.Length;
        public static char charAt(string s, int index) => s[index];
        public static string trim(string s)
        {
            int b = 0, e = s.Length;
            while (b < e && s[b] <= ' ') b++;
            while (e > b && s[e - 1] <= ' ') e--;
            return s.Substring(b, e - b);
        }
        public static bool startsWith(string s, string prefix) => s.StartsWith(prefix, System.StringComparison.Ordinal);
        public static string substring(string s, int begin) => s.Substring(begin);
        public static string substring(string s, int begin, int end) => s.Substring(begin, end - begin);
        /// <summary>
        /// A code point above U+FFFF is cut to one char here, whereas Java's indexOf searches for
        /// its surrogate pair.
        /// </summary>
        public static int indexOf(string s, int ch) => s.IndexOf((char)ch);
        public static int indexOf(string s, string t) => s.IndexOf(t, System.StringComparison.Ordinal);
        public static int indexOf(string s, string t, int from) => from >= s.Length ? (t.Length == 0 ? s.Length : -1) : s.IndexOf(t, System.Math.Max(from, 0), System.StringComparison.Ordinal);
        public static int lastIndexOf(string s, int ch) => s.LastIndexOf((char)ch);
        public static int lastIndexOf(string s, string t) => s.LastIndexOf(t, System.StringComparison.Ordinal);
        public static string valueOf(int i) => java.lang.Integer.toString(i);
        public static int hashCode(string s)
        {
            int h = 0;
            foreach (char c in s) h = unchecked(31 * h + c);
            return h;
        }
        /// <summary>
        /// This stub always encodes as UTF-8, whereas Java's getBytes() uses the platform default
        /// charset.
        /// </summary>
        public static sbyte[] getBytes(string s) => (sbyte[])(System.Array)_charset.GetBytes(s);
        public static string createString(sbyte[] bytes) => _charset.GetString((byte[])(System.Array)bytes);

        private static int Diff(string s, string t)
        {
            int n = System.Math.Min(s.Length, t.Length);
            for (int i = 0; i < n; i++) if (s[i] != t[i]) return s[i] - t[i];
            return s.Length - t.Length;
        }
    }
}
