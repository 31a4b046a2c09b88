// Stand-in helper for the J# class library: maps Java encoding names to System.Text encodings.
namespace java.io
{
    internal static class Charsets
    {
        public static readonly System.Text.Encoding Default = new System.Text.UTF8Encoding(false);

        public static System.Text.Encoding Get(string name)
        {
            string n = name.Replace("_", "-").ToUpperInvariant();
            if (n == "UTF8") n = "UTF-8";
            else if (n == "ISO8859-1" || n == "8859-1") n = "ISO-8859-1";
            else if (n.StartsWith("CP")) n = "windows-" + n.Substring(2);
            // Any CP name becomes windows-<number>, so Java's Cp850 (IBM850) throws
            // UnsupportedEncodingException here.
            try { return n == "UTF-8" ? Default : System.Text.Encoding.GetEncoding(n); }
            catch (System.ArgumentException) { throw new UnsupportedEncodingException(name); }
        }
    }
}
