/*
 * Generates a deployable portal package from workplace profiles: a web archive of portlets, an XML
 * import file that builds the portal's skin, theme, pages and layout, a matching eraser file,
 * Windows and shell scripts that install or remove the package, and copies of the theme, skin and
 * library archives. The constructor loads the server settings (server, binary path, admin user and
 * password) from a settings repository, and setWPSConfig writes them back. generateWPSWorkplaces
 * is the entry point. It derives the output folders and builds the archive first, then runs the
 * other generators only if that succeeded and more than the portlet part is wanted. Every
 * generator takes a version index that selects one of three XML dialects. The ids the generators
 * emit must agree across files, such as the portlet ids in the archive and in the import file.
 */
using System;
using java.io;
using java.util.zip;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog.catjdgworkplace
{
    public partial class CATWorkplaceWPS
    {
        /// <summary>
        /// Indices into VERSION_NAMES. Every generator receives one of them as wp_version_idx and
        /// branches on it to pick the tag names and attributes of that portal dialect. An index
        /// outside 0 to 2 matches none of the branches, so many version-specific lines are then
        /// left out.
        /// </summary>
        public static int V412_IDX = 0;
        public static int V420_IDX = 1;
        public static int V50_IDX = 2;
        /// <summary>
        /// Display names in the same order as the three indices above, e.g. VERSION_NAMES[V50_IDX]
        /// is "V50".
        /// </summary>
        public static String[] VERSION_NAMES = { "V4.1.2", "V4.2.0", "V50" };
        /// <summary>
        /// Default index; generateWPSWorkplaces uses V50_IDX directly rather than reading this
        /// field.
        /// </summary>
        public static int DEFAULT_VERSION_IDX = V50_IDX;
    
        /// <summary>
        /// Object id of the existing parent node under which V50 output attaches each workplace
        /// label node. The builder first locates this node by id so that the later
        /// content-parentref values resolve.
        /// </summary>
        static String WP5_MyPortalID = "ROOT.3DS_MyPortal"; 
        /// <summary>
        /// Indentation unit of five spaces. Nesting depth n is written as n copies, so spc1 to spc4
        /// are 5, 10, 15 and 20 spaces.
        /// </summary>
        private String spcRef = "     "; // 5
        /// <summary>
        /// Server configuration read from settings in the constructor and replaced by setWPSConfig.
        /// generateWPSWorkplaces passes it to every generator as their wpsc argument.
        /// </summary>
        CATConfigWPSServer WPSConfig = null;
        /// <summary>
        /// Settings store opened on the session environment. The constructor reads from it and
        /// setWPSConfig writes to it, both under the section name from
        /// CATWorkplaceServices.getSettingsName().
        /// </summary>
        CATSetting settings = null;
        private static CATTrace _trace = new CATTrace("CATWorkplaceWPS");

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name = "ses">The current session</param>
        public  CATWorkplaceWPS(CATSession ses)
        {
            // The section name is shared with setWPSConfig, so both use the same four keys:
            // WPSServer, WPSPath, WPSAdminUsr and WPSAdminPwd.
            String wpSettingsName = CATWorkplaceServices.getSettingsName();

            // Settings management
            settings = new CATSetting(ses.getEnv(), true);

            try
            {
                WPSConfig = new CATConfigWPSServer();
                // Each key falls back to the value the new configuration object already holds, so
                // a missing setting keeps that default. If a read throws, keys already read stay
                // applied and later ones keep their defaults; the exception is only printed.
                WPSConfig.Server = settings.getString(wpSettingsName, "WPSServer", WPSConfig.Server);
                WPSConfig.setBinPath(settings.getString(wpSettingsName, "WPSPath", WPSConfig.getBinPath()));
                WPSConfig.UsrAdmin = settings.getString(wpSettingsName, "WPSAdminUsr", WPSConfig.UsrAdmin);
                WPSConfig.PwdAdmin = settings.getString(wpSettingsName, "WPSAdminPwd", WPSConfig.PwdAdmin);
            }


            catch (CATSystemException e)
            {
                e.printStackTrace();
            }
        }

        /**
         * Get the server configuration.
         */
        public virtual CATConfigWPSServer getWPSConfig()
        {
            // Returns the live object, not a copy. Changes made through it affect later generation
            // but are not persisted until setWPSConfig is called.
            return WPSConfig;
        }

        /**
         * Set the server configuration.
         */
        public virtual int setWPSConfig(CATConfigWPSServer wpsc)
        {
            // The in-memory configuration is replaced before any write, so it stays replaced even
            // when persisting fails and 1 is returned.
            WPSConfig = wpsc;
            String wpSettingsName = CATWorkplaceServices.getSettingsName();

            try
            {
                // Writes the same four keys the constructor reads, so once saved, a later
                // constructor picks these values up.
                settings.setString(wpSettingsName, "WPSServer", WPSConfig.Server, 0);
                settings.setString(wpSettingsName, "WPSPath", WPSConfig.getBinPath(), 0);
                settings.setString(wpSettingsName, "WPSAdminUsr", WPSConfig.UsrAdmin, 0);
                settings.setString(wpSettingsName, "WPSAdminPwd", WPSConfig.PwdAdmin, 0);

                // Should be done at the end
                settings.saveRepo(wpSettingsName);
            }
            catch (CATSystemException e)
            {
                e.printStackTrace();
                // Returns 1 on any settings failure and 0 otherwise; the printed stack trace is
                // the only detail given.
                return 1;
            }

            return 0;
        }

        /**
         * Launch the whole WPS workplace generation done by the tool itself.
         *
         * @param swp the CATWorkplaceServices instance
         * @param portlet_only if not 0, generate only the portlet part of the the package
         */
        public virtual void generateWPSWorkplaces(CATWorkplaceServices swp, long portlet_only)
        {
            // The dialect is fixed to V50 here. The 4.x branches in the generators are reached
            // only when they are called with another index.
            int wp_version_idx = V50_IDX;
            java.lang.System.@out.println("Generating setup for WP5");

            // A null profile array stops everything before any folder is made; an empty array
            // passes this check.
            CATWorkplaceProfile[] wpProfiles = swp.getWorkplaceProfile();
            if (wpProfiles == null)
            {
                swp.PWAR("No workplace to be processed!!!");
                return;
            }

            String language = swp.getCurrentLanguage();
            // All output goes under the temporary repository path, with separators normalised for
            // this host. Example on a '/' host: root /tmp/rep, AppDir a and ThemeDir t give
            // pathApp /tmp/rep/a and pathTheme /tmp/rep/a/t. Scripts land in pathRoot, the
            // archive, XML files and jar in pathApp, and the theme and skin zips in pathTheme.
            String pathRoot = normalizePath(swp.getTempRepPath());
            String pathApp = pathRoot + File.separator + WPSConfig.AppDir;
            String pathTheme = pathApp + File.separator + WPSConfig.ThemeDir;

            // Check parameters
            if (swp.createDirectory(pathRoot) != 0)
                return;

            // The language is checked only after the root folder is created, so this failure can
            // leave an empty output folder behind.
            if (language == null)
            {
                swp.PWAR("No current language!!!");
                return;
            }

            swp.POUT(" ");
            swp.POUT("Workplaces generation in WPS:");
            swp.POUT("-----------------------------");

            // Generate .war
            swp.POUT(".war files generation...");
            int retCode = 0;
            String appName = "ENOVIA_Application";
            String appId = "ENOVIA_App";
            // The application list covers all pages of all profiles. The configuration builder
            // computes the same list again, so the portlet ids in the archive and in the import
            // file come from the same source.
            CATAppProfile[] appProfiles = swp.getAppList(wpProfiles, CATPageProfile.ALL);
            retCode = this.generateWPSWar(wp_version_idx, swp, appProfiles, appName, appId, WPSConfig, pathApp);
            // Any nonzero code from the archive step is folded to 1, and that code alone decides
            // whether the remaining steps run.
            if (retCode != 0)
                retCode = 1;

            if (retCode == 1)
                swp.POUT("An error occurs in .war generation, no deployment will be done, check .war generation");
            else
            {
                // With portlet_only nonzero, only the archive is produced. Otherwise the steps
                // below run in order, each reporting its own errors through swp. A failing step
                // does not stop the next ones, since none of them returns a status.
                if (portlet_only == 0)
                {

                    // Generate node configuration build
                    swp.POUT("Portal configuration file generation...");
                    // Builder and eraser both receive appId, so the application the eraser deletes
                    // is the one the builder created.
                    generateWPSConfigBuilder(wp_version_idx, swp, wpProfiles, appId, WPSConfig, language, pathApp);

                    // Generate node configuration erase
                    swp.POUT("Portal configuration eraser file generation...");
                    generateWPSConfigEraser(wp_version_idx, swp, wpProfiles, appId, WPSConfig, language, pathApp);

                    // Generate installation batch file
                    swp.POUT("Generation of .bat & .sh for installation...");
                    // The install scripts refer through relative paths to files made by other
                    // steps: the builder XML, the zips from copyThemesAndSkins and the jar from
                    // createInstallWizard. Their names must stay in step.
                    generateWPSInstall(wp_version_idx, swp, WPSConfig, pathRoot, pathTheme);

                    // Generate deinstallation install batch file
                    swp.POUT("Generation of .bat & .sh for deinstallation...");
                    generateWPSDeinstall(wp_version_idx, swp, WPSConfig, pathRoot);

                    // Copy Theme and skin
                    swp.POUT("Themes and skins copy...");
                    copyThemesAndSkins(wp_version_idx, swp, WPSConfig, pathTheme);

                    swp.POUT("Java lib copy...");
                    createInstallWizard(wp_version_idx, swp, WPSConfig, pathApp);
                }
            }
        }

        /**
         * Generate .xml file for WPS config wizard.
         *
         * @param wpprof Workplace profile list
         * @param appId id of the overall ENOVIA app
         * @param wpsc WPS server config
         * @param lang 
         * @param pathOutput file path
         */
        private void generateWPSConfigBuilder(int wp_version_idx, CATWorkplaceServices swp, CATWorkplaceProfile[] wpprof,
            String appId, CATConfigWPSServer wpsc, String lang, String pathOutput)
        {
            // Writes the import file ConfigBuilderXMLAccess into pathOutput. It contains the
            // header, then skin and theme from the first profile, then the application with one
            // portlet per distinct application id. Next come the pages of each shown profile with
            // their grid layout, and finally the version-specific grouping: page groups for V412,
            // a root composition for V420, label nodes for V50. A null profile array returns
            // before any file is touched.
            if (wpprof == null)
                return;
            int numWP = wpprof.Length;

            // Check parameters
            int retCode = swp.createDirectory(pathOutput);
            if (retCode != 0)
                return;

            // xml file creation
            PrintWriter xmlOut = null;
            FileOutputStream xmlStream = null;
            // An existing file is removed before the stream is opened. If opening then fails, the
            // method returns with no output file.
            File FXml = new File(pathOutput + File.separator + wpsc.ConfigBuilderXMLAccess);
            if (FXml.exists())
                FXml.delete();

            try
            {
                xmlStream = new FileOutputStream(FXml);
            }
            catch (IOException e)
            {
                swp.PERR("ERROR while creating output file:" + e);
                return;
            }

            // From here on, every early return goes through closeFile, so the partly written file
            // is flushed and closed. It is not deleted, so an aborted run leaves a truncated XML
            // behind.
            xmlOut = new PrintWriter(xmlStream);

            generateXMLAccessHeader(wp_version_idx, xmlOut);

            // Nesting depths one to four: 5, 10, 15 and 20 spaces.
            String spc1 = this.spcRef;
            String spc2 = spc1 + this.spcRef;
            String spc3 = spc2 + this.spcRef;
            String spc4 = spc3 + this.spcRef;

            // Default access subject
            if (wpsc.UsrAdmin == null)
            {
                // The admin user is the owner of every 4.x page and a subject in the access
                // rights, so it must be known before any portal element is written. The password
                // is checked too, although it does not appear in this file.
                swp.PERR("Unknown admin user id");
                closeFile(swp, xmlOut, xmlStream);
                return;
            }
            if (wpsc.PwdAdmin == null)
            {
                swp.PERR("Unknown admin pwd");
                closeFile(swp, xmlOut, xmlStream);
                return;
            }

            // Subject permissions: (Edit|View|Manage)
            String[] p1_subjectperm = {"view", "edit", "view", "delegate", "manage", "edit"};
            // The three arrays of each set are read in parallel: entry i of perm, id and type
            // forms one access right. Set p1 gives anonymous users view and edit, and gives the
            // admin user view, delegate, manage and edit. Set p2 gives any user view and edit, and
            // gives the admin user manage.
            String[] p1_subjectid = {"any", "any", wpsc.UsrAdmin, wpsc.UsrAdmin, wpsc.UsrAdmin, wpsc.UsrAdmin};
            String[] p1_subjecttype = {"anonymous-user", "anonymous-user", "user", "user", "user", "user"};

            String[] p2_subjectperm = {"view", "edit", "manage"};
            String[] p2_subjectid = {"any", "any", wpsc.UsrAdmin};
            String[] p2_subjecttype = {"user", "user", "user"};

            // p4 and p5 share the p2 arrays rather than copying them, so changing one entry
            // changes all three sets.
            String[] p4_subjectperm = p2_subjectperm;
            String[] p4_subjectid = p2_subjectid;
            String[] p4_subjecttype = p2_subjecttype;

            String[] p5_subjectperm = p2_subjectperm;
            String[] p5_subjectid = p2_subjectid;
            String[] p5_subjecttype = p2_subjecttype;

            // The portal element is opened with locate, so the following updates apply inside the
            // existing portal.
            xmlOut.println(spc1 + "<portal action=\"locate\">");

            // catalog
            String p3_skinId = wpprof[0].getSkinRef("English");
            String p3_skinName = p3_skinId;
            // Skin and theme come from the first profile, in English only, so every workplace
            // shares them and wpprof must hold at least one profile. Handles replace spaces with
            // underscores: skin ref "Blue Sky" gives wps.Blue_Sky_skin_ref. 4.x uses this as the
            // handle; V50 uses it as both uniquename and objectid.
            String p3_skinHandle = "wps." + p3_skinId.Replace(' ', '_') + "_skin_ref";
            String p3_themeId = wpprof[0].getThemeRef("English");
            String p3_themeName = p3_themeId;
            String p3_themeHandle = "wps." + p3_themeId.Replace(' ', '_') + "_theme_ref";

            // skin
            if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                xmlOut.println(spc1 + "<skin action=\"update\" active=\"true\" handle=\"" + p3_skinHandle + "\" name=\"" + p3_skinName +
                    "\" resourceroot=\"" + wpprof[0].getSkinPath() + "\">");
            else if (wp_version_idx == V50_IDX)
                xmlOut.println(spc1 + "<skin action=\"update\" active=\"true\" uniquename=\"" + p3_skinHandle + "\" objectid=\"" + p3_skinHandle + "\"" +
                    " resourceroot=\"" + wpprof[0].getSkinPath() + "\">");
            // Only an English title is written for skin and theme, whatever the current language.
            // Access rights are added to them for the 4.x dialects only.
            xmlOut.println(spc2 + "<localedata locale=\"en\">");
            xmlOut.println(spc3 + "<title>" + p3_skinName + "</title>");
            xmlOut.println(spc2 + "</localedata>");
            if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                generateAccessTags(wp_version_idx, xmlOut, spc2, p4_subjectperm, p4_subjectid, p4_subjecttype);
            xmlOut.println(spc1 + "</skin>");

            // theme
            if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                xmlOut.println(spc1 + "<theme action=\"update\" active=\"true\" defaultskinref=\"" + p3_skinHandle + "\" handle=\"" + p3_themeHandle + "\" name=\"" + p3_themeName +
                "\" resourceroot=\"" + wpprof[0].getThemePath() + "\">");
            else if (wp_version_idx == V50_IDX)
                xmlOut.println(spc1 + "<theme action=\"update\" active=\"true\" defaultskinref=\"" + p3_skinHandle + "\" uniquename=\"" + p3_themeHandle + "\" objectid=\"" + p3_themeHandle + "\"" +
                    " resourceroot=\"" + wpprof[0].getThemePath() + "\">");
            xmlOut.println(spc2 + "<localedata locale=\"" + "en" + "\">");
            xmlOut.println(spc3 + "<title>" + p3_themeName + "</title>");
            xmlOut.println(spc2 + "</localedata>");
            if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                generateAccessTags(wp_version_idx, xmlOut, spc2, p4_subjectperm, p4_subjectid, p4_subjecttype);
            xmlOut.println(spc1 + "</theme>");

            // Maps the session language to the portal locale code used for all workplace and page
            // titles below, e.g. French becomes fr.
            String wp_lang = getWPSPrefixLang(lang);
            if (wp_lang == null)
            {
                swp.PERR(lang + "is invalid language support in WPS");
                closeFile(swp, xmlOut, xmlStream);
                return;
            }

            // add app
            CATAppProfile[] appList = swp.getAppList(wpprof, CATPageProfile.ALL);
            // A null list counts as zero applications, and the map then stays empty.
            int nbApp = appList == null ? 0 : appList.Length;
            // Maps each application id to "" at first. The portlet loop below swaps in the
            // concrete portlet id when it first writes that portlet, so a repeated id yields one
            // portlet. generateComponents later resolves page portlets through this map.
            java.util.Hashtable appHandleCheck = new java.util.Hashtable();
            for (int appIdx = 0; appIdx < nbApp; appIdx++)
                appHandleCheck.put(appList[appIdx].Id, "");

            if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                xmlOut.println(spc1 + "<package action=\"update\" active=\"true\" globalid=\"" + appId + "\" name=\"" + appId + "\" remote=\"false\" removable=\"true\">");
            else if (wp_version_idx == V50_IDX)
                xmlOut.println(spc1 + "<web-app action=\"update\" active=\"true\" uid=\"" + appId + "\" objectid=\"" + appId + "\" removable=\"true\">");

            // The archive is referenced as $server_root$/bin/AppDir/appId.war, which is the file
            // name generateWPSWar writes.
            xmlOut.println(spc2 + "<url>file:///$server_root$/bin/" + wpsc.AppDir + "/" + appId + ".war</url>");

            CATAppProfile[] appProfiles = swp.getAppList(wpprof, CATPageProfile.ALL);
            int nbApi = 0;

            // Ids built here: template or servlet appId.Id, abstract application appId.1, and
            // concrete portlet appId.1.Id. Example with appId A and portlet P: A.P, A.1 and A.1.P.
            // The id appId.1 matches the concrete-portlet-app uid in the archive's portlet.xml.
            String idPortletApp = appId + ".";
            if (appProfiles == null)
            {
                swp.PWAR("No portlet available in any workplace");
                nbApi = 0;
            }
            else
                nbApi = appProfiles.Length;
            // Every map value is still "" at this point, so each entry of appProfiles gets a
            // template (4.x) or servlet (V50) element. Its referenceid is the portlet id written
            // in portlet.xml.
            for (int appIdx = 0; appIdx < nbApi; appIdx++)
                if (String.Compare((String)appHandleCheck.get(appProfiles[appIdx].Id), "") == 0)
                    if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                        xmlOut.println(spc2 + "<portlettemplate action=\"update\" active=\"true\" handle=\"" + idPortletApp +
                        appProfiles[appIdx].Id + "\" name=\"" + appProfiles[appIdx].Id + "\" referenceid=\"" + appProfiles[appIdx].Id + "\"/>");
                    else if (wp_version_idx == V50_IDX)
                        xmlOut.println(spc2 + "<servlet action=\"update\" active=\"true\" objectid=\"" + idPortletApp +
                        appProfiles[appIdx].Id + "\" referenceid=\"" + appProfiles[appIdx].Id + "\"/>");

            // Abstract app
            String appIdAbstr = idPortletApp + "1";
            // 4.x writes the abstract application as an application element inside the package;
            // V50 writes it as a portlet-app inside the web-app. Both carry appId.1 as their id.
            if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                xmlOut.println(spc2 + "<application action=\"update\" active=\"true\" globalid=\"" + appIdAbstr + "\" handle=\"" + appIdAbstr + "\" name=\"Abstract " + appId + "\">");
            else if (wp_version_idx == V50_IDX)
                xmlOut.println(spc2 + "<portlet-app action=\"update\" active=\"true\" uid=\"" + appIdAbstr + "\" objectid=\"" + appIdAbstr + "\" name=\"Abstract " + appId + "\">");

            // Prefix of every concrete portlet id, e.g. A.1. for appId A.
            String idConcreteP = appIdAbstr + ".";

            // Access control
            generateAccessTags(wp_version_idx, xmlOut, spc3, p1_subjectperm, p1_subjectid, p1_subjecttype);

            // Portlet inside abstract app
            for (int appIdx = 0; appIdx < nbApi; appIdx++)
            {
                String idPortlet = null;
                // The test passes only for the first occurrence of an id, because the concrete id
                // is stored in the map right after the portlet is written.
                if (String.Compare((String)appHandleCheck.get(appProfiles[appIdx].Id), "") == 0)
                {
                    idPortlet = idConcreteP + appProfiles[appIdx].Id;

                    // 4.x portlets point to their template through parentref, V50 portlets to
                    // their servlet through servletref; both use the appId.Id form written above.
                    if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                        xmlOut.println(spc3 + "<portlet action=\"update\" active=\"true\" handle=\"" + idPortlet + "\" name=\"" +
                        appProfiles[appIdx].Id + "\" parentref=\"" + idPortletApp + appProfiles[appIdx].Id + "\">");
                    else if (wp_version_idx == V50_IDX)
                        xmlOut.println(spc3 + "<portlet action=\"update\" active=\"true\" objectid=\"" + idPortlet + "\" name=\"" +
                        appProfiles[appIdx].Id + "\" servletref=\"" + idPortletApp + appProfiles[appIdx].Id + "\">");


                    // Access control
                    generateAccessTags(wp_version_idx, xmlOut, spc4, p1_subjectperm, p1_subjectid, p1_subjecttype);
                    xmlOut.println(spc3 + "</portlet>");
                    // Recording the concrete id does two things. It skips later duplicates, and it
                    // gives generateComponents the portletref for every page instance of this
                    // application.
                    appHandleCheck.put(appProfiles[appIdx].Id, idPortlet);
                }
            }

            // App close
            if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
            {
                xmlOut.println(spc2 + "</application>");
                xmlOut.println(spc1 + "</package>");
            } else if (wp_version_idx == V50_IDX)
            {
                xmlOut.println(spc2 + "</portlet-app>");
                xmlOut.println(spc1 + "</web-app>");
                // V50 locates the content root and the My Portal node, so the workplace labels
                // created below can name the latter as content-parentref.
                xmlOut.println("<content-node action=\"locate\" ordinal=\"0\" shareable=\"true\" objectid=\"ROOT\" uniquename=\"wps.content.root\" type=\"page\"/>");
                xmlOut.println("<content-node action=\"locate\" objectid=\"" + WP5_MyPortalID + "\" uniquename=\"wps.My Portal\" " +
                    "shareable=\"true\" content-parentref=\"ROOT\"/>");
            }

            // For the composition part, each workplace matches a composition
            for (int mm = 0; mm < numWP; mm++)
            {

                // Hidden profiles are skipped but still use up their index, so ordinals follow
                // array positions: with profile 0 hidden, profile 1 gets ordinal 101.
                if (!wpprof[mm].ShowFlg)
                {
                    continue;
                }

                String idWorkplace = getWorkplaceId(wp_version_idx, wpprof[mm]);
                // V50 represents a workplace as a label node under My Portal. Its pages are
                // attached to it below through content-parentref set to the workplace id.
                if (wp_version_idx == V50_IDX)
                {
                    xmlOut.println(spc1 + "<content-node action=\"update\" active=\"true\" ordinal=\"" + (100 + mm) + "\" shareable=\"true\" themeref=\"" + p3_themeHandle + "\" skinref=\"" + p3_skinHandle + "\" uniquename=\"" + idWorkplace + "\" objectid=\"" + idWorkplace + "\" " +
                           "create-type=\"explicit\" content-parentref=\"" + WP5_MyPortalID + "\" type=\"label\">");
                    xmlOut.println(spc1 + "<supported-markup markup=\"html\" update=\"set\"/>");
                    xmlOut.println(spc1 + "<localedata locale=\"" + wp_lang + "\">");
                    xmlOut.println(spc2 + "<title>" + encodeToXML(wpprof[mm].getName(CATWorkplaceProfile.WP_DIALOGNAME)) + "</title>");
                    xmlOut.println(spc1 + "</localedata>");
                    generateAccessTags(wp_version_idx, xmlOut, spc1, p5_subjectperm, p5_subjectid, p5_subjecttype);
                    xmlOut.println(spc1 + "</content-node>");
                }

                // Pages
                CATPageProfile[] pages = wpprof[mm].getPages();
                // A shown profile without pages aborts the whole file, leaving it truncated after
                // closing. Because of this, by the time the V420 pass runs, each shown profile has
                // already returned pages here.
                if (pages == null)
                {
                    swp.PERR("No group page definition in " + wpprof[mm].getName(CATWorkplaceProfile.WP_DIALOGNAME) + " page group!!!");
                    closeFile(swp, xmlOut, xmlStream);
                    return;
                }

                for (int pageIdx = 0; pageIdx < pages.Length; pageIdx++)
                {
                    // Page ids are wps.PG_ plus the page id and are the same in every dialect.
                    // This lets page groups, compositions and the eraser refer to the same pages.
                    String idPage = getPageId(wp_version_idx, pages[pageIdx]);

                    // V50 nodes use the 0-based page index as ordinal, while 4.x page groups and
                    // compositions below use (index + 1) * 100.
                    xmlOut.print(spc1);
                    if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                    {
                        if (wp_version_idx == V412_IDX)
                            xmlOut.print("<page");
                        else if (wp_version_idx == V420_IDX)
                            xmlOut.print("<composition");
                        // 4.x pages are owned by the admin user, and the eraser gives the same
                        // owner when it deletes them.
                        xmlOut.print(" action=\"update\" active=\"true\" name=\"" + idPage + "\" handle=\"" + idPage + "\" owner=\"" + wpsc.UsrAdmin + "\"");
                        xmlOut.println(" skinref=\"" + p3_skinHandle + "\" system=\"false\">");
                    } else if (wp_version_idx == V50_IDX)
                        xmlOut.println("<content-node action=\"update\" active=\"true\" ordinal=\"" + pageIdx + "\" shareable=\"true\" themeref=\"" + p3_themeHandle + "\" " +
                            "skinref=\"" + p3_skinHandle + "\" uniquename=\"" + idPage + "\" objectid=\"" + idPage + "\" create-type=\"explicit\" content-parentref=\"" + idWorkplace + "\" type=\"page\">");
                    xmlOut.println(spc2 + "<supported-markup markup=\"html\" update=\"set\"/>");

                    // Get name of the page
                    String pName = null;
                    // A page without a name gets a placeholder numbered from 1, e.g. the third
                    // page becomes page_name_TBD_3, and a warning names its workplace.
                    pName = pages[pageIdx].getName();
                    if (pName == null) {
                        pName = "page_name_TBD_" + (pageIdx + 1);
                        swp.PWAR("Group page #" + (pageIdx + 1) + " of \"" + wpprof[mm].getName(CATWorkplaceProfile.WP_DIALOGNAME) + "\" workplace has no english name");
                    }

                    xmlOut.println(spc2 + "<localedata locale=\"" + wp_lang + "\">");
                    xmlOut.println(spc4 + "<title>" + encodeToXML(pName) + "</title>");
                    xmlOut.println(spc2 + "</localedata>");

                    generateAccessTags(wp_version_idx, xmlOut, spc2, p2_subjectperm, p2_subjectid, p2_subjecttype);

                    // ALL_APPS selects the instances placed on this page. A page without any is
                    // written with no layout components.
                    CATAppInstanceProfile[] appInstances = swp.getAppInstances(pages[pageIdx], CATPageProfile.ALL_APPS);
                    if (appInstances != null)
                    {
                        int numGC = appInstances.Length;
                        GC[] layouts = new GC[numGC];
                        for (int dd = 0; dd < numGC; dd++)
                            layouts[dd] = appInstances[dd].Layout;
                        // The grid is built against a nominal 1000 by 800 pixel area and handed to
                        // adaptPortletWidth before its bounds are read.
                        CATSize wpSize = new CATSize(1000, 800);   // Pixel size
                        java.util.Hashtable columnWeights = new java.util.Hashtable();
                        java.util.Hashtable rowWeights = new java.util.Hashtable();

                        CATGrid mainGrid = CATGridLayout.buildGrid(wpSize, appInstances, layouts, columnWeights, rowWeights, swp, 0, 0, null);
                        swp.adaptPortletWidth(mainGrid);

                        int firstColumn = mainGrid.getFirstColumn();
                        int lastColumn = mainGrid.getLastColumn();
                        int firstRow = mainGrid.getFirstRow();
                        int lastRow = mainGrid.getLastRow();
                        // A single root component spans the whole grid from its first to its last
                        // column and row. generateComponents walks it from level 0, with the page
                        // id as handle root and one indentation unit as base indent.
                        CATComponent compo = new CATComponent();
                        compo.init(firstColumn, lastColumn, firstRow, lastRow, mainGrid);
                        generateComponents(wp_version_idx, xmlOut, compo, spcRef, idPage, idConcreteP, appHandleCheck, p3_skinHandle, 0);
                    }

                    // Closes the element opened for this page, using the tag name of the same
                    // dialect.
                    if (wp_version_idx == V412_IDX)
                        xmlOut.println(spc1 + "</page>");
                    else if (wp_version_idx == V420_IDX)
                        xmlOut.println(spc1 + "</composition>");
                    else if (wp_version_idx == V50_IDX)
                        xmlOut.println(spc1 + "</content-node>");
                } // For groups

                // Create Pagegroup
                if (wp_version_idx == V412_IDX)
                {
                    // V412 groups a workplace's pages in a pagegroup named by the workplace id,
                    // with ordinal 100 plus the profile index. It lists the pages with pageref
                    // ordinals 100, 200, 300 in page order.
                    xmlOut.println(spc1 + "<pagegroup action=\"update\" active=\"true\" default=\"false\" name=\"" + idWorkplace + "\" ordinal=\"" + (100 + mm) + "\"" +
                        " themeref=\"" + p3_themeHandle + "\" skinref=\"" + p3_skinHandle + "\">");
                    generateAccessTags(wp_version_idx, xmlOut, spc2, p4_subjectperm, p4_subjectid, p4_subjecttype);
                    xmlOut.println(spc2 + "<supported-markup markup=\"html\" update=\"set\"/>");

                    xmlOut.println(spc2 + "<localedata locale=\"" + wp_lang + "\">");
                    xmlOut.println(spc3 + "<title>" + encodeToXML(wpprof[mm].getName(CATWorkplaceProfile.WP_DIALOGNAME)) + "</title>");
                    xmlOut.println(spc2 + "</localedata>");

                    for (int pageIdx = 0; pageIdx < pages.Length; pageIdx++)
                    {
                        String idPage = getPageId(wp_version_idx, pages[pageIdx]);
                        xmlOut.println(spc2 + "<pageref page=\"" + idPage + "\" ordinal=\"" + ((pageIdx + 1) * 100) + "\" update=\"set\"/>");
                    }

                    xmlOut.println(spc1 + "</pagegroup>");
                }
            } // For Workplaces

            // V420 instead hangs every shown workplace as a layered component under the existing
            // root composition. Each has one nested component per page that points to that page's
            // composition through compositionref. Ordinals follow the same 100 + index and (index
            // + 1) * 100 scheme.
            if (wp_version_idx == V420_IDX)
            {
                xmlOut.println(spc1 + "<composition action=\"locate\" name=\"Root.Composition\">");
                xmlOut.println(spc1 + "<component ordinal=\"0\" action=\"locate\">");
                for (int cc = 0; cc < numWP; cc++)
                {
                    if (!wpprof[cc].ShowFlg)
                    {
                        continue;
                    }
                    String idWorkplace = getWorkplaceId(wp_version_idx, wpprof[cc]);
                    CATPageProfile[] pages = wpprof[cc].getPages();
                    xmlOut.println(spc2 + "<component action=\"update\" type=\"layered\" orientation=\"V\" active=\"true\" name=\"" + idWorkplace + "\" ordinal=\"" + (100 + cc) + "\"" +
                        " themeref=\"" + p3_themeHandle + "\" skinref=\"" + p3_skinHandle + "\">");
                    xmlOut.println(spc3 + "<supported-markup markup=\"html\" update=\"set\"/>");
                    xmlOut.println(spc3 + "<localedata locale=\"" + wp_lang + "\">");
                    xmlOut.println(spc4 + "<title>" + encodeToXML(wpprof[cc].getName(CATWorkplaceProfile.WP_DIALOGNAME)) + "</title>");
                    xmlOut.println(spc3 + "</localedata>");
                    generateAccessTags(wp_version_idx, xmlOut, spc3, p4_subjectperm, p4_subjectid, p4_subjecttype);
                    for (int pageIdx = 0; pageIdx < pages.Length; pageIdx++)
                    {
                        String idPage = getPageId(wp_version_idx, pages[pageIdx]);
                        xmlOut.println(spc3 + "<component action=\"update\" type=\"layered\" orientation=\"V\" active=\"true\" compositionref=\"" + idPage + "\" ordinal=\"" + ((pageIdx + 1) * 100) + "\">");
                        xmlOut.println(spc4 + "<supported-markup markup=\"html\" update=\"set\"/>");
                        xmlOut.println(spc4 + "<localedata locale=\"" + wp_lang + "\">");
                        xmlOut.println(spc4 + "<title>" + encodeToXML(pages[pageIdx].getName()) + "</title>");
                        xmlOut.println(spc4 + "</localedata>");
                        generateAccessTags(wp_version_idx, xmlOut, spc4, p4_subjectperm, p4_subjectid, p4_subjecttype);
                        xmlOut.println(spc3 + "</component>");
                    }
                    xmlOut.println(spc2 + "</component>");
                }
                xmlOut.println(spc1 + "</component>");
                xmlOut.println(spc1 + "</composition>");
            }

            // Overall portal close
            xmlOut.println(spc1 + "</portal>");
            // Closes the request element opened by generateXMLAccessHeader.
            xmlOut.println("</request>");

            closeFile(swp, xmlOut, xmlStream);
            swp.POUT("  -> done: .xml is available in " + pathOutput + File.separator + wpsc.ConfigBuilderXMLAccess);
            swp.POUT("WPS Portal configuration generation...");
        }

        /// <summary>
        /// Writes one layout component and, recursively, its subtree as XML. A component with
        /// children becomes a container whose children are written one indentation unit deeper. A
        /// leaf with app instances becomes a container holding one control component per instance,
        /// each wrapping a portletinstance that refers to its concrete portlet through
        /// refPortletId. A component with neither writes nothing. Handles extend rooth: root
        /// wps.PG_7 at level 0 gives wps.PG_7.x-1, and its first app gives wps.PG_7.x-1.x100.
        /// </summary>
        void generateComponents(int wp_version_idx, PrintWriter wps_pw,
                                CATComponent comp,
                                String spc,
                                String rooth,
                                String prefAppId,
                                java.util.Hashtable refPortletId,
                                String skref,
                                int lvl)
        {
            // A nonzero alignment type means vertical stacking (column in V412, orientation V
            // otherwise); zero means horizontal.
            int aType = comp.getAlignType();
            CATAppInstanceProfile[] appInstances = comp.getAppInstance();
            CATComponent[] childCompo = comp.getChildComponent();
            String typeStr = null;

            if (wp_version_idx == V412_IDX)
                typeStr = (aType != 0) ? " type=\"column\"" : " type=\"row\"";
            else if (wp_version_idx == V420_IDX)
                typeStr = (aType != 0) ? " type=\"unlayered\" orientation=\"V\"" : " type=\"unlayered\" orientation=\"H\"";
        else if (wp_version_idx == V50_IDX)
            typeStr = (aType != 0) ? " type=\"container\" orientation=\"V\"" : " type=\"container\" orientation=\"H\"";

            // Indents are relative to the caller's spc, so each recursion level adds five spaces.
            String spc1 = spc + spcRef;
            String spc2 = spc1 + spcRef;
            String spc3 = spc2 + spcRef;
            String spc4 = spc3 + spcRef;

            // Handle of this component: the parent handle plus .x- and lvl + 1.
            String newhd = rooth + ".x-" + (lvl + 1);
            if (childCompo != null)
            {
                // We have sub-components
                int nbCompo = childCompo.Length;

                // Compo open
                wps_pw.print(spc1);
                wps_pw.print("<component");
                wps_pw.print(" action=\"update\" active=\"true\" deletable=\"undefined\" maxsize=\"undefined\" modifiable=\"undefined\" movable=\"undefined\" nestable=\"undefined\" width=\"undefined\"");

                // 4.x identifies components by handle and V50 by objectid; only 4.x also gets the
                // editable flag.
                if (wp_version_idx == V420_IDX || wp_version_idx == V412_IDX)
                {
                    wps_pw.print(" handle=\"" + newhd + "\"");
                    wps_pw.print(" editable=\"undefined\"");
                } else if (wp_version_idx == V50_IDX)
                    wps_pw.print(" objectid=\"" + newhd + "\"");

                if (wp_version_idx == V412_IDX)
                    wps_pw.print(" name=\"" + (lvl + 1) + "\"");

                wps_pw.print(" ordinal=\"" + (lvl + 1) + "\"");
                wps_pw.print(" skinref=\"" + skref + "\"");
                wps_pw.print(typeStr);
                // After this opening tag, children are written with level lvl + childIdx, not lvl
                // + 1. With lvl 2, the children get levels 2, 3 and 4, so their handles end in
                // .x-3, .x-4 and .x-5 under this component's handle.
                wps_pw.println(">");

                // Recursive
                for (int childIdx = 0; childIdx < nbCompo; childIdx++)
                    generateComponents(wp_version_idx,
                                     wps_pw,
                                     childCompo[childIdx],
                                     spc1,
                                     newhd,
                                     prefAppId,
                                     refPortletId,
                                     skref,
                                     lvl + childIdx);

                // Compo close
                wps_pw.println(spc1 + "</component>");
            }
            else if (appInstances != null)
            {
                // We apps inside
                // Compo open
                wps_pw.print(spc1);
                wps_pw.print("<component");
                wps_pw.print(" action=\"update\" active=\"true\" deletable=\"undefined\" maxsize=\"undefined\" modifiable=\"undefined\" movable=\"undefined\" nestable=\"undefined\" width=\"undefined\"");

                if (wp_version_idx == V420_IDX || wp_version_idx == V412_IDX)
                {
                    wps_pw.print(" handle=\"" + newhd + "\"");
                    wps_pw.print(" editable=\"undefined\"");
                } else if (wp_version_idx == V50_IDX)
                    wps_pw.print(" objectid=\"" + newhd + "\"");

                if (wp_version_idx == V412_IDX)
                    wps_pw.print(" name=\"" + (lvl + 1) + "\"");
                else if (wp_version_idx == V420_IDX || wp_version_idx == V50_IDX)
                    wps_pw.print(" ordinal=\"" + (lvl + 1) + "\"");

                wps_pw.print(" skinref=\"" + skref + "\"");
                wps_pw.print(typeStr);
                wps_pw.println(">");

                // Controls are numbered by position times 100. Instances 0 and 1 get handles
                // newhd.x100 and newhd.x200, and the same numbers as ordinal (or as name in V412).
                int nbWp = appInstances.Length;
                for (int appIdx = 0; appIdx < nbWp; appIdx++)
                {
                    String loch = newhd + ".x" + ((appIdx + 1) * 100);
                    wps_pw.print(spc2);
                    wps_pw.print("<component");
                    wps_pw.print(" action=\"update\" active=\"true\" deletable=\"undefined\" maxsize=\"undefined\" modifiable=\"undefined\" movable=\"undefined\" nestable=\"undefined\" width=\"undefined\" type=\"control\"");

                    if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                    {
                        wps_pw.print(" handle=\"" + loch + "\"");
                        wps_pw.print(" editable=\"undefined\"");
                    } else if (wp_version_idx == V50_IDX)
                        wps_pw.print(" objectid=\"" + loch + "\"");

                    if (wp_version_idx == V412_IDX)
                        wps_pw.print(" name=\"" + ((appIdx + 1) * 100) + "\"");
                    else if (wp_version_idx == V420_IDX || wp_version_idx == V50_IDX)
                        wps_pw.print(" ordinal=\"" + ((appIdx + 1) * 100) + "\"");

                    wps_pw.print(" skinref=\"" + skref + "\"");
                    // The portletref is looked up by the instance's RefAppId in the map the
                    // builder filled with concrete portlet ids. iframe.width is added only when
                    // the instance's WidthPercent is non-null, and is written as given.
                    wps_pw.println(">");

                    // Wps avoid char "." is id
                    if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                        wps_pw.println(spc3 + "<portletinstance action=\"update\" handle=\"" + loch + ".portletinstance\"" + 
                        " portletref=\"" + (String) refPortletId.get(appInstances[appIdx].RefAppId) + "\">");
                    else if (wp_version_idx == V50_IDX)
                        wps_pw.println(spc3 + "<portletinstance action=\"update\" objectid=\"" + loch + ".portletinstance\"" +
                        " portletref=\"" + (String) refPortletId.get(appInstances[appIdx].RefAppId) + "\">");

                    // App Width
                    if (appInstances[appIdx].WidthPercent != null)
                        wps_pw.println(spc4 + "<parameter name=\"iframe.width\" type=\"string\" update=\"set\">" + appInstances[appIdx].WidthPercent + "</parameter>");

                    wps_pw.println(spc3 + "</portletinstance>");
                    wps_pw.println(spc2 + "</component>");  // By default, no name	
                }

                // Compo close
                wps_pw.println(spc1 + "</component>");  // by default, no name
            }
        }

        /**
         * Generate .xml file for WPS erase wizard.
         *
         * @param wpprof Workplace profile list
         * @param appId id of the overall ENOVIA app
         * @param wpsc WPS server config
         * @param lang 
         * @param pathOutput file path
         */
        private void generateWPSConfigEraser(int wp_version_idx, CATWorkplaceServices swp, CATWorkplaceProfile[] wpprof,
            String appId, CATConfigWPSServer wpsc, String lang, String pathOutput)
        { // language is not relevant as we cleanup Od definition!
            // Writes the companion removal file ConfigEraserXMLAccess. It deletes the application
            // by the same appId the builder used, and for each shown profile the pages (4.x), the
            // page group (V412) or the workplace label node (V50). For V420 it also deletes the
            // workplace components under the root composition. Ids come from the same getPageId
            // and getWorkplaceId helpers as the builder, so they match what it created.
            if (wpprof == null)
                return;
            int numWP = wpprof.Length;

            // Check parameters
            int retCode = swp.createDirectory(pathOutput);
            if (retCode != 0)
                return;

            // xml file creation
            PrintWriter xmlOut = null;
            FileOutputStream xmlStream = null;
            File FXml = new File(pathOutput + File.separator + wpsc.ConfigEraserXMLAccess);
            if (FXml.exists())
                FXml.delete();

            try
            {
                xmlStream = new FileOutputStream(FXml);
            }
            catch (IOException e)
            {
                swp.PERR("ERROR while creating output file:" + e);
                return;
            }

            xmlOut = new PrintWriter(xmlStream);

            generateXMLAccessHeader(wp_version_idx, xmlOut);

            // Fixed three-space indent; spcRef is not used in this file.
            String spc1 = "   ";

            // Default access subject
            if (wpsc.UsrAdmin == null)
            {
                swp.PERR("Unknown admin user id");
                closeFile(swp, xmlOut, xmlStream);
                return;
            }
            // Both admin values are checked as in the builder. Only the user appears in the
            // output, as owner of the 4.x pages deleted below.
            if (wpsc.PwdAdmin == null)
            {
                swp.PERR("Unknown admin pwd");
                closeFile(swp, xmlOut, xmlStream);
                return;
            }

            xmlOut.println(spc1 + "<portal action=\"locate\">");

            // Any index other than the two 4.x ones deletes the V50 web-app form of the
            // application.
            if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                xmlOut.println(spc1 + "<package action=\"delete\" globalid=\"" + appId + "\" name=\"" + appId + "\"/>");
            else
                xmlOut.println(spc1 + "<web-app action=\"delete\" uid=\"" + appId + "\" objectid=\"" + appId + "\"/>");

            for (int mm = 0; mm < numWP; mm++) {

                if (!wpprof[mm].ShowFlg) {
                    continue;
                }

                String idWorkplace = getWorkplaceId(wp_version_idx, wpprof[mm]);

                // Pages
                CATPageProfile[] pages = wpprof[mm].getPages();
                // As in the builder, a shown profile without pages aborts the file and leaves it
                // truncated.
                if (pages == null)
                {
                    swp.PERR("No group page definition in " + wpprof[mm].getName(CATWorkplaceProfile.WP_DIALOGNAME) + " page group!!!");
                    closeFile(swp, xmlOut, xmlStream);
                    return;
                }

                for (int pageIdx = 0; pageIdx < pages.Length; pageIdx++)
                {
                    String idPage = getPageId(wp_version_idx, pages[pageIdx]);

                    // Pages are deleted only for 4.x. Under V50, only the workplace node is
                    // deleted below; the pages it parents are not listed separately.
                    if (wp_version_idx == V412_IDX)
                        xmlOut.println(spc1 + "<page action=\"delete\" name=\"" + idPage + "\" owner=\"" + wpsc.UsrAdmin + "\" system=\"false\"/>");
                    else if (wp_version_idx == V420_IDX)
                        xmlOut.println(spc1 + "<composition action=\"delete\" name=\"" + idPage + "\" owner=\"" + wpsc.UsrAdmin + "\" system=\"false\"/>");
                } // For groups

                if (wp_version_idx == V412_IDX)
                    xmlOut.println("<pagegroup action=\"delete\" name=\"" + idWorkplace + "\"/>");
                else if (wp_version_idx == V50_IDX)
                    xmlOut.println("<content-node action=\"delete\" uniquename=\"" + idWorkplace + "\"/>");

            } // For Workplaces

            if (wp_version_idx == V420_IDX)
            {
                xmlOut.println(spc1 + "<composition action=\"locate\" name=\"Root.Composition\">");
                xmlOut.println(spc1 + "<component ordinal=\"0\" action=\"locate\">");
                for (int cc = 0; cc < numWP; cc++)
                {
                    if (!wpprof[cc].ShowFlg)
                    {
                        continue;
                    }

                    // For V4.2.0 the workplace component is deleted by the workplace id the builder
                    // named it with.
                    String idWorkplace = getWorkplaceId(wp_version_idx, wpprof[cc]);
                    // The ordinal repeats the builder's 100 + profile index, so the delete names
                    // the same component entry.
                    xmlOut.println(spc1 + spc1 + "<component action=\"delete\" active=\"true\" name=\"" + idWorkplace + "\" ordinal=\"" + (100 + cc) + "\"/>");
                }
                xmlOut.println(spc1 + "</component>");
                xmlOut.println(spc1 + "</composition>");
            }

            // Overall portal close
            xmlOut.println(spc1 + "</portal>");
            xmlOut.println("</request>");

            closeFile(swp, xmlOut, xmlStream);
            swp.POUT("  -> done: .xml is available in " + pathOutput + File.separator + wpsc.ConfigEraserXMLAccess);
            swp.POUT("WPS Portal configuration eraser generation...");
        }

        /**
         * Generate .bat & .sh file to be used for install operations into WPS.
         *
         * @param wpsc WPS server config
         * @param pathOutput path for the outfile file
         * @param pathThemeSkin path for the directory of theme & skin
         */
        private void generateWPSInstall(int wp_version_idx, CATWorkplaceServices swp, CATConfigWPSServer wpsc, String pathOutput, String pathThemeSkin)
        {

            // Check parameters
            if (wpsc.UsrAdmin == null)
            {
                swp.PERR("Unknown admin user id");
                return;
            }
            if (wpsc.PwdAdmin == null)
            {
                swp.PERR("Unknown admin pwd");
                return;
            }

            // Writes the install .bat and .sh into pathOutput. Each script has two steps. First it
            // unpacks the theme and skin zips into the portal's theme and skin folders with a Java
            // class from the resource jar. Then it imports the builder XML with the admin
            // credentials against the server's /wps/config URL. Script paths are relative and
            // resolve against the working directory, which they assume to be the server's bin
            // folder.
            int retCode = swp.createDirectory(pathOutput);
            if (retCode != 0)
                return;

            // Real pathname where to find xml file for xmlaccess.bat
            String appDir = wpsc.AppDir;

            // calls of java/bin/unzip
            String fJar = appDir + "\\CATJPortletRes.jar";
            // The source zips sit under AppDir\ThemeDir with the theme and skin path names, which
            // is where and how copyThemesAndSkins writes them. The jar is the one
            // createInstallWizard copies into AppDir.
            String fZip1 = appDir + "\\" + wpsc.ThemeDir + "\\" + CATWorkplaceProfile.themePath + ".zip";
            String fZip2 = appDir + "\\" + wpsc.ThemeDir + "\\" + CATWorkplaceProfile.skinPath + ".zip";

            // Directory name of WPS theme and skin from WebSphere bin directory
            // V4.1.2 or 4.2.0
            String fDpl1 = "..\\app\\wps.ear\\wps.war\\themes\\html\\" + CATWorkplaceProfile.themePath;
            // 4.x targets live under the portal's application folder one level up from bin. V50
            // replaces both with a node-specific folder below.
            String fDpl2 = "..\\app\\wps.ear\\wps.war\\skins\\html\\" + CATWorkplaceProfile.skinPath;
            // xml file for installation
            String fXml = appDir + "\\" + wpsc.ConfigBuilderXMLAccess;

            // Two outfile for install , open the file to write.
            PrintWriter scriptOut = null;
            FileOutputStream scriptStream = null;
            // The .bat uses backslash paths and \n line ends. The .sh part below reuses the same
            // strings with backslashes swapped for slashes.
            String outFileName = "ENOVIA_install.bat";
            File FBat = new File(pathOutput + File.separator + outFileName);
            if (FBat.exists())
                FBat.delete();

            try
            {
                scriptStream = new FileOutputStream(FBat);
            }
            catch (IOException e)
            {
                swp.PERR("ERROR while creating " + outFileName + " file:" + e);
                return;
            }

            scriptOut = new PrintWriter(scriptStream);

            String retLine = "\n";
            scriptOut.print("@echo off" + retLine);
            scriptOut.print("REM =============================================" + retLine);
            scriptOut.print("REM === batch file to install ENOVIA portlets ===" + retLine);
            scriptOut.print("REM =============================================" + retLine);
            scriptOut.print("echo STEP 1: deploy ENOVIA Theme and Skin" + retLine);
            scriptOut.print("echo ------------------------------------" + retLine);

            // Only V50 needs the node lookup; the 4.x scripts use the fixed relative targets set
            // above.
            if (wp_version_idx == V50_IDX)
            {
                // WebSphere Server don't have the directory for application
                // installedApps << NODE > >

                // Extract the Node name from server name
                String serverNodeName = wpsc.Server.ToUpper();
                // The default node name is the server host in upper case, cut at the first ':' and
                // then at the first '.': server srv01.corp:9080 gives SRV01. A first script
                // argument can override it.
                int ind = serverNodeName.IndexOf(':');
                if (ind >= 0)
                    serverNodeName = serverNodeName.Substring(0, ind);
                ind = serverNodeName.IndexOf('.');
                if (ind >= 0)
                    serverNodeName = serverNodeName.Substring(0, ind);

                // Default value
                // Relative path from bin : <server_root>/bin
                // Relative path to servernode : <server_root>/../../AppServer/installedApps/<NODE>
                String serverParentDir = "..\\..\\AppServer\\installedApps";
                String wpServernodeDir = serverParentDir + "\\%SERVERNODE%";

                scriptOut.print("set SERVERNODE=" + serverNodeName + retLine);

                // In cmd, X%1 == X is true only when no argument is given, so the override applies
                // only when one is passed.
                scriptOut.print("if not X%1 == X set SERVERNODE=%1" + retLine);
                scriptOut.print("echo Using server node name: %SERVERNODE%" + retLine);

                scriptOut.print("set SERVERNODEDIR=" + wpServernodeDir + retLine);
                // A missing node folder stops the script before anything is unpacked.
                scriptOut.print("if not exist %SERVERNODEDIR% (" + retLine);
                scriptOut.print("  echo ERROR: the server node name is not: %SERVERNODE%" + retLine);
                scriptOut.print("  echo Check the server node name in directory " + serverParentDir + retLine);
                scriptOut.print("  echo Then restart this command passing the node name as argument." + retLine);
                scriptOut.print("  exit /B" + retLine);
                scriptOut.print(")" + retLine);
                scriptOut.print("" + retLine);

                // V50 unpacks into the wps.war under that node folder instead of the 4.x location.
                fDpl1 = "%SERVERNODEDIR%\\wps.ear\\wps.war\\themes\\html\\" + CATWorkplaceProfile.themePath;
                fDpl2 = "%SERVERNODEDIR%\\wps.ear\\wps.war\\skins\\html\\" + CATWorkplaceProfile.skinPath;
            }

            // Arguments go in pairs, zip then target folder, theme first and skin second.
            scriptOut.print("..\\..\\AppServer\\java\\bin\\java -cp \"" + fJar + "\" com.quavanex.catjdialogwps.catjportletres.CATUnZip \"" + fZip1 + "\" \"" + fDpl1 + "\" \"" + fZip2 + "\" \"" + fDpl2 + "\"" + retLine);
            scriptOut.print("set RC=%ERRORLEVEL%" + retLine);

            // 9009 is the code cmd sets when a command cannot be found. Code 1 is treated as a
            // Java failure, and any other nonzero code ends the script silently before the import.
            scriptOut.print("if %RC% == 9009 (" + retLine);
            scriptOut.print("  echo ERROR: Java not found." + retLine);
            scriptOut.print("  echo Make sure a JDK is installed on this station and that \"java.exe\" can be called from a command prompt." + retLine);
            scriptOut.print("  echo Then restart this command." + retLine);
            scriptOut.print("  exit /B" + retLine);
            scriptOut.print(")" + retLine);

            scriptOut.print("if %RC% == 1 (" + retLine);
            scriptOut.print("  echo ERROR: Java error." + retLine);
            scriptOut.print("  echo Make sure " + fJar + " exists and is accessible." + retLine);
            scriptOut.print("  echo Then restart this command." + retLine);
            scriptOut.print("  exit /B" + retLine);
            scriptOut.print(")" + retLine);

            scriptOut.print("if not %RC% == 0 (" + retLine);
            scriptOut.print("  exit /B" + retLine);
            scriptOut.print(")" + retLine);

            scriptOut.print("echo." + retLine);
            scriptOut.print("echo STEP 2: deploy ENOVIA Portlets" + retLine);
            scriptOut.print("echo ------------------------------" + retLine);

            // 4.x passes the file and user:password positionally; V50 uses the -in, -user, -pwd
            // and -url flags. The admin password is written literally into the script.
            if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                scriptOut.print("xmlaccess.bat " + fXml + " " + wpsc.UsrAdmin + ":" + wpsc.PwdAdmin + " http://" + wpsc.Server + "/wps/config" + retLine);
            else if ( wp_version_idx == V50_IDX )
                scriptOut.print("xmlaccess.bat -in " + fXml + " -user " + wpsc.UsrAdmin + " -pwd " + wpsc.PwdAdmin + " -url http://" + wpsc.Server + "/wps/config" + retLine);

            // The .bat is closed before the .sh is started, so if the .sh cannot be created the
            // .bat still exists.
            closeFile(swp, scriptOut, scriptStream);

            // Now maque UNIX file, same   
            scriptOut = null;
            scriptStream = null;

            outFileName = "ENOVIA_install.sh";
            File FSh = new File(pathOutput + File.separator + outFileName);
            if (FSh.exists())
                FSh.delete();

            try
            {
                scriptStream = new FileOutputStream(FSh);
            }
            catch (IOException e)
            {
                swp.PERR("ERROR while creating " + outFileName + " file:" + e);
                return;
            }

            scriptOut = new PrintWriter(scriptStream);

            scriptOut.print("#!/bin/sh" + retLine);
            scriptOut.print("# =============================================" + retLine);
            scriptOut.print("# === batch file to install ENOVIA portlets ===" + retLine);
            scriptOut.print("# =============================================" + retLine);
            scriptOut.print("echo \"STEP 1: deploy ENOVIA Theme and Skin\"" + retLine);
            scriptOut.print("echo \"------------------------------------\"" + retLine);

            if (wp_version_idx == V50_IDX)
            {
                // WebSphere Server don't have the directory for application
                // installedApps << NODE > >

                // Extract the Node name from server name
                String serverNodeName = wpsc.Server;
                // Same node derivation as the .bat but without upper-casing: srv01.corp:9080 gives
                // srv01.
                int ind = serverNodeName.IndexOf(':');
                if (ind >= 0)
                    serverNodeName = serverNodeName.Substring(0, ind);
                ind = serverNodeName.IndexOf('.');
                if (ind >= 0)
                    serverNodeName = serverNodeName.Substring(0, ind);

                // Default value
                // Relative path from bin : <server_root>/bin
                // Relative path to servernode : <server_root>/../../AppServer/installedApps/<NODE>
                String serverParentDir = "../../AppServer/installedApps";
                String wpServernodeDir = serverParentDir + "/$SERVERNODE";

                scriptOut.print("SERVERNODE=" + serverNodeName + retLine);

                // [ $1 ] is true when a non-empty first argument is given, which then replaces the
                // default node.
                scriptOut.print("if [ $1 ]" + retLine);
                scriptOut.print("then" + retLine);
                scriptOut.print("  SERVERNODE=$1" + retLine);
                scriptOut.print("fi" + retLine);
                scriptOut.print("echo \"Using server node name: $SERVERNODE\"" + retLine);

                scriptOut.print("SERVERNODEDIR=" + wpServernodeDir + retLine);
                scriptOut.print("if [ ! -d $SERVERNODEDIR ]" + retLine);
                scriptOut.print("then" + retLine);
                scriptOut.print("  echo \"ERROR: the server node name is not: $SERVERNODE\"" + retLine);
                scriptOut.print("  echo \"Check the server node name in directory " + serverParentDir + "\"" + retLine);
                scriptOut.print("  echo \"Then restart this command passing the node name as argument.\"" + retLine);
                scriptOut.print("  exit" + retLine);
                scriptOut.print("fi" + retLine);
                scriptOut.print("" + retLine);

                fDpl1 = "$SERVERNODEDIR/wps.ear/wps.war/themes/html/" + CATWorkplaceProfile.themePath;
                fDpl2 = "$SERVERNODEDIR/wps.ear/wps.war/skins/html/" + CATWorkplaceProfile.skinPath;
            }

            // Every backslash path, the deploy targets included, is turned into a slash path for
            // the shell.
            scriptOut.print("../../AppServer/java/bin/java -cp \"" + fJar.Replace('\\', '/') + "\" com.quavanex.catjdialogwps.catjportletres.CATUnZip \"" + fZip1.Replace('\\', '/') + "\" \"" + fDpl1.Replace('\\', '/') + "\" \"" + fZip2.Replace('\\', '/') + "\" \"" + fDpl2.Replace('\\', '/') + "\"" + retLine);
            scriptOut.print("RC=$?" + retLine);
            scriptOut.print("" + retLine);

            // 127 is the shell's command-not-found code; the remaining checks mirror the .bat.
            scriptOut.print("if [ $RC -eq 127 ]" + retLine);
            scriptOut.print("then" + retLine);
            scriptOut.print("  echo \"ERROR: Java not found.\"" + retLine);
            scriptOut.print("  echo \"Make sure a JDK is installed on this station and that java can be called from a command prompt.\"" + retLine);
            scriptOut.print("  echo \"Then restart this command.\"" + retLine);
            scriptOut.print("  exit" + retLine);

            scriptOut.print("elif [ $RC -eq 1 ]" + retLine);
            scriptOut.print("then" + retLine);
            scriptOut.print("  echo \"ERROR: Java error.\"" + retLine);
            scriptOut.print("  echo \"Make sure " + fJar.Replace('\\', '/') + " exists and is accessible.\"" + retLine);
            scriptOut.print("  echo \"Then restart this command.\"" + retLine);
            scriptOut.print("  exit" + retLine);

            scriptOut.print("elif [ $RC -ne 0 ]" + retLine);
            scriptOut.print("then" + retLine);
            scriptOut.print("  exit" + retLine);
            scriptOut.print("fi" + retLine);
            scriptOut.print("echo" + retLine);
            scriptOut.print("echo \"STEP 2: deploy ENOVIA Portlets\"" + retLine);
            scriptOut.print("echo \"------------------------------\"" + retLine);

            if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                scriptOut.print("./xmlaccess.sh " + fXml.Replace('\\', '/') + " " + wpsc.UsrAdmin + ":" + wpsc.PwdAdmin + " http://" + wpsc.Server + "/wps/config" + retLine);
            else if (wp_version_idx == V50_IDX)
                scriptOut.print("./xmlaccess.sh -in " + fXml.Replace('\\', '/') + " -user " + wpsc.UsrAdmin + " -pwd " + wpsc.PwdAdmin + " -url http://" + wpsc.Server + "/wps/config" + retLine);

            // The script is closed before makeExecutable is called, and only the .sh path is
            // passed to it.
            closeFile(swp, scriptOut, scriptStream);

            // f.setExecutable   : 1.6 only
            makeExecutable(pathOutput + File.separator + outFileName);

            swp.POUT("  -> done");
        }

        /**
         * Generate .bat & .sh file to be used for deinstall operations into WPS.
         *
         * @param wpsc WPS server config
         * @param pathOutput path for the outfile file
         */
        private void generateWPSDeinstall(int wp_version_idx, CATWorkplaceServices swp, CATConfigWPSServer wpsc, String pathOutput)
        {

            // Check parameters
            int retCode = swp.createDirectory(pathOutput);
            // Writes the removal .bat and .sh. Each runs a single import of the eraser XML, with
            // the same credentials and URL form as the install scripts. No theme or skin files are
            // removed. Admin values are not checked here, and in C# a null user or password
            // concatenates as an empty string in the command.
            if (retCode != 0)
                return;

            // Real pathname where to find xml file for xmlaccess.bat
            string appDir = wpsc.AppDir;

            // xml file for installation
            String fXml = appDir + "\\" + wpsc.ConfigEraserXMLAccess;

            // Two outfile for install , open the file to write.
            PrintWriter scriptOut = null;
            FileOutputStream scriptStream = null;
            String outFileName = "ENOVIA_deinstall.bat";
            File FBat = new File(pathOutput + File.separator + outFileName);
            if (FBat.exists())
                FBat.delete();

            try
            {
                scriptStream = new FileOutputStream(FBat);
            }
            catch (IOException e)
            {
                swp.PERR("ERROR while creating " + outFileName + " file:" + e);
                return;
            }

            scriptOut = new PrintWriter(scriptStream);

            String retLine = "\n";
            scriptOut.print("@echo off" + retLine);
            scriptOut.print("REM ===============================================" + retLine);
            scriptOut.print("REM === batch file to deinstall ENOVIA portlets ===" + retLine);
            scriptOut.print("REM ===============================================" + retLine);
            // Same dialect split and credentials as the install import, but with the eraser file
            // instead of the builder file.
            if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                scriptOut.print("xmlaccess.bat " + fXml + " " + wpsc.UsrAdmin + ":" + wpsc.PwdAdmin + " http://" + wpsc.Server + "/wps/config" + retLine);
            else if ( wp_version_idx == V50_IDX)
                scriptOut.print("xmlaccess.bat -in " + fXml + " -user " + wpsc.UsrAdmin + " -pwd " + wpsc.PwdAdmin + " -url http://" + wpsc.Server + "/wps/config" + retLine);
            
            closeFile(swp, scriptOut, scriptStream);

            // Now maque UNIX file, same   
            scriptOut = null;
            scriptStream = null;

            outFileName = "ENOVIA_deinstall.sh";
            File FSh = new File(pathOutput + File.separator + outFileName);
            if (FSh.exists())
                FSh.delete();

            try
            {
                scriptStream = new FileOutputStream(FSh);
            }
            catch (IOException e)
            {
                swp.PERR("ERROR while creating " + outFileName + " file:" + e);
                return;
            }

            scriptOut = new PrintWriter(scriptStream);

            scriptOut.print("#!/bin/sh" + retLine);
            scriptOut.print("# ===============================================" + retLine);
            scriptOut.print("# === batch file to deinstall ENOVIA portlets ===" + retLine);
            scriptOut.print("# ===============================================" + retLine);
             if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
                scriptOut.print("./xmlaccess.sh " + fXml.Replace('\\', '/') + " " + wpsc.UsrAdmin + ":" + wpsc.PwdAdmin + " http://" + wpsc.Server + "/wps/config" + retLine);
            else if ( wp_version_idx == V50_IDX)
                scriptOut.print("./xmlaccess.sh -in " + fXml.Replace('\\', '/') + " -user " + wpsc.UsrAdmin + " -pwd " + wpsc.PwdAdmin + " -url http://" + wpsc.Server + "/wps/config" + retLine);
            closeFile(swp, scriptOut, scriptStream);

            // f.setExecutable   : 1.6 only
            makeExecutable(pathOutput + File.separator + outFileName);

            swp.POUT("  -> done");
        }

        /**
         * Get WPS prefix for lang
         *
         * @param String lang
         */
        private String getWPSPrefixLang(String lang)
        {
            // Anything with a hyphen is cut at the first one: en-US gives en. Otherwise, known
            // language names map to codes (Traditional_Chinese gives zh_TW), and anything else,
            // e.g. Portuguese, is returned unchanged. For a non-null lang the result is therefore
            // never null.
            int hyphenIdx = lang.IndexOf("-");
            if (hyphenIdx != -1)
                return lang.Substring(0, hyphenIdx);

            if (String.Compare(lang, "English") == 0)
                return "en";
            if (String.Compare(lang, "Spanish") == 0)
                return "es";
            if (String.Compare(lang, "German") == 0)
                return "de";
            if (String.Compare(lang, "Korean") == 0)
                return "ko";
            if (String.Compare(lang, "Japanese") == 0)
                return "ja";
            if (String.Compare(lang, "French") == 0)
                return "fr";
            if (String.Compare(lang, "Italian") == 0)
                return "it";
            if (String.Compare(lang, "Simplified_Chinese") == 0)
                return "zh";
            if (String.Compare(lang, "Traditional_Chinese") == 0)
                return "zh_TW";

            // By default, we assume language is directly in Xerces format
            return lang;
        }


        /// <summary>
        /// Writes the XML declaration and opens the request element that the builder and eraser
        /// close at the end. 4.x files get a DOCTYPE naming version 1.0 or 1.1 of the portal
        /// configuration DTD. V50 gets a request of type update with a schema location. Any other
        /// index gets only the declaration.
        /// </summary>
        private void generateXMLAccessHeader(int wp_version_idx, PrintWriter wps_pw)
        {
            wps_pw.println("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");

            if (wp_version_idx == V412_IDX)
            {
                wps_pw.println("<!DOCTYPE request PUBLIC \"-//IBM//DTD Portal Configuration 1.0//EN\" \"PortalConfig.dtd\">");
                wps_pw.println("<request>");
            } else if (wp_version_idx == V420_IDX)
            {
                wps_pw.println("<!DOCTYPE request PUBLIC \"-//IBM//DTD Portal Configuration 1.1//EN\" \"PortalConfig_1.1.dtd\">");
                wps_pw.println("<request>");
            } else if (wp_version_idx == V50_IDX)
                wps_pw.println("<request type=\"update\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"PortalConfig_1.2.xsd\">");
        }

        // Subject permissions: (Edit|View|Manage)
        private void generateAccessTags(int wp_version_idx, PrintWriter wps_pw,
                                    String spc,
                                    String[] subjectperm,
                                    String[] subjectid,
                                    String[] subjecttype)
        {
            // Entry n of subjectid and subjecttype pairs with entry n of subjectperm, so both
            // arrays must be at least as long as subjectperm.
            int n = subjectperm.Length;

            if (wp_version_idx == V412_IDX || wp_version_idx == V420_IDX)
            {
                for (int nn = 0; nn < n; nn++)
                    wps_pw.println(spc + "<access-right permission=\"" + subjectperm[nn] + "\" subjectid=\"" + subjectid[nn] +
                                   "\" subjecttype=\"" + subjecttype[nn] + "\" update=\"set\"/>");
            } else if (wp_version_idx == V50_IDX)
            {
                // V50 ignores the three arrays. It writes a fixed block that marks four role types
                // as inherited and maps the User role to all authenticated portal users. The inner
                // lines double spc, e.g. 10 spaces for a 5-space spc.
                wps_pw.println(spc + "<access-control>");
                wps_pw.println(spc + spc + "<role-block type=\"inheritance\" actionset=\"User\"/>");
                wps_pw.println(spc + spc + "<role-block type=\"inheritance\" actionset=\"Privileged User\"/>");
                wps_pw.println(spc + spc + "<role-block type=\"inheritance\" actionset=\"Editor\"/>");
                wps_pw.println(spc + spc + "<role-block type=\"inheritance\" actionset=\"Manager\"/>");

                wps_pw.println(spc + spc + "<role actionset=\"User\" update=\"set\">");
                wps_pw.println(spc + spc + spc + "<mapping subjectid=\"all authenticated portal users\" subjecttype=\"user_group\" update=\"set\"/>");
                wps_pw.println(spc + spc + "</role>");
                wps_pw.println(spc + "</access-control>");
            }
        }


        /**
         * Generate .war file for WPS.
         *
         * @param cmdDICO the commands dictionnary
         * @param appName the war & dd name
         * @param appId the name of the servlet inside the xml
         * @param wpsc WPS server config
         * @param pathOutput file path
         * @return error code (0 if ok, != otherwise)
         */
        private int generateWPSWar(int wp_version_idx, 
            CATWorkplaceServices swp, 
            CATAppProfile[] cmdDICO, 
            String appName, 
            String appId,
            CATConfigWPSServer wpsc, 
            String pathOutput)
        { 

            // xml access
            String servletId = "GenServlet_" + appId;

            // Check parameters
            int retCode = swp.createDirectory(pathOutput);
            // Builds appId.war in pathOutput as a zip with four entries in order: a minimal
            // manifest, the resource jar under WEB-INF/lib, WEB-INF/portlet.xml with one portlet
            // per non-native application, and WEB-INF/web.xml declaring the servlets those
            // portlets link to. Returns 0 on success, and 1 when the folder, the archive file or
            // the resource jar cannot be obtained. Failures to add an entry or write the manifest
            // are only reported, and building goes on.
            if (retCode != 0)  // JCP
                return 1;

            // war creation
            FileOutputStream warStream = null;
            String fWar = appId + ".war";
            try
            {
                warStream = new FileOutputStream(pathOutput + File.separator + fWar);
            }
            catch (IOException e)
            {
                swp.PERR("Impossible to create war file");
                return 1;
            }

            // Each writer below is layered on this zip stream. Whatever a writer buffers must be
            // flushed before the next putNextEntry, otherwise the text would land in the following
            // entry.
            ZipOutputStream warZip = new ZipOutputStream(warStream);

            ZipEntry entry = new ZipEntry("META-INF/MANIFEST.MF");

            try
            {
                warZip.putNextEntry(entry);
            }
            catch (IOException e)
            {
                swp.PERR("Impossible to add MANIFEST.MF in war");
            }

            String outString = "Manifest-Version: 1.0\n\n";
            // Flushed right after writing, so the manifest text reaches its entry. The writer is
            // not closed, since closing it would close the zip as well.
            Writer manifestWriter = new OutputStreamWriter(warZip);
            try
            {
                manifestWriter.write(outString);
                manifestWriter.flush();
            }
            catch (IOException e)
            {
                swp.PERR("Impossible to complete manifest");
            }

            // jar compo
            string rtvPath = swp.getRTVPath();
            string relativeJarDirName = File.separator + "docs" + File.separator + "javaserver" + File.separator ;
            // Looks for the resource jar under docs/javaserver of the runtime path. A null result
            // returns 1 with no message here; a missing file returns 1 with one. The archive is
            // closed in both cases, but the partial .war stays on disk.
            File resJar = swp.getFile(rtvPath, relativeJarDirName, "CATJPortletRes.jar");

            if (resJar == null)
            {
                warZip.close();
                return 1;
            }
            if (!resJar.exists())
            {
                swp.PERR("File " + rtvPath + File.separator + "docs" + File.separator + "javaserver" + File.separator + "CATJPortletRes.jar does not exist");
                warZip.close();
                return 1;
            }

            entry = new ZipEntry("WEB-INF/lib/CATJPortletRes.jar");
            try
            {
                warZip.putNextEntry(entry);
            }
            catch (IOException e)
            {
                swp.PERR("Impossible to add CATJPortletRes.jar in war " + e);
            }

            // quite binary 
            FileInputStream fileInputStream = null;
            try
            {
                fileInputStream = new FileInputStream(resJar);
                // Copies in 50000-byte chunks; read returns -1 at end of file, which ends the
                // loop.
                int MAX_SIZE = 50000;
                sbyte[] readArray = new sbyte[MAX_SIZE];
                int readLength = fileInputStream.read(readArray);
                while (readLength > 0)
                {
                    warZip.write(readArray, 0, readLength);
                    readLength = fileInputStream.read(readArray);
                }
            }
            catch (IOException e)
            {
                swp.PERR("Impossible to complete war with CATJPortletRes.jar");
                // On a read or write failure, only the file stream is closed and the zip is not
                // finished, so the .war left behind is not a complete archive. The input jar is
                // closed in the finally block either way.
                closeFile(swp, null, warStream);
                return 1;
            }
            finally
            {
                if (fileInputStream != null)
                    fileInputStream.close();
            }

            // portlet.xml file
            entry = new ZipEntry("WEB-INF/portlet.xml");
            try
            {
                warZip.putNextEntry(entry);
            }
            catch (IOException e)
            {
                swp.PERR("Impossible to add a portlet entry in jar");
            }

            // One PrintWriter serves both XML entries. It is flushed after portlet.xml, before the
            // web.xml entry is opened.
            PrintWriter WebApp = new PrintWriter(warZip);

            WebApp.println("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            // portlet.xml uses the portlet application 1.1 DTD for every version.
            WebApp.println("<!DOCTYPE portlet-app-def PUBLIC \"-//IBM//DTD Portlet Application 1.1//EN\" \"portlet_1.1.dtd\">");
            WebApp.println("<portlet-app-def>");

            // App
            WebApp.println("  <portlet-app uid=\"" + appId + "\" major-version=\"1\" minor-version=\"24\">");
            WebApp.println("    <portlet-app-name>" + appName + "</portlet-app-name>");

            int nbp = 0;
            if (cmdDICO == null)
            {
                swp.PERR("No portlet in the current application!!!");
                nbp = 0;
            }
            else
                nbp = cmdDICO.Length;

            for (int w = 0; w < nbp; w++)
            {
                // Applications marked Native YES get no portlet, but the loop index still counts
                // them, so servlet numbers follow array positions.
                if (String.Compare(cmdDICO[w].Native, "YES") == 0)
                {
                    continue;
                }

                // V412 points every portlet at one shared servlet. Other versions point portlet w
                // at its own servlet: with appId X, entry 3 links to
                // WEB-INF/web.xml#Servlet_GenServlet_X3.
                if (wp_version_idx == V412_IDX)
                    WebApp.println("    <portlet id=\"" + cmdDICO[w].Id + "\" href=\"WEB-INF/web.xml#Servlet_" + servletId + "\">");
                else 
                    WebApp.println("    <portlet id=\"" + cmdDICO[w].Id + "\" href=\"WEB-INF/web.xml#Servlet_" + servletId + w + "\">");
                WebApp.println("        <portlet-name>" + cmdDICO[w].Id + "</portlet-name>");
                WebApp.println("        <cache>");
                WebApp.println("          <expires>0</expires>");
                WebApp.println("          <shared>NO</shared>");
                WebApp.println("	      </cache>");
                WebApp.println("	      <allows>");
                WebApp.println("		    <maximized/>");
                WebApp.println("		    <minimized/>");
                WebApp.println("	      </allows>");
                WebApp.println("        <supports>");
                WebApp.println("          <markup name=\"html\">");
                WebApp.println("             <view output=\"fragment\"/>");
                WebApp.println("          </markup>");
                WebApp.println("        </supports>");
                WebApp.println("    </portlet>");
            }

            WebApp.println("  </portlet-app>");
            WebApp.println(" ");

            // Abstract App
            WebApp.println("  <concrete-portlet-app uid=\"" + appId + ".1\">");
            // The uid appId.1 is the id the configuration builder gives its abstract application,
            // so the two refer to the same application.
            WebApp.println("    <portlet-app-name>Abstract " + appName + "</portlet-app-name>");
            WebApp.println("    <context-param>");
            WebApp.println("        <param-name>ApplicationId</param-name>");
            WebApp.println("        <param-value>" + appId + "</param-value>");
            WebApp.println("    </context-param>");
            WebApp.println("    <context-param>");
            WebApp.println("        <param-name>Contact</param-name>");
            WebApp.println("        <param-value>www.vendor.example</param-value>");
            WebApp.println("    </context-param>");
            WebApp.println(" ");

            for (int w = 0; w < nbp; w++)
            {
                if (String.Compare(cmdDICO[w].Native, "YES") == 0)
                {
                    continue;
                }

                // Each concrete portlet refers back to the portlet with the same id above. Only
                // title, short help, description and keywords are XML-escaped; config parameter
                // values are written as given.
                WebApp.println("    <concrete-portlet href=\"#" + cmdDICO[w].Id + "\">");
                WebApp.println("        <portlet-name>" + cmdDICO[w].Id + "</portlet-name>");
                WebApp.println("        <default-locale>en</default-locale>");
                WebApp.println("        <language locale=\"en\">");
                WebApp.println("            <title>" + encodeToXML(cmdDICO[w].Title) + "</title>");
                WebApp.println("            <title-short>" + encodeToXML(cmdDICO[w].ShortHelp) + "</title-short>");
                WebApp.println("            <description>" + encodeToXML(cmdDICO[w].LongHelp) + "</description>");
                WebApp.println("            <keywords>" + encodeToXML(cmdDICO[w].Keywords) + "</keywords>");
                WebApp.println("	      </language>");
                WebApp.println("	      <config-param>");
                WebApp.println("	      		<param-name>command</param-name>");
                WebApp.println("	      		<param-value>" + cmdDICO[w].Command + "</param-value>");
                WebApp.println("	      </config-param>");

                // The document and port parameters are written only when set. The others always
                // appear, and servlet is fixed to html.
                if (cmdDICO[w].Document != null)
                {
                    WebApp.println("	      <config-param>");
                    WebApp.println("	      		<param-name>document</param-name>");
                    WebApp.println("	      		<param-value>" + cmdDICO[w].Document + "</param-value>");
                    WebApp.println("	      </config-param>");
                }

                WebApp.println("	      <config-param>");
                WebApp.println("	      		<param-name>server</param-name>");
                WebApp.println("	      		<param-value>" + cmdDICO[w].Server + "</param-value>");
                WebApp.println("	      </config-param>");

                if (cmdDICO[w].Port != null)
                {
                    WebApp.println("	      <config-param>");
                    WebApp.println("	      		<param-name>port</param-name>");
                    WebApp.println("	      		<param-value>" + cmdDICO[w].Port + "</param-value>");
                    WebApp.println("	      </config-param>");
                }

                WebApp.println("	      <config-param>");
                WebApp.println("	      		<param-name>rooturl</param-name>");
                WebApp.println("	      		<param-value>" + cmdDICO[w].URLRoot + "</param-value>");
                WebApp.println("	      </config-param>");
                WebApp.println("	      <config-param>");
                WebApp.println("	      		<param-name>servlet</param-name>");
                WebApp.println("	      		<param-value>html</param-value>");
                WebApp.println("	      </config-param>");
                WebApp.println("	      <config-param>");
                WebApp.println("	      		<param-name>iframew</param-name>");
                WebApp.println("	      		<param-value>" + cmdDICO[w].IframeWidth + "</param-value>");
                WebApp.println("	      </config-param>");
                WebApp.println("	      <config-param>");
                WebApp.println("	      		<param-name>iframeh</param-name>");
                WebApp.println("	      		<param-value>" + cmdDICO[w].IframeHeight + "</param-value>");
                WebApp.println("	      </config-param>");
                WebApp.println("    </concrete-portlet>");
                WebApp.println(" ");
            }
            WebApp.println("  </concrete-portlet-app>");
            WebApp.println(" ");
            WebApp.println("</portlet-app-def>");
            WebApp.flush();

            // web.xml file
            entry = new ZipEntry("WEB-INF/web.xml");
            try
            {
                warZip.putNextEntry(entry);
            }
            catch (IOException e)
            {
                swp.PERR("Impossible to add a web entry in jar:" + e);
            }

            // Writing continues on the same writer, now into the web.xml entry.
            WebApp.println("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            WebApp.println("<!DOCTYPE web-app");
            WebApp.println("    PUBLIC \"-//Sun Microsystems, Inc.//DTD Web Application 2.2//EN\"");
            WebApp.println("           \"http://java.sun.com/j2ee/dtds/web-app_2.2.dtd\">");
            WebApp.println("   <web-app id=\"WebApp_" + servletId + "\">");
            WebApp.println("      <display-name>Tellenix Systemes Portlets</display-name>");
            WebApp.println(" ");

            if (wp_version_idx == V412_IDX)
            {
                WebApp.println("      <servlet id=\"Servlet_" + servletId + "\">");
                WebApp.println("         <servlet-name>" + servletId + "</servlet-name>");
                WebApp.println("         <servlet-class>" + swp.getGenerativePortletClass() + "</servlet-class>");
                WebApp.println("      </servlet>");
                WebApp.println(" ");
                WebApp.println("      <servlet-mapping id=\"ServletMapping_" + servletId + "\">");
                WebApp.println("         <servlet-name>" + servletId + "</servlet-name>");
                WebApp.println("         <url-pattern>/" + servletId + "/*</url-pattern>");
                WebApp.println("      </servlet-mapping>");
                WebApp.println(" ");
            } else
            {
                for (int w = 0; w < nbp; w++)
                {
                    WebApp.println("      <servlet id=\"Servlet_" + servletId + w + "\">");
                    WebApp.println("         <servlet-name>" + servletId + w + "</servlet-name>");
                    WebApp.println("         <servlet-class>" + swp.getGenerativePortletClass() + "</servlet-class>");
                    WebApp.println("      </servlet>");
                    WebApp.println(" ");
                }
                for (int w = 0; w < nbp; w++)
                {
                    WebApp.println("      <servlet-mapping id=\"ServletMapping_" + servletId + w + "\">");
                    WebApp.println("         <servlet-name>" + servletId + w + "</servlet-name>");
                    WebApp.println("         <url-pattern>/" + servletId + w + "/*</url-pattern>");
                    WebApp.println("      </servlet-mapping>");
                    WebApp.println(" ");
                }
            }

            WebApp.println("   </web-app>");

            // Closing the writer closes the zip stream and so finishes the archive; the file
            // stream is then closed as well.
            closeFile(swp, WebApp, warStream);
            swp.POUT("  -> done");

            return 0;
        }

        /**
         * Search a file in the list of path
         *
         * @param iConcatenation the previous value  with concatenation symbol (old jdk is not correct)
         * @param iDir the subdirectory
         * @param iName the name of the file with extension ex: foo.bar
         * @return the file is any or null
         */
        private static File searchFile(String iConcatenation, String iDir, String iName)
        {
            // Splits the list on the platform path separator and returns the first candidate
            // dir/iDir/iName that exists, or null if none does. Example on Windows with C:\a;C:\b:
            // C:\a\d\f.zip is tried before C:\b\d\f.zip.
            java.util.StringTokenizer token = new java.util.StringTokenizer(iConcatenation, File.pathSeparator);
            while (token.hasMoreTokens())
            {
                String curValue = token.nextToken();
                File f = new File(curValue + File.separator + iDir + File.separator + iName);
                if (f.exists()) return f;
            }

            return null;
        }

        /**
         * Copy Theme and Skin to the install dir (Bin or servernode)
         *
         * @param swp the parent
         * @param wpsc the server config
         * @param pathOutput path for the output file
         */
        private void copyThemesAndSkins(int wp_version_idx, CATWorkplaceServices swp, CATConfigWPSServer wpsc, String pathOutput)
        {

            // Check parameters
            int retCode = swp.createDirectory(pathOutput);
            // Copies the version's theme and skin zips from resources/WP/HTML on the runtime path
            // into pathOutput. They are renamed to the theme and skin path names that the install
            // scripts unpack. A missing theme stops before the skin is tried; a failed copy is
            // only reported, and the method goes on.
            if (retCode != 0)
                return;

            // The theme archive differs only between V50 and the 4.x versions; skins have one
            // archive per version.
            String vaultName = "ENOVIA_theme.zip";
            if (wp_version_idx == V50_IDX)
                vaultName = "ENOVIA_theme_5.zip";

            File themeSrc = searchFile(swp.getRTVPath(), "resources" + File.separator + "WP" + File.separator + "HTML", vaultName);
            if (themeSrc == null || !themeSrc.exists())
            {
                swp.POUT("  -> ERROR: " + vaultName + " not found");
                return;
            }
            // Copy
            try
            {
                // The target name is the theme path name plus .zip, which the install scripts
                // unpack as the first zip.
                CATUtilities.copyFile(themeSrc, new File( pathOutput + File.separator + CATWorkplaceProfile.themePath + ".zip") );
            }
            catch (IOException e)
            {
                swp.POUT("  -> ERROR while copying " + vaultName);
            }
        
            if (wp_version_idx == V412_IDX)
                vaultName = "ENOVIA_skin_4_1.zip";
            else if (wp_version_idx == V420_IDX)
                vaultName = "ENOVIA_skin_4_2.zip";
            else if (wp_version_idx == V50_IDX)
                vaultName = "ENOVIA_skin_5.zip";

                File skinSrc = searchFile( swp.getRTVPath(), "resources" + File.separator + "WP" + File.separator + "HTML", vaultName);
            if (skinSrc == null || !skinSrc.exists())
            {
                swp.POUT("  -> ERROR: " + vaultName + " not found");
                return;
            }
            // Copy
            try
            {
                CATUtilities.copyFile( skinSrc, new File( pathOutput + File.separator + CATWorkplaceProfile.skinPath + ".zip" ) );
            }
            catch (IOException e)
            {
                swp.POUT("  -> ERROR while copying " + vaultName);
            }

            swp.POUT("  -> done");
        }

        /**
         * Copy the Java lib into the output directory
         *
         */
        private void createInstallWizard(int wp_version_idx, CATWorkplaceServices swp, CATConfigWPSServer wpsc, String pathOutput)
        {
            // Check parameters
            int retCode = swp.createDirectory(pathOutput);
            // Copies the first CATJPortletRes.jar found under docs/javaserver of the runtime path
            // into pathOutput. The install scripts name it as AppDir\CATJPortletRes.jar on the
            // Java classpath. If no match is found, an error is reported and nothing is copied.
            if (retCode != 0)
                return;

            File[] resJar = CATUtilities.searchFiles(swp.getRTVPath(), File.separator + "docs" + File.separator + "javaserver", "CATJPortletRes.jar");

            if (resJar == null || resJar.Length == 0)
            {
                swp.PERR("No file in: " + swp.getRTVPath() + " ==> " + File.separator + "docs" + File.separator + "javaserver" + File.separator + "CATJPortletRes.jar");
                return;
            }
            // Copy
            File dest = new File(pathOutput + File.separator + "CATJPortletRes.jar");
            try
            {
                CATUtilities.copyFile(resJar[0], dest);
                swp.POUT("  -> done");
            }
            catch (IOException e)
            {
                swp.POUT("  -> KO: impossible to copy CATJPortletRes.jar");
            }
        }


        /**
         * Encode a string to be XML compliant
         *
         * @param iString The expression or plain string to encode
         * @return the string compliant with encoding XML
         */
        static String encodeToXML(String iString)
        {
            // Escapes the four characters that would break element text or double-quoted
            // attributes and copies everything else unchanged: A&B <x> becomes A&amp;B &lt;x&gt;.
            // Apostrophes are left as they are. A null input throws on Length, so callers must
            // pass a string.
            java.lang.StringBuffer buf = new java.lang.StringBuffer(iString.Length);
            for (int i = 0; i < iString.Length; i++)
            {
                switch (iString[i])
                {
                    case '"':
                        buf.append("&quot;");
                        break;
                    case '&':
                        buf.append("&amp;");
                        break;
                    case '>':
                        buf.append("&gt;");
                        break;
                    case '<':
                        buf.append("&lt;");
                        break;
                    default:
                        buf.append(iString[i]);
                        break;
                }
            }

            return buf.ToString();
        }

        /// <summary>
        /// Closes the writer first, then the stream, each only when non-null. Closing the writer
        /// first flushes its buffered text into the stream. Failures are reported through swp, not
        /// thrown.
        /// </summary>
        private void closeFile(CATWorkplaceServices swp, PrintWriter writer, FileOutputStream stream)
        {
            try
            {
                if (writer != null)
                    writer.close();
                if (stream != null)
                    stream.close();
            }
            catch (IOException e)
            {
                swp.PERR("while closing file:" + e);
            }
        }

        /**
         * Compute the Page identifier.
         * @param wp_version_idx 
         * @param page the page to be considered
         * @return String
         */
        private String getPageId(int wp_version_idx, CATPageProfile page) {
            // The version index does not change the id; page id 12 gives wps.PG_12.
            return "wps.PG_" + page.getId();
        }

        /**
         * Compute the Workplace identifier.
         * @param wp_version_idx 
         * @param wpp the workplace to be considered
         * @return String
         */
        private String getWorkplaceId(int wp_version_idx, CATWorkplaceProfile wpp) {
            // Uses the profile's standard id: id 3 gives wps.WP_3.
            return "wps.WP_" + wpp.getId(CATWorkplaceProfile.WP_STD_ID);
        }

        /// <summary>
        /// Converts every separator to this host's: a\b/c becomes a/b/c on a '/' host and a\b\c
        /// elsewhere.
        /// </summary>
        private String normalizePath(String iPath)
        {
            if (File.separatorChar == '/')
                return iPath.Replace('\\', '/');
            return iPath.Replace('/', '\\');
        }
    }
}
