/*
 * Saves a table of process lists keyed by type name to the XML file regpath/regname, and loads it
 * back. SaveActionRegistry writes one Type element per key, holding each process's toXML output.
 * LoadFromActionRegistry parses the same file and reads each PPR_Process through
 * PPRProcessServices.readProcess.
 */
using System;
namespace com.quavanex.PPRNPEWebSrvRegistry
{
	public partial class PPRProcessDataRegAccess
	{
		/// <summary>
		/// Writes the registry file regpath/regname: a Type element per type holding its processes.
		/// </summary>
		public static void SaveActionRegistry(java.util.Hashtable table)
		{
			java.io.PrintWriter w = new java.io.PrintWriter(new java.io.FileOutputStream(new java.io.File(regpath, regname)));
			// The writer is created before the try, so the finally block only closes a writer that
			// was opened.
			try
			{
				w.println("<PPR_Registry>");
				for (java.util.Enumeration e = table.keys(); e.hasMoreElements(); )
				{
					System.String type = (System.String)e.nextElement();
					java.util.Vector actions = (java.util.Vector)table.get(type);
					w.println("<Type name=\"" + type + "\" >");
					for (int i = 0; i < actions.size(); i++)
						w.print(((PPR_Process)actions.elementAt(i)).toXML());
					w.println("</Type>");
				}
				w.println("</PPR_Registry>");
			}
			finally
			{
				w.close();
			}
		}

		/// <summary>
		/// Adds each type of the registry file regpath/regname to the table with its processes,
		/// printing each one read.
		/// </summary>
		public static void LoadFromActionRegistry(java.util.Hashtable table)
		{
			org.w3c.dom.NodeList types = javax.xml.parsers.DocumentBuilderFactory.newInstance().newDocumentBuilder().parse(new java.io.File(regpath, regname)).getDocumentElement().getChildNodes();
			for (int i = 0; i < types.getLength(); i++)
			{
				// Text nodes and any other elements under the root fail this name test and are
				// skipped.
				if (!types.item(i).getNodeName().Equals("Type"))
					continue;
				System.String type = ((org.w3c.dom.Element)types.item(i)).getAttribute("name");
				java.util.Vector actions = new java.util.Vector();
				org.w3c.dom.NodeList prcs = types.item(i).getChildNodes();
				for (int j = 0; j < prcs.getLength(); j++)
				{
					if (!prcs.item(j).getNodeName().Equals("PPR_Process"))
						continue;
					PPR_Process prc = PPRProcessServices.readProcess(prcs.item(j));
					java.lang.System.@out.println(type + " " + prc);
					actions.addElement(prc);
				}
				// put replaces a list already held under this type, so a type named twice keeps
				// its last list.
				table.put(type, actions);
			}
		}
	}
}
