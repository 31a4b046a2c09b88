// Stand-in for the J# class library: java.util.Properties (a Hashtable of strings read in .properties format).
namespace java.util
{
    public class Properties : Hashtable
    {
        protected Properties defaults;

        public Properties() { }
        public Properties(Properties defaults) { this.defaults = defaults; }

        public virtual string getProperty(string key)
        {
            string value = get(key) as string;
            return value == null && defaults != null ? defaults.getProperty(key) : value;
        }

        public virtual string getProperty(string key, string defaultValue)
        {
            return getProperty(key) ?? defaultValue;
        }

        public virtual object setProperty(string key, string value) { return put(key, value); }

        public virtual Enumeration propertyNames()
        {
            Hashtable all = new Hashtable();
            for (Properties p = this; p != null; p = p.defaults)
                for (Enumeration e = p.keys(); e.hasMoreElements();)
                {
                    object k = e.nextElement();
                    // Keys that are not strings are listed too, where Java's propertyNames throws
                    // ClassCastException.
                    if (!all.containsKey(k)) all.put(k, k);
                }
            return all.keys();
        }

        // Reads key=value, key:value or "key value" lines (ISO-8859-1), with comments, escapes and continuations.
        public virtual void load(java.io.InputStream inStream)
        {
            System.IO.TextReader reader = new System.IO.StreamReader(inStream.ToStream(), System.Text.Encoding.Latin1);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.TrimStart(' ', '\t', '\f');
                if (line.Length == 0 || line[0] == '#' || line[0] == '!') continue;
                while (EndsWithContinuation(line))
                {
                    string next = reader.ReadLine();
                    line = line.Substring(0, line.Length - 1) + (next == null ? "" : next.TrimStart(' ', '\t', '\f'));
                    if (next == null) break;
                }
                int i = 0;
                while (i < line.Length && " \t\f=:".IndexOf(line[i]) < 0)
                    i += line[i] == '\\' ? 2 : 1;
                string key = Unescape(line.Substring(0, System.Math.Min(i, line.Length)));
                while (i < line.Length && " \t\f".IndexOf(line[i]) >= 0) i++;
                if (i < line.Length && (line[i] == '=' || line[i] == ':')) i++;
                while (i < line.Length && " \t\f".IndexOf(line[i]) >= 0) i++;
                put(key, Unescape(i < line.Length ? line.Substring(i) : ""));
            }
        }

        private static bool EndsWithContinuation(string line)
        {
            int n = 0;
            for (int i = line.Length - 1; i >= 0 && line[i] == '\\'; i--) n++;
            return n % 2 == 1;
        }

        private static string Unescape(string s)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 >= s.Length) { sb.Append(c); continue; }
                c = s[++i];
                if (c == 'u' && i + 4 < s.Length)
                {
                    sb.Append((char)System.Convert.ToInt32(s.Substring(i + 1, 4), 16));
                    i += 4;
                }
                else sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'f' ? '\f' : c);
            }
            return sb.ToString();
        }
    }
}
