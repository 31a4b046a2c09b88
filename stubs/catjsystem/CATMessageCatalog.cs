// Stand-in for the host's message catalogs: com.quavanex.catjsystem.CATMessageCatalog (resources/msgcatalog/<Catalog>[_<lang>].properties along a ';' path list).
using System.Collections.Generic;

namespace com.quavanex.catjsystem
{
    public class CATMessageCatalog
    {
        public class CATNlsProperties : java.util.Properties
        {
            public CATNlsProperties() { }
        }

        private readonly string _concatenation;
        private readonly string _locale;
        private readonly Dictionary<string, CATNlsProperties> _catalogs = new Dictionary<string, CATNlsProperties>();

        public CATMessageCatalog(string iConcatenation, string iLocale)
        {
            _concatenation = iConcatenation;
            _locale = iLocale;
        }

        // The localised text of a key, or null.
        public virtual string get(string iCatalog, string iKey)
        {
            java.util.Properties p = getCatalog(iCatalog);
            return p == null || iKey == null ? null : p.getProperty(iKey);
        }

        // The catalog's keys; a <Catalog>_<lang>.properties file overrides the base file's keys. Null when neither exists.
        public virtual java.util.Properties getCatalog(string iCatalog)
        {
            if (iCatalog == null) return null;
            lock (_catalogs)
            {
                CATNlsProperties p;
                if (_catalogs.TryGetValue(iCatalog, out p)) return p;
                p = null;
                string lang = _locale;
                if (lang != null && lang.IndexOfAny(new char[] { '_', '-' }) > 0) lang = lang.Substring(0, lang.IndexOfAny(new char[] { '_', '-' }));
                string[] names = string.IsNullOrEmpty(lang) ? new string[] { iCatalog } : new string[] { iCatalog, iCatalog + "_" + lang };
                foreach (string name in names)
                {
                    java.io.File f = CATUtilities.searchFile(_concatenation, "resources/msgcatalog/" + name + ".properties");
                    if (f == null) continue;
                    if (p == null) p = new CATNlsProperties();
                    using (System.IO.Stream s = System.IO.File.OpenRead(f.getPath())) p.load(java.io.InputStream.FromStream(s));
                }
                _catalogs[iCatalog] = p;
                return p;
            }
        }
    }
}
