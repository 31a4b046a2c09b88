/*
 * Tests two workplace generators against one definition. CATWorkplaceV5 writes a workbench XML
 * file per visible workplace. CATWorkplaceWPS writes a portal package of war archive, import and
 * erase XML, install and deinstall scripts, themes and jar, and it also reads and saves server
 * settings. The second argument of generateWPSWorkplaces picks the output: 0 writes the full
 * package and 1 writes only the war. Describe flattens a page's component tree into a compact
 * string so a layout can be checked in one assertion.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using com.quavanex.catjdialog.catjdgworkplace;
using Xunit;

namespace Tests009
{
    public class WorkplaceTests
    {
        /// <summary>
        /// Search has every server field and an escaped title, and Tree lacks Document and Port.
        /// Viewer is native with a module, News is generative, and Unused is never placed on a
        /// page.
        /// </summary>
        private const string Apps =
            "<App Id=\"Search\" Command=\"CATSearch\" Document=\"Parts\" URLRoot=\"http://plm/cj\" Port=\"8080\" Server=\"plm\" Title=\"Search &amp; find\" IframeWidth=\"600\" IframeHeight=\"200\"/>" +
            "<App Id=\"Tree\" Command=\"CATTree\" URLRoot=\"http://plm/cj\" Server=\"plm\" IframeWidth=\"300\" IframeHeight=\"400\"/>" +
            "<App Id=\"Viewer\" Native=\"YES\" Module=\"CATViewer\" IframeWidth=\"300\" IframeHeight=\"400\"/>" +
            "<App Id=\"News\" Command=\"CATNews\" Generative=\"YES\" IframeWidth=\"900\" IframeHeight=\"100\"/>" +
            "<App Id=\"Unused\" Command=\"CATUnused\"/>";

        /// <summary>
        /// Each Layout reads as column, row, width, height in grid cells, as the layout test bears
        /// out; e.g. "0,0,2,1" spans two columns of the first row. Admin has Show="false", so it is
        /// skipped.
        /// </summary>
        private const string Design = Apps +
            "<Workplace Id=\"Design\" Name=\"Design &amp; Review\"><Page Id=\"P1\" Name=\"Parts\">" +
            "<Instance App=\"Search\" Layout=\"0,0,2,1\"/><Instance App=\"Tree\" Layout=\"0,1,1,1\"/><Instance App=\"Viewer\" Layout=\"1,1,1,1\"/></Page>" +
            "<Page Id=\"P2\" Name=\"News\"><Instance App=\"News\" Layout=\"0,0,1,1\"/><Instance App=\"Search\" Layout=\"0,1,1,1\"/></Page></Workplace>" +
            "<Workplace Id=\"Admin\" Name=\"Admin\" Show=\"false\"><Page Id=\"A1\" Name=\"Users\"><Instance App=\"Tree\" Layout=\"0,0,1,1\"/></Page></Workplace>";

        private static XElement Xml(string iText) { return XElement.Parse(iText); }

        [Fact]
        public void J23_WorkbenchFileForEachVisibleWorkplace()
        {
            TestWorkplace wp = new TestWorkplace(Design);
            new CATWorkplaceV5().generateV5Workplaces(wp.Services);
            // The hidden workplace gets no workbench file.
            Assert.False(wp.Has("CATIA/Admin.xwb"));
            XElement wb = Xml(wp.Read("CATIA/Design.xwb"));
            Assert.Equal("Design & Review", (string)wb.Element("title"));
            // Toolbars leave out the generative app; the commands list every app of the workplace.
            Assert.Equal(new[] { "Search Tree Viewer", "Search" }, wb.Elements("toolbar").Select(t => string.Join(" ", t.Elements("command_id").Select(c => c.Value))));
            XElement search = wb.Element("commands").Elements("mini_app").First();
            Assert.Equal(new[] { "Search", "Tree", "Viewer", "News" }, wb.Element("commands").Elements("mini_app").Select(m => (string)m.Element("command_id")));
            // rooturl is URLRoot with "/xml" appended, and the title comes back with "&amp;"
            // decoded to "&".
            Assert.Equal(new[] { "CATSearch", "Parts", "http://plm/cj/xml", "8080", "plm", "Search & find" },
                new[] { "command", "document", "rooturl", "port", "server", "title" }.Select(n => (string)search.Element(n)));
        }

        [Fact]
        public void J24_ServerConfigurationIsReadFromAndSavedToTheSettings()
        {
            TestWorkplace wp = new TestWorkplace(Design);
            // The settings file is named after getSettingsName with a .properties suffix and sits
            // where Wps reads its settings.
            string settings = Path.Combine(wp.Dir, "settings", CATWorkplaceServices.getSettingsName() + ".properties");
            Directory.CreateDirectory(Path.GetDirectoryName(settings));
            // The backslash escapes the colon as properties files do, and it reads back as a plain
            // ':'.
            File.WriteAllText(settings, "WPSServer=portal.example.com\\:9081\nWPSAdminUsr=admin\n");
            CATWorkplaceWPS wps = wp.Wps();
            CATConfigWPSServer config = wps.getWPSConfig();
            // With no password key in the file, PwdAdmin keeps the default of a new config.
            Assert.Equal(new[] { "portal.example.com:9081", "admin", new CATConfigWPSServer().PwdAdmin }, new[] { config.Server, config.UsrAdmin, config.PwdAdmin });
            config.PwdAdmin = "secret";
            config.setBinPath("/portal/bin");
            // Zero comes back on success, and the saved file holds all four keys with the colon
            // escaped again; lines are sorted here so the check does not depend on write order.
            Assert.Equal(0, wps.setWPSConfig(config));
            Assert.Equal(new[] { "WPSAdminPwd=secret", "WPSAdminUsr=admin", "WPSPath=/portal/bin", "WPSServer=portal.example.com\\:9081" }, File.ReadAllLines(settings).OrderBy(l => l));
        }

        [Fact]
        public void J25_PackageHoldsWarImportAndEraseXmlScriptsThemesAndJar()
        {
            TestWorkplace wp = new TestWorkplace(Design);
            CATWorkplaceWPS wps = wp.Wps();
            // Changing the config from getWPSConfig changes what generation uses, as the xmlaccess
            // URL below shows.
            wps.getWPSConfig().Server = "portal.example.com:9081";
            wps.generateWPSWorkplaces(wp.Services, 0);
            using (var war = System.IO.Compression.ZipFile.OpenRead(Path.Combine(wp.Out, "ENOVIA/ENOVIA_App.war")))
                Assert.Equal(new[] { "META-INF/MANIFEST.MF", "WEB-INF/lib/CATJPortletRes.jar", "WEB-INF/portlet.xml", "WEB-INF/web.xml" }, war.Entries.Select(e => e.FullName));
            Assert.Equal("Manifest-Version: 1.0\n\n", wp.Entry("ENOVIA/ENOVIA_App.war", "META-INF/MANIFEST.MF"));
            XElement import = Xml(wp.Read("ENOVIA/ENOVIA_Config.xml"));
            // Update nodes list the visible workplace, then its pages in order; Admin is absent.
            Assert.Equal(new[] { "wps.WP_Design", "wps.PG_P1", "wps.PG_P2" }, import.Descendants("content-node").Where(n => (string)n.Attribute("action") == "update").Select(n => (string)n.Attribute("uniquename")));
            Assert.Equal("file:///$server_root$/bin/ENOVIA/ENOVIA_App.war", (string)import.Descendants("url").Single());
            XElement erase = Xml(wp.Read("ENOVIA/ENOVIA_Eraser.xml"));
            // The eraser removes the web app first, then the workplace node.
            Assert.Equal(new[] { "web-app:ENOVIA_App", "content-node:wps.WP_Design" }, erase.Element("portal").Elements().Select(e => e.Name + ":" + (string)(e.Attribute("uid") ?? e.Attribute("uniquename"))));
            // No settings file exists here, so user and password come from the config's defaults.
            Assert.Contains("./xmlaccess.sh -in ENOVIA/ENOVIA_Config.xml -user wpsadmin -pwd wpsadmin -url http://portal.example.com:9081/wps/config", wp.Read("ENOVIA_install.sh"));
            Assert.Contains("set SERVERNODE=PORTAL", wp.Read("ENOVIA_install.bat"));
            Assert.Contains("xmlaccess.bat -in ENOVIA\\ENOVIA_Eraser.xml", wp.Read("ENOVIA_deinstall.bat"));
            Assert.Contains("./xmlaccess.sh -in ENOVIA/ENOVIA_Eraser.xml", wp.Read("ENOVIA_deinstall.sh"));
            // Outside Windows both shell scripts must be executable by user and other.
            foreach (string sh in new[] { "ENOVIA_install.sh", "ENOVIA_deinstall.sh" })
                Assert.True(System.OperatingSystem.IsWindows() || File.GetUnixFileMode(Path.Combine(wp.Out, sh)).HasFlag(UnixFileMode.UserExecute | UnixFileMode.OtherExecute));
            // Themes and skin are renamed on copy, and each entry's text shows which source
            // archive it came from.
            Assert.Equal("resources/WP/HTML/ENOVIA_theme_5.zip", wp.Entry("ENOVIA/themes/ENOVIATheme.zip", "theme.css"));
            Assert.Equal("resources/WP/HTML/ENOVIA_skin_5.zip", wp.Entry("ENOVIA/themes/ENOVIASkin.zip", "skin.css"));
            Assert.Equal("docs/javaserver/CATJPortletRes.jar", wp.Entry("ENOVIA/CATJPortletRes.jar", "META-INF/MANIFEST.MF"));
        }

        [Fact]
        public void WarHoldsEachPlacedPortalAppOnceAndPortletOnlyWritesNothingElse()
        {
            TestWorkplace wp = new TestWorkplace(Design);
            wp.Wps().generateWPSWorkplaces(wp.Services, 1);
            XElement portlets = Xml(wp.Entry("ENOVIA/ENOVIA_App.war", "WEB-INF/portlet.xml"));
            // Search is placed twice, Viewer is native, Unused is never placed; hrefs keep the app's index.
            Assert.Equal(new[] { "Search:0", "Tree:1", "News:3" }, portlets.Descendants("portlet").Select(p => (string)p.Attribute("id") + ":" + ((string)p.Attribute("href")).Last()));
            Assert.Equal(new[] { "Search", "Tree", "News" }, portlets.Descendants("concrete-portlet").Select(p => (string)p.Element("portlet-name")));
            // web.xml carries four servlet elements for these three portlets.
            Assert.Equal(4, Xml(wp.Entry("ENOVIA/ENOVIA_App.war", "WEB-INF/web.xml")).Elements("servlet").Count());
            // Mode 1 leaves the war as the only file in the package folder and writes no scripts.
            Assert.Equal(new[] { "ENOVIA_App.war" }, Directory.GetFiles(Path.Combine(wp.Out, "ENOVIA")).Select(Path.GetFileName));
            Assert.False(wp.Has("ENOVIA_install.sh"));
        }

        [Fact]
        public void NativeAppIsAV5ModuleWithoutServerOrPortlet()
        {
            TestWorkplace wp = new TestWorkplace(Design);
            new CATWorkplaceV5().generateV5Workplaces(wp.Services);
            wp.Wps().generateWPSWorkplaces(wp.Services, 1);
            XElement viewer = Xml(wp.Read("CATIA/Design.xwb")).Descendants("mini_app").Single(m => (string)m.Element("command_id") == "Viewer");
            // The native entry has no document, URL, port or server elements, and it ends with a
            // native marker.
            Assert.Equal(new[] { "command_id", "command", "module", "icon_n", "title", "short_help", "long_help", "native" }, viewer.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("CATViewer", (string)viewer.Element("module"));
            Assert.DoesNotContain("Viewer", wp.Entry("ENOVIA/ENOVIA_App.war", "WEB-INF/portlet.xml"));
        }

        /// <summary>
        /// A control prints its portlet name, the last dot-separated part of portletref, with its
        /// parameter. A container prints its orientation and its children in parentheses; e.g. a
        /// horizontal container of Tree and Viewer gives "H(Tree=50% Viewer=50%)".
        /// </summary>
        private static string Describe(XElement iComponent)
        {
            if ((string)iComponent.Attribute("type") == "control")
            {
                XElement inst = iComponent.Element("portletinstance");
                return ((string)inst.Attribute("portletref")).Split('.').Last() + "=" + (string)inst.Element("parameter");
            }
            return (string)iComponent.Attribute("orientation") + "(" + string.Join(" ", iComponent.Elements("component").Select(Describe)) + ")";
        }

        [Fact]
        public void PageGridIsSplitIntoNestedComponentsWithWidthShares()
        {
            TestWorkplace wp = new TestWorkplace(Apps + "<Workplace Id=\"W\" Name=\"W\">" +
                "<Page Id=\"Rows\"><Instance App=\"Search\" Layout=\"0,0,2,1\"/><Instance App=\"Tree\" Layout=\"0,1,1,1\"/><Instance App=\"Viewer\" Layout=\"1,1,1,1\"/></Page>" +
                "<Page Id=\"Cols\"><Instance App=\"Tree\" Layout=\"0,0,1,2\"/><Instance App=\"Search\" Layout=\"1,0,1,1\"/><Instance App=\"News\" Layout=\"1,1,1,1\"/></Page>" +
                "<Page Id=\"Stack\"><Instance App=\"Search\" Layout=\"0,0,1,1\"/><Instance App=\"Tree\" Layout=\"0,1,1,1\"/></Page>" +
                "<Page Id=\"Empty\"/></Workplace>");
            wp.Wps().generateWPSWorkplaces(wp.Services, 0);
            // Rows splits into two rows, where Search spans both columns at 100% and Tree and
            // Viewer share the second row. Stack's single column gives each app 100%, and the
            // empty page yields no components.
            Assert.Equal(new[] { "V(H(Search=100%) H(Tree=50% Viewer=50%))", "H(H(Tree=25%) V(Search=75% News=75%))", "V(Search=100% Tree=100%)", "" },
                Xml(wp.Read("ENOVIA/ENOVIA_Config.xml")).Descendants("content-node").Where(n => (string)n.Attribute("type") == "page" && n.Attribute("active") != null)
                    .Select(n => string.Concat(n.Elements("component").Select(Describe))));
        }

        [Fact]
        public void WarFailureStopsTheDeployment()
        {
            // The two failure routes are a missing resource jar and a folder sitting at the war's
            // path so no file can be written there.
            TestWorkplace noJar = new TestWorkplace(Design, false);
            TestWorkplace warTaken = new TestWorkplace(Design);
            Directory.CreateDirectory(Path.Combine(warTaken.Out, "ENOVIA", "ENOVIA_App.war"));
            foreach (TestWorkplace wp in new[] { noJar, warTaken })
            {
                wp.Wps().generateWPSWorkplaces(wp.Services, 0);
                // Once the war fails, no import XML, script or jar is written.
                Assert.False(wp.Has("ENOVIA/ENOVIA_Config.xml") || wp.Has("ENOVIA_install.sh") || wp.Has("ENOVIA/CATJPortletRes.jar"));
            }
            // An exclusive open shows the war left by the jar-less run is not still held open.
            using (new FileStream(Path.Combine(noJar.Out, "ENOVIA/ENOVIA_App.war"), FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        [Fact]
        public void UnknownAdminPasswordWritesNoInstallScriptAndReleasesTheXmlFiles()
        {
            TestWorkplace wp = new TestWorkplace(Design);
            CATWorkplaceWPS wps = wp.Wps();
            // An unknown admin password stops both install scripts.
            wps.getWPSConfig().PwdAdmin = null;
            wps.generateWPSWorkplaces(wp.Services, 0);
            Assert.False(wp.Has("ENOVIA_install.bat") || wp.Has("ENOVIA_install.sh"));
            foreach (string xml in new[] { "ENOVIA/ENOVIA_Config.xml", "ENOVIA/ENOVIA_Eraser.xml" })
                using (new FileStream(Path.Combine(wp.Out, xml), FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }
    }
}
