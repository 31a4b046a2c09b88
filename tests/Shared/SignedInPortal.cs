using System;
using System.Collections.Generic;
using System.IO;
using com.quavanex.catjsystem.catjsyenv;

namespace TestsShared
{
    /// <summary> A portal over a temporary install folder (a command Host, an empty frame, the given files), then the
    /// application's folder, 004, 005 and the framework; the repository service answers from the given repository file
    /// (adapter ENOVIA) and the engine is 005's; the given environment entries come last. </summary>
    public class SignedInPortal : PortalHost.RequestLoop
    {
        // The sign-in's classes are found by name among the loaded assemblies: these load 004's and 005's.
        private static readonly Type[] _loaded = { typeof(com.quavanex.PPRProcess.RunPPRProcessControler), typeof(com.quavanex.PPRNPEWS.process.form.UserInfoForm) };

        public readonly string RepositoryFile;

        public SignedInPortal(string iFolder, string iRepository, IDictionary<string, string> iFiles, IDictionary<string, string> iEnv)
            : this(Path.Combine(Path.GetTempPath(), "portal-" + Guid.NewGuid().ToString("N")), iFolder, iRepository, iFiles, iEnv) { }

        private SignedInPortal(string iDir, string iFolder, string iRepository, IDictionary<string, string> iFiles, IDictionary<string, string> iEnv)
            : base(Env(iDir, iFolder, iRepository, iFiles, iEnv)) { RepositoryFile = Path.Combine(iDir, "Repository.xml"); }

        private static CATEnvironment Env(string dir, string iFolder, string iRepository, IDictionary<string, string> iFiles, IDictionary<string, string> iEnv)
        {
            var files = new Dictionary<string, string> { { "resources/dialog/Host.XMLDlg", "<Frame Name='Host'/>" }, { "Repository.xml", iRepository } };
            if (iFiles != null) foreach (var f in iFiles) files[f.Key] = f.Value;
            foreach (var f in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, f.Key)));
                File.WriteAllText(Path.Combine(dir, f.Key), f.Value);
            }
            string root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "com.quavanex.catjdialog"))) root = Path.GetDirectoryName(root);
            var env = new Dictionary<string, string> {
                { "CATInstallPath", string.Join(";", dir, Path.Combine(root, iFolder), Path.Combine(root, "com.quavanex.PPRProcess"),
                    Path.Combine(root, "com.quavanex.PPRNPEWS"), Path.Combine(root, "com.quavanex.catjdialog")) },
                { "CATSettingsPath", Path.Combine(dir, "settings") },
                { "CATServer.CATSecurityManager", "com.quavanex.catjdialog.CATSecurityManager" },
                { "PPRRepositoryFile", Path.Combine(dir, "Repository.xml") }, { "PPRAdapterService.ENOVIA", "Repository" },
                { "CATService.Repository", "com.quavanex.pprgenericws.PPRGenericServicesImpl" },
                { "PPRWSEngine", "com.quavanex.PPRNPEWS.wscontroler.PPRWServiceEngine" } };
            if (iEnv != null) foreach (var e in iEnv) env[e.Key] = e.Value;
            return new CATEnvironment(env);
        }

        /// <summary> The sign-in command (J36) as ann, to its end. </summary>
        public void signIn()
        {
            const string A = "/Root0/PPRSignIn/Process/Process/frame/appli/";
            request("activate PPRSignIn");
            request(A + "renderer/PPRUserInfoForm/TextFieldUser SetText ann");
            request(A + "renderer/PPRUserInfoForm/TextFieldPasswd SetText pw");
            request(A + "actions/Next Activate");
            request(A + "actions/Next Activate");
        }
    }
}
