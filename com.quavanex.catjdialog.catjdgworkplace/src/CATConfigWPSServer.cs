namespace com.quavanex.catjdialog.catjdgworkplace
{
	using System;
	
	/// <summary> The portal server configuration: server address, bin path and administrator, and
	/// the names of the package's folders and XML access files.
	/// </summary>
	public class CATConfigWPSServer
	{
		public String Server;
		public String UsrAdmin;
		public String PwdAdmin;
		public String AppDir;
		public String ThemeDir;
		public String ConfigBuilderXMLAccess;
		public String ConfigEraserXMLAccess;
		private String _binPath;
		
		public CATConfigWPSServer()
		{
			Server = "localhost:9081";
			_binPath = "/opt/WebSphere/PortalServer/bin";
			UsrAdmin = "wpsadmin";
			PwdAdmin = "wpsadmin";
			AppDir = "ENOVIA";
			ThemeDir = "themes";
			ConfigBuilderXMLAccess = "ENOVIA_Config.xml";
			ConfigEraserXMLAccess = "ENOVIA_Eraser.xml";
		}
		
		public virtual String getBinPath()
		{
			return _binPath;
		}
		
		public virtual void setBinPath(String iPath)
		{
			_binPath = iPath;
		}
	}
}
