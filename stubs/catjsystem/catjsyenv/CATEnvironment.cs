// Stand-in for the host's configuration: com.quavanex.catjsystem.catjsyenv.CATEnvironment (key=value file, process environment overrides).
using System.Collections.Generic;

namespace com.quavanex.catjsystem.catjsyenv
{
    public class CATEnvironment
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private readonly bool _processOverrides;

        // Reads "key=value" lines ('#' starts a comment line); a process environment variable of the same name wins.
        public CATEnvironment(string iPath)
        {
            foreach (string raw in System.IO.File.ReadAllLines(iPath))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.Length == 0 || line[0] == '#' || eq <= 0) continue;
                _values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            _processOverrides = true;
        }

        public CATEnvironment(IDictionary<string, string> iValues)
        {
            foreach (KeyValuePair<string, string> kv in iValues) _values[kv.Key] = kv.Value;
        }

        public virtual string getValue(string iKey, string iDefault)
        {
            if (iKey == null) return iDefault;
            string value = _processOverrides ? System.Environment.GetEnvironmentVariable(iKey) : null;
            if (value != null) return value;
            lock (_values) return _values.TryGetValue(iKey, out value) ? value : iDefault;
        }
    }
}
