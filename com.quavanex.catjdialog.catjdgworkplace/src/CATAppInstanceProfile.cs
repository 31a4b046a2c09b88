using System;
using com.quavanex.catjsystem.catjsyxmlapp;

namespace com.quavanex.catjdialog.catjdgworkplace
{
	/// <summary> An application placed on a page: &lt;Instance App="id" Layout="x,y,w,h"/&gt;, the
	/// grid cell and span it covers.
	/// </summary>
	public class CATAppInstanceProfile
	{
		public String RefAppId;
		public GC Layout;
		public String WidthPercent;
		
		internal CATAppInstanceProfile(CATXmlDefaultNode iNode)
		{
			RefAppId = iNode.getAttr("App", null);
			String[] l = iNode.getAttr("Layout", "0,0,1,1").Split(',');
			Layout = new GC(Int32.Parse(l[0]), Int32.Parse(l[1]), Int32.Parse(l[2]), Int32.Parse(l[3]), GC.LEFT | GC.TOP, GC.FILL);
		}
	}
}
