using System;
using System.Collections.Generic;
using System.IO;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem.catjsyenv;

namespace Tests004
{
    /// <summary> A portal over a temporary install folder holding the given resources (path under resources/ -> content),
    /// then the folders of 004, 005 and the framework; extra "key=value" environment entries. </summary>
    public class TestProcess : PortalHost.RequestLoop
    {
        // Steps are found by class name among the loaded assemblies and their references: this names 005's.
        private static readonly Type _forms = typeof(com.quavanex.PPRNPEWS.process.form.UserInfoForm);

        public TestProcess(Dictionary<string, string> iResources, params string[] iEnv) : base(Env(iResources, iEnv)) { }

        private static CATEnvironment Env(Dictionary<string, string> iResources, string[] iEnv)
        {
            string dir = Path.Combine(Path.GetTempPath(), "process-" + Guid.NewGuid().ToString("N"));
            foreach (KeyValuePair<string, string> r in iResources)
            {
                string file = Path.Combine(dir, "resources", r.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, r.Value);
            }
            string root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "com.quavanex.catjdialog"))) root = Path.GetDirectoryName(root);
            Dictionary<string, string> env = new Dictionary<string, string> {
                { "CATInstallPath", string.Join(";", dir, Path.Combine(root, "com.quavanex.PPRProcess"), Path.Combine(root, "com.quavanex.PPRNPEWS"), Path.Combine(root, "com.quavanex.catjdialog")) },
                { "CATSettingsPath", Path.Combine(dir, "settings") },
                { "CATServer.CATSecurityManager", "com.quavanex.catjdialog.CATSecurityManager" } };
            foreach (string e in iEnv) env[e.Substring(0, e.IndexOf('='))] = e.Substring(e.IndexOf('=') + 1);
            return new CATEnvironment(env);
        }

        public CATDialog get(string iPath) { return getSessionManager().getDialog(iPath); }
    }
}
