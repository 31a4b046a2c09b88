using System;
using System.Collections.Generic;
using System.IO;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem.catjsyenv;

namespace Tests008
{
    /// <summary> A portal over the UDDI folder (and the framework's) with its registry file and settings in a temporary folder. </summary>
    public class TestUDDI : PortalHost.RequestLoop
    {
        public const string Inquiry = "/Root0/UDDI/UserDialogInquiry/UserDialogInquiry/";
        public const string Combo = Inquiry + "WebPartFrameImplementations/ComboBoxInterfaces";
        private readonly string _dir;

        /// <summary> iEntries: the registry's TModel and Service elements; iSettings: the UDDIRegistry settings lines. </summary>
        public TestUDDI(string iEntries, string iSettings = "") : this(Path.Combine(Path.GetTempPath(), "uddi-" + Guid.NewGuid().ToString("N")), iEntries, iSettings) { }

        private TestUDDI(string iDir, string iEntries, string iSettings) : base(Env(iDir, iSettings))
        {
            _dir = iDir;
            setRegistry(iEntries);
            request("activate UDDI");
        }

        private static CATEnvironment Env(string iDir, string iSettings)
        {
            Directory.CreateDirectory(Path.Combine(iDir, "settings"));
            File.WriteAllText(Path.Combine(iDir, "settings", "UDDIRegistry.properties"), iSettings);
            string root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "com.quavanex.catjdialog"))) root = Path.GetDirectoryName(root);
            return new CATEnvironment(new Dictionary<string, string> {
                { "CATInstallPath", Path.Combine(root, "com.quavanex.catjwsnameserver.catjwsuddiui") + ";" + Path.Combine(root, "com.quavanex.catjdialog") },
                { "CATSettingsPath", Path.Combine(iDir, "settings") },
                { "CATServer.CATSecurityManager", "com.quavanex.catjdialog.CATSecurityManager" },
                { "CATUDDIPublishURL", "http://uddi/publish" },
                { "CATUDDIInquiryURL", "http://uddi/inquiry" },
                { "CATUDDIRegistryFile", Path.Combine(iDir, "registry.xml") } });
        }

        /// <summary> Rewrites the registry answering on the inquiry URL (iAttributes: more root attributes). </summary>
        public void setRegistry(string iEntries, string iAttributes = "")
        {
            File.WriteAllText(Path.Combine(_dir, "registry.xml"), "<Registry InquiryURL=\"http://uddi/inquiry\"" + iAttributes + ">" + iEntries + "</Registry>");
        }

        public CATDialog get(string iPath) { return getSessionManager().getDialog(iPath); }
    }
}
