// Stand-in for the host's settings store: com.quavanex.catjsystem.CATSetting (one .properties file per repository in the folder CATSettingsPath).
using System.Collections.Generic;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjsystem.catjsysetting;

namespace com.quavanex.catjsystem
{
    public class CATSetting
    {
        public class CATAttribute
        {
            public string _name;
            public int _type;
        }

        // Repositories are shared by every CATSetting of the process, keyed by file path; saveRepo writes one to its file.
        private static readonly Dictionary<string, java.util.Properties> _repos = new Dictionary<string, java.util.Properties>();

        private readonly string _folder;
        private readonly bool _isAdmin;

        public CATSetting(CATEnvironment iEnv, bool iIsAdmin)
        {
            _folder = iEnv.getValue("CATSettingsPath", null) ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "settings");
            _isAdmin = iIsAdmin;
        }

        private java.util.Properties repo(string iRepo)
        {
            if (iRepo == null) throw new CATSettingException("null repository");
            string path = System.IO.Path.GetFullPath(System.IO.Path.Combine(_folder, iRepo + ".properties"));
            lock (_repos)
            {
                java.util.Properties p;
                if (_repos.TryGetValue(path, out p)) return p;
                p = new java.util.Properties();
                if (System.IO.File.Exists(path))
                {
                    try
                    {
                        using (System.IO.Stream s = System.IO.File.OpenRead(path)) p.load(java.io.InputStream.FromStream(s));
                    }
                    catch (System.Exception e) { throw new CATSettingException("cannot read " + path + ": " + e.Message); }
                }
                _repos[path] = p;
                return p;
            }
        }

        private string getRaw(string iRepo, string iKey)
        {
            if (iKey == null) throw new CATSettingException("null key");
            return repo(iRepo).getProperty(iKey);
        }

        private void setRaw(string iRepo, string iKey, string iValue)
        {
            if (iKey == null || iValue == null) throw new CATSettingException("null key or value");
            repo(iRepo).put(iKey, iValue);
        }

        public virtual string getString(string iRepo, string iKey, string iDefault)
        {
            return getRaw(iRepo, iKey) ?? iDefault;
        }

        public virtual int getInt(string iRepo, string iKey, int iDefault)
        {
            string v = getRaw(iRepo, iKey);
            if (v == null) return iDefault;
            int result;
            if (!int.TryParse(v.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out result))
                throw new CATSettingException("[" + iKey + "] is not an integer: " + v);
            return result;
        }

        public virtual bool getBoolean(string iRepo, string iKey, bool iDefault)
        {
            string v = getRaw(iRepo, iKey);
            if (v == null) return iDefault;
            v = v.Trim();
            if (v.Equals("true", System.StringComparison.OrdinalIgnoreCase)) return true;
            if (v.Equals("false", System.StringComparison.OrdinalIgnoreCase)) return false;
            throw new CATSettingException("[" + iKey + "] is not a boolean: " + v);
        }

        public virtual void setString(string iRepo, string iKey, string iValue, int iScope) { setRaw(iRepo, iKey, iValue); }
        public virtual void setInt(string iRepo, string iKey, int iValue, int iScope) { setRaw(iRepo, iKey, iValue.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public virtual void setBoolean(string iRepo, string iKey, bool iValue, int iScope) { setRaw(iRepo, iKey, iValue ? "true" : "false"); }

        public virtual void delete(string iRepo, string iKey, int iType)
        {
            if (iKey == null) throw new CATSettingException("null key");
            repo(iRepo).remove(iKey);
        }

        public virtual CATAttribute[] getAttributes(string iRepo)
        {
            java.util.Properties p = repo(iRepo);
            List<CATAttribute> result = new List<CATAttribute>();
            for (java.util.Enumeration e = p.keys(); e.hasMoreElements();)
                result.Add(new CATAttribute { _name = (string)e.nextElement() });
            return result.ToArray();
        }

        // Writes the repository as a .properties file (ISO-8859-1, non-Latin-1 characters as \\uXXXX).
        public virtual void saveRepo(string iRepo)
        {
            java.util.Properties p = repo(iRepo);
            string path = System.IO.Path.Combine(_folder, iRepo + ".properties");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            lock (_repos)
            {
                for (java.util.Enumeration e = p.keys(); e.hasMoreElements();)
                {
                    string k = (string)e.nextElement();
                    sb.Append(escape(k, true)).Append('=').Append(escape(p.getProperty(k), false)).Append('\n');
                }
            }
            try
            {
                System.IO.Directory.CreateDirectory(_folder);
                System.IO.File.WriteAllText(path, sb.ToString(), System.Text.Encoding.Latin1);
            }
            catch (System.Exception e) { throw new CATSettingException("cannot write " + path + ": " + e.Message); }
        }

        private static string escape(string s, bool iKey)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' || c == '=' || c == ':' || c == '#' || c == '!' || (c == ' ' && (iKey || i == 0))) sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append("\\n");
                else if (c == '\r') sb.Append("\\r");
                else if (c == '\t') sb.Append("\\t");
                else if (c < 0x20 || c > 0xff) sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
