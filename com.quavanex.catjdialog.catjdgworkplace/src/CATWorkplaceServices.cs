namespace com.quavanex.catjdialog.catjdgworkplace
{
	using System;
	using java.io;
	using com.quavanex.catjsystem;
	using com.quavanex.catjsystem.catjsyenv;
	using com.quavanex.catjsystem.catjsyxmlapp;
	
	/// <summary> Host of the workplace generators: reads the workplace definition file (applications,
	/// then workplaces with their pages), owns the output and runtime paths, prints the progress, and
	/// sizes the application instances of a page for its grid layout.
	/// </summary>
	public class CATWorkplaceServices : CATIDialogSizer
	{
		private String _tempRepPath;
		private String _rtvPath;
		private String _language;
		private CATWorkplaceProfile[] _workplaces;
		private java.util.Hashtable _apps = new java.util.Hashtable();
		
		/// <summary> Generates the V5 workbench files and the portal package of a definition file
		/// into a folder: main(definition file, output folder). The portal server configuration is
		/// read from the settings store and saved back, so a first run stores the defaults.
		/// </summary>
		public static void main(String[] args)
		{
			CATWorkplaceServices swp = new CATWorkplaceServices(args[0], args[1]);
			new CATWorkplaceV5().generateV5Workplaces(swp);
			CATWorkplaceWPS wps = new CATWorkplaceWPS(new CATSession(new CATEnvironment("portal.env")));
			wps.setWPSConfig(wps.getWPSConfig());
			wps.generateWPSWorkplaces(swp, 0);
		}
		
		/// <summary> Reads the definition: the root's Language and RTVPath (the runtime folder
		/// holding docs/javaserver and resources/WP/HTML, relative to the definition file), then its
		/// App and Workplace elements.
		/// </summary>
		public CATWorkplaceServices(String iDefinitionFile, String iTempRepPath)
		{
			_tempRepPath = iTempRepPath;
			File def = new File(iDefinitionFile);
			CATXmlDefaultNode root = (CATXmlDefaultNode) CATXMLNode.createNode(def);
			if (root == null)
			{
				PERR("Cannot read the workplace definition " + iDefinitionFile);
				return;
			}
			_language = root.getAttr("Language", null);
			_rtvPath = new File(new File(def.getAbsolutePath()).getParent(), root.getAttr("RTVPath", ".")).getPath();
			java.util.Vector wps = new java.util.Vector();
			for (java.util.Enumeration e = root.getChildren(); e.hasMoreElements(); )
			{
				CATXmlDefaultNode node = (CATXmlDefaultNode) e.nextElement();
				if (node.getTag() == "App")
				{
					CATAppProfile app = new CATAppProfile(node);
					_apps.put(app.Id, app);
				}
				else if (node.getTag() == "Workplace")
					wps.addElement(new CATWorkplaceProfile(node));
			}
			_workplaces = new CATWorkplaceProfile[wps.size()];
			wps.copyInto(_workplaces);
		}
		
		public static String getSettingsName()
		{
			return "CATWorkplace";
		}
		
		public virtual CATWorkplaceProfile[] getWorkplaceProfile()
		{
			return _workplaces;
		}
		
		public virtual String getCurrentLanguage()
		{
			return _language;
		}
		
		public virtual String getTempRepPath()
		{
			return _tempRepPath;
		}
		
		public virtual String getRTVPath()
		{
			return _rtvPath;
		}
		
		public virtual String getGenerativePortletClass()
		{
			return "com.quavanex.catjdialogwps.CATGenerativePortlet";
		}
		
		/// <summary> Creates the folder and its parents; 0 when it exists afterwards. </summary>
		public virtual int createDirectory(String iPath)
		{
			File dir = new File(iPath);
			if (dir.isDirectory() || dir.mkdirs())
				return 0;
			PERR("Cannot create the directory " + iPath);
			return 1;
		}
		
		/// <summary> The file relDir/name under the runtime folder iRoot, null without a root. </summary>
		public virtual File getFile(String iRoot, String iRelDir, String iName)
		{
			return iRoot == null ? null : new File(iRoot + File.separator + iRelDir + File.separator + iName);
		}
		
		/// <summary> The applications placed on the pages of the workplaces, each once, in the order
		/// of their first instance.
		/// </summary>
		public virtual CATAppProfile[] getAppList(CATWorkplaceProfile[] iWorkplaces, int iFilter)
		{
			java.util.Vector apps = new java.util.Vector();
			foreach (CATWorkplaceProfile wp in iWorkplaces)
				foreach (CATPageProfile page in wp.getPages())
				{
					CATAppInstanceProfile[] insts = getAppInstances(page, iFilter);
					if (insts != null)
						foreach (CATAppInstanceProfile inst in insts)
							if (!apps.contains(getAppFromId(inst.RefAppId)))
								apps.addElement(getAppFromId(inst.RefAppId));
				}
			CATAppProfile[] res = new CATAppProfile[apps.size()];
			apps.copyInto(res);
			return res;
		}
		
		/// <summary> The application instances of a page, without those of generative applications
		/// for CATPageProfile.WITHOUT_GENERATIVE_APP; null when none.
		/// </summary>
		public virtual CATAppInstanceProfile[] getAppInstances(CATPageProfile iPage, int iFilter)
		{
			java.util.Vector res = new java.util.Vector();
			foreach (CATAppInstanceProfile inst in iPage._instances)
				if (iFilter != CATPageProfile.WITHOUT_GENERATIVE_APP || !getAppFromId(inst.RefAppId)._generative)
					res.addElement(inst);
			if (res.size() == 0)
				return null;
			CATAppInstanceProfile[] insts = new CATAppInstanceProfile[res.size()];
			res.copyInto(insts);
			return insts;
		}
		
		public virtual CATAppProfile getAppFromId(String iId)
		{
			return (CATAppProfile) _apps.get(iId);
		}
		
		/// <summary> Gives each instance of the grid its share of the page width, in percent of
		/// the columns it spans.
		/// </summary>
		public virtual void adaptPortletWidth(CATGrid iGrid)
		{
			int total = 0;
			for (int c = iGrid.getFirstColumn(); c <= iGrid.getLastColumn(); c++)
				total += iGrid.getColumnWidth(c);
			for (int c = iGrid.getFirstColumn(); c <= iGrid.getLastColumn(); c++)
				for (int r = iGrid.getFirstRow(); r <= iGrid.getLastRow(); r++)
				{
					CATAppInstanceProfile inst = (CATAppInstanceProfile) iGrid.getComponent(c, r);
					if (inst == null || total == 0)
						continue;
					int width = 0;
					for (int i = inst.Layout._x; i < inst.Layout._x + inst.Layout._w; i++)
						width += iGrid.getColumnWidth(i);
					inst.WidthPercent = (100 * width / total) + "%";
				}
		}
		
		/// <summary> The pixel size of an application instance: its application's frame size. </summary>
		public virtual CATSize getSize(Object iDialog)
		{
			CATAppProfile app = getAppFromId(((CATAppInstanceProfile) iDialog).RefAppId);
			int w, h;
			Int32.TryParse(app.IframeWidth, out w);
			Int32.TryParse(app.IframeHeight, out h);
			return new CATSize(w, h);
		}
		
		public virtual void POUT(String iText)
		{
			Console.WriteLine(iText);
		}
		
		public virtual void PWAR(String iText)
		{
			Console.WriteLine("Warning: " + iText);
		}
		
		public virtual void PERR(String iText)
		{
			Console.Error.WriteLine("Error: " + iText);
		}
	}
}
