namespace com.quavanex.catjdialog.catjdgworkplace
{
	using System;
	using java.io;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	public class CATWorkplaceV5
	{
		/// <summary> Workplace definition for CATIA
		/// </summary>
		public CATWorkplaceV5()
		{
		}
		/// <summary> Generates a V5 workplace for each traced workplace profile.
		/// </summary>
		public virtual void generateV5Workplaces(CATWorkplaceServices swp)
		{
			bool isTraced = true;
			CATWorkplaceProfile[] v5wp_profile;
			String textLang, pathOutputV5;
			int i;
			
			/* retrieve workplace profile */
			v5wp_profile = swp.getWorkplaceProfile();
			if (v5wp_profile == null)
			{
				swp.PWAR("No workplace to be processed!!!");
				return ;
			}
			
			textLang = swp.getCurrentLanguage();
			pathOutputV5 = swp.getTempRepPath() + File.separator + "CATIA";
			
			if (textLang == null)
			{
				swp.PWAR("No current language!!!");
				return ;
			}
			
			swp.POUT(" ");
			swp.POUT("Workplaces generation for CATIA V5:");
			swp.POUT("-----------------------------------");
			
			/* process each workplace */
			for (i = 0; i < v5wp_profile.Length; i++)
			{
				if (v5wp_profile[i].ShowFlg == isTraced)
				{
					generateV5Workplace(swp, v5wp_profile[i], pathOutputV5);
				}
				
			}
		}
		
		
		/// <summary> Generates a V5 workplace</summary>
		private int generateV5Workplace(CATWorkplaceServices swp, CATWorkplaceProfile wpprof, String pathOutput)
		{
			int retVal;
			String wpId, wpTitle, textType;
			String pathOut;
			PrintWriter v5Out = null;
			FileOutputStream outStreamV5 = null;
			File outfile;
			int i, j;
			CATAppProfile[] miniApp_profile;
			int miniapp_num;
			String miniappDoc;
			
			/* Create the workplace directory */
			pathOut = pathOutput;
			retVal = swp.createDirectory(pathOut);
			
			if (retVal != 0)
				return 1;
			
			/* retrieve workplace title and name */
			wpTitle = wpprof.getName(CATWorkplaceProfile.WP_DIALOGNAME);
			swp.POUT("    Workplace " + wpTitle + " generation...");
			
			wpId = wpprof.getId(CATWorkplaceProfile.WP_STD_ID);
			
			outfile = new File(pathOut + File.separator + wpId + ".xwb");
			
			if (outfile.exists())
				outfile.delete();
			
			try
			{
				outStreamV5 = new FileOutputStream(outfile);
			}
			catch (IOException e)
			{
				swp.PERR("ERROR while creating V5 output file:" + e);
				return 1;
			}
			
			v5Out = new PrintWriter(outStreamV5);
			
			/* writes the xml header tag */
			v5Out.println("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
			
			/* the beginning of an jdk v5 workplace specification: */
			v5Out.println("<workbench>");
			v5Out.println("  <title>" + System.Security.SecurityElement.Escape(wpprof.getName(CATWorkplaceProfile.WP_DIALOGNAME)) + "</title>");
			
			/* Retrieves the mini-apps of the workplaces by page*/
			CATWorkplaceProfile[] wpProfiles = new CATWorkplaceProfile[1];
			wpProfiles[0] = wpprof;
			miniApp_profile = swp.getAppList(wpProfiles, CATPageProfile.ALL);
			if (miniApp_profile == null)
			{
				swp.PERR("No portlet in the current application!!!");
				v5Out.close();
				return 1;
			}
			miniapp_num = miniApp_profile.Length;
			
			/* retrieve the workplace pages */
			CATPageProfile[] pages = wpprof.getPages();
			if (pages == null)
			{
				swp.PWAR("No page in workplace " + wpprof.getId(CATWorkplaceProfile.WP_STD_ID));
				v5Out.close();
				return 1;
			}
			/* generate the toolbars */
			for (i = 0; i < pages.Length; i++)
			{
				/* retrieve the workplace mini-apps */
				CATAppInstanceProfile[] miniApps = swp.getAppInstances(pages[i], CATPageProfile.WITHOUT_GENERATIVE_APP);
				if (miniApps != null)
				{
					v5Out.println("  <toolbar>");
					v5Out.println("     <title>" + System.Security.SecurityElement.Escape(pages[i].getName()) + "</title>");
					textType = pages[i].getType();
					if(textType == null)
						textType = "";
					v5Out.println("     <type>" + textType + "</type>");
					v5Out.println("     <position>Right</position>");
					for (j = 0; j < miniApps.Length; j++)
					{
						CATAppProfile refApp = swp.getAppFromId(miniApps[j].RefAppId);
						v5Out.println("     <command_id>" + refApp.Id + "</command_id>");
						
					}
					v5Out.println("  </toolbar>");
				}
			}
			
			
			/* Writes the commands */
			v5Out.println("");
			v5Out.println("  <commands>");
			
			for (i = 0; i < miniapp_num; i++)
			{
				v5Out.println("       <mini_app>");
				v5Out.println("          <command_id>" + miniApp_profile[i].Id + "</command_id>");
				v5Out.println("          <command>" + miniApp_profile[i].Command + "</command>");
				
				if (StringImpl.compareTo(miniApp_profile[i].Native, "NO") == 0)
				{
					miniappDoc = miniApp_profile[i].Document;
					if (miniappDoc != null && StringImpl.compareTo(miniappDoc, "null") != 0)    // patch to remove null and void
						v5Out.println("          <document>" + miniApp_profile[i].Document + "</document>");
					v5Out.println("          <rooturl>" + miniApp_profile[i].URLRoot + "/xml</rooturl>");
					v5Out.println("          <port>" + miniApp_profile[i].Port + "</port>");
					v5Out.println("          <server>" + miniApp_profile[i].Server + "</server>");
				}
				else
					v5Out.println("          <module>" + miniApp_profile[i].Module + "</module>");
				
				v5Out.println("          <icon_n>" + miniApp_profile[i].IconN + "</icon_n>");
				v5Out.println("          <title>" + System.Security.SecurityElement.Escape(miniApp_profile[i].Title) + "</title>");
				v5Out.println("          <short_help>" + System.Security.SecurityElement.Escape(miniApp_profile[i].ShortHelp) + "</short_help>");
				v5Out.println("          <long_help>" + System.Security.SecurityElement.Escape(miniApp_profile[i].LongHelp) + "</long_help>");
				v5Out.println("          <native>" + miniApp_profile[i].Native + "</native>");
				v5Out.println("       </mini_app>");
			}
			
			v5Out.println("  </commands>");
			v5Out.println("");
			v5Out.println("</workbench>");
			
			try
			{
				v5Out.close();
				outStreamV5.close();
			}
			catch (IOException e)
			{
				swp.PERR("while closing file:" + e);
			}
			
			swp.POUT("  -> done: .xwb is available in " + pathOutput + File.separator + wpId + ".xwb");
			return 0;
		}
		
		/// <summary> Creates and returns a copy of this object.
		/// </summary>
		[JavaFlags(0x408004)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		/// <summary> Returns string representation.</summary>
		/// <returns> string representation of this object
		/// </returns>
		[JavaFlags(0x408001)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
