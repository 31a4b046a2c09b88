using System;
namespace com.quavanex.PPRNPEWebSrvRegistry
{
	public partial class PPRProcessServices
	{
		/// <summary>
		/// Reads the PPR_Process element of each file in path whose name starts with prefix, and
		/// prints each process read.
		/// </summary>
		private static PPR_Process[] listProcess(System.String path, System.String prefix)
		{
			java.util.Vector found = new java.util.Vector();
			System.String[] names = new java.io.File(path).list();
			javax.xml.parsers.DocumentBuilder builder = javax.xml.parsers.DocumentBuilderFactory.newInstance().newDocumentBuilder();
			for (int i = 0; i < names.Length; i++)
			{
				if (!names[i].StartsWith(prefix))
					continue;
				org.w3c.dom.Node node = item(builder.parse(new java.io.File(path, names[i])), "PPR_Process");
				if (node != null)
				{
					PPR_Process prc = readProcess(node);
					java.lang.System.@out.println(prc);
					found.addElement(prc);
				}
			}
			PPR_Process[] prcs = new PPR_Process[found.size()];
			found.copyInto(prcs);
			return prcs;
		}

		/// <summary>
		/// A PPR_Process element with its attributes, single-step when it has exactly one monostep child.
		/// </summary>
		internal static PPR_Process readProcess(org.w3c.dom.Node node)
		{
			if (!unique(node, "monostep"))
				return new PPR_Process(value(node, "name"), value(node, "id"), value(node, "alias"), value(node, "description"));
			org.w3c.dom.Node step = item(node, "monostep");
			return new PPR_Process(value(node, "name"), value(node, "id"), value(node, "alias"), value(node, "description"), value(step, "stepname"), value(step, "inputname"), value(step, "inputtype"));
		}
	}
}
