/*
 * Builds a portal request loop over a fresh temporary install folder. The public constructor
 * writes each view text under resources and builds an environment array. The private constructor
 * turns that array into the environment the base loop starts from. The array mixes key=value
 * settings with one bare entry, the install folder, which the parsing skips and the constructor
 * keeps in Install.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.quavanex.catjsystem.catjsyenv;

namespace Tests010
{
    /// <summary> A portal over a temporary install folder (plus the framework's own) with its own views. </summary>
    public class TestPortal : PortalHost.RequestLoop
    {
        public readonly string Install;

        /// <summary>
        /// Chains through Make so the view files are written before the base constructor runs,
        /// since a constructor cannot run statements ahead of its base call.
        /// </summary>
        public TestPortal(Dictionary<string, string> iViews, params string[] iSettings) : this(Make(iViews, iSettings)) { }

        /// <summary>
        /// iEnv[1] is the bare folder path; Env ignores it because it holds no '='.
        /// </summary>
        private TestPortal(string[] iEnv) : base(Env(iEnv)) { Install = iEnv[1]; }

        private static string[] Make(Dictionary<string, string> iViews, string[] iSettings)
        {
            // A new GUID-named folder per portal keeps tests from sharing view or settings files.
            string dir = Path.Combine(Path.GetTempPath(), "portal-" + Guid.NewGuid().ToString("N"));
            foreach (KeyValuePair<string, string> v in iViews)
            {
                // Keys are relative view paths, e.g. "dialog/Upload.XMLDlg" lands in
                // dir/resources/dialog/Upload.XMLDlg.
                string file = Path.Combine(dir, "resources", v.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, v.Value);
            }
            // Four fixed entries come first and the caller's settings follow from index 4; e.g.
            // two settings give a six-entry array.
            string[] env = new string[iSettings.Length + 4];
            // The install path lists the temporary folder first and the framework folder second,
            // joined by ';'.
            env[0] = "CATInstallPath=" + dir + ";" + Framework();
            env[1] = dir;
            env[2] = "CATSettingsPath=" + Path.Combine(dir, "settings");
            env[3] = "CATServer.CATSecurityManager=com.quavanex.catjdialog.CATSecurityManager";
            iSettings.CopyTo(env, 4);
            return env;
        }

        private static CATEnvironment Env(string[] iEnv)
        {
            var values = new Dictionary<string, string>();
            foreach (string s in iEnv)
                if (s.Contains('=')) values[s.Substring(0, s.IndexOf('='))] = s.Substring(s.IndexOf('=') + 1);
            return new CATEnvironment(values);
        }

        /// <summary> The framework folder, found above the test's output folder. </summary>
        public static string Framework()
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "com.quavanex.catjdialog"))) dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "com.quavanex.catjdialog");
        }
    }
}
