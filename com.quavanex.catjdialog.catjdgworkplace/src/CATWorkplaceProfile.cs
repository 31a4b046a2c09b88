namespace com.quavanex.catjdialog.catjdgworkplace
{
	using System;
	using com.quavanex.catjsystem.catjsyxmlapp;
	
	/// <summary> A workplace of the definition file: &lt;Workplace Id Name Show Skin Theme&gt; with its
	/// &lt;Page&gt; elements.
	/// </summary>
	public class CATWorkplaceProfile
	{
		public const int WP_DIALOGNAME = 0;
		public const int WP_STD_ID = 0;
		/// <summary> Base names of the theme and skin archives and of the folders they are unpacked into. </summary>
		public static String themePath = "ENOVIATheme";
		public static String skinPath = "ENOVIASkin";
		
		public bool ShowFlg;
		private String[] _names;
		private String[] _ids;
		private String _skinRef;
		private String _themeRef;
		private CATPageProfile[] _pages;
		
		internal CATWorkplaceProfile(CATXmlDefaultNode iNode)
		{
			_names = new String[] { iNode.getAttr("Name", null) };
			_ids = new String[] { iNode.getAttr("Id", null) };
			ShowFlg = iNode.getAttr("Show", "true") == "true";
			_skinRef = iNode.getAttr("Skin", skinPath);
			_themeRef = iNode.getAttr("Theme", themePath);
			java.util.Vector pages = new java.util.Vector();
			for (java.util.Enumeration e = iNode.getChildren(); e.hasMoreElements(); )
				pages.addElement(new CATPageProfile((CATXmlDefaultNode) e.nextElement()));
			_pages = new CATPageProfile[pages.size()];
			pages.copyInto(_pages);
		}
		
		public virtual String getName(int iKind)
		{
			return _names[iKind];
		}
		
		public virtual String getId(int iKind)
		{
			return _ids[iKind];
		}
		
		public virtual CATPageProfile[] getPages()
		{
			return _pages;
		}
		
		public virtual String getSkinRef(String iLanguage)
		{
			return _skinRef;
		}
		
		public virtual String getThemeRef(String iLanguage)
		{
			return _themeRef;
		}
		
		public virtual String getSkinPath()
		{
			return skinPath;
		}
		
		public virtual String getThemePath()
		{
			return themePath;
		}
	}
}
