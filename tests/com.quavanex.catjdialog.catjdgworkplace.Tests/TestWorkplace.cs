/*
 * Builds a throwaway workplace setup in a GUID-named temporary folder. The constructor writes the
 * small archives the generators copy, with the jar optional, and wraps the given fragment in an
 * English Workplaces root saved as def.xml. It then builds services that read that file and write
 * under Out. Wps gives a portal generator whose session reads settings from the folder's settings
 * subfolder. Read, Has and Entry inspect what a generator wrote under Out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using com.quavanex.catjdialog.catjdgworkplace;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;

namespace Tests009
{
    /// <summary> A workplace definition with its runtime folder (resource jar, theme and skin archives),
    /// settings and output folder under a temporary folder. </summary>
    public class TestWorkplace
    {
        public readonly string Dir, Out;
        public readonly CATWorkplaceServices Services;

        /// <summary>
        /// Passing false leaves out the resource jar so a test can see how a generator fails
        /// without it.
        /// </summary>
        public TestWorkplace(string iDefinition, bool iWithJar = true)
        {
            Dir = Path.Combine(Path.GetTempPath(), "workplace-" + Guid.NewGuid().ToString("N"));
            Out = Path.Combine(Dir, "out");
            if (iWithJar)
                Zip("docs/javaserver/CATJPortletRes.jar", "META-INF/MANIFEST.MF");
            Zip("resources/WP/HTML/ENOVIA_theme_5.zip", "theme.css");
            Zip("resources/WP/HTML/ENOVIA_skin_5.zip", "skin.css");
            File.WriteAllText(Path.Combine(Dir, "def.xml"), "<Workplaces Language=\"English\">" + iDefinition + "</Workplaces>");
            // Services is built last, after def.xml and every archive exist.
            Services = new CATWorkplaceServices(Path.Combine(Dir, "def.xml"), Out);
        }

        /// <summary>
        /// Each archive gets one entry whose text is the archive's own relative path, so a test can
        /// tell which archive a copied file came from.
        /// </summary>
        private void Zip(string iFile, string iEntry)
        {
            string file = Path.Combine(Dir, iFile);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (ZipArchive z = ZipFile.Open(file, ZipArchiveMode.Create))
                using (StreamWriter w = new StreamWriter(z.CreateEntry(iEntry).Open()))
                    w.Write(iFile);
        }

        public CATWorkplaceWPS Wps()
        {
            // Settings are read from Dir/settings, where the settings test writes its properties
            // file.
            return new CATWorkplaceWPS(new CATSession(new CATEnvironment(new Dictionary<string, string> { { "CATSettingsPath", Path.Combine(Dir, "settings") } })));
        }

        public string Read(string iFile) { return File.ReadAllText(Path.Combine(Out, iFile)); }

        public bool Has(string iFile) { return File.Exists(Path.Combine(Out, iFile)); }

        /// <summary>
        /// Returns one entry's text from an archive under Out; GetEntry returns null for a missing
        /// entry, so the read then fails.
        /// </summary>
        public string Entry(string iZip, string iEntry)
        {
            using (ZipArchive z = ZipFile.OpenRead(Path.Combine(Out, iZip)))
                using (StreamReader r = new StreamReader(z.GetEntry(iEntry).Open()))
                    return r.ReadToEnd();
        }
    }
}
