namespace com.quavanex.catjdialog.catjdgworkplace
{
	using System;
	using com.quavanex.catjsystem.catjsyxmlapp;
	
	/// <summary> An application of the definition file: &lt;App&gt; with an attribute per field. A
	/// native application (Native="YES") is a V5 module; a generative one (Generative="YES") only
	/// lives in the portal and stays off the V5 toolbars.
	/// </summary>
	public class CATAppProfile
	{
		public String Id, Command, Document, URLRoot, Port, Server, Module, IconN, IframeWidth, IframeHeight;
		public String Native = "NO";
		public String Title = "", ShortHelp = "", LongHelp = "", Keywords = "";
		internal bool _generative;
		
		internal CATAppProfile(CATXmlDefaultNode iNode)
		{
			foreach (System.Reflection.FieldInfo f in typeof(CATAppProfile).GetFields())
				f.SetValue(this, iNode.getAttr(f.Name, (String) f.GetValue(this)));
			_generative = iNode.getAttr("Generative", "NO") == "YES";
		}
	}
}
