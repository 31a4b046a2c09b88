/*
 * Turns the text returned by findOriginalService for a reflected method into the names of its
 * parameters, and prints each name to standard output as it is collected. The public static
 * strings and the file are class-wide state, so every caller shares them rather than each instance
 * holding its own.
 */
using System;
using System.IO;
namespace com.quavanex.PPRNPEWebSrvRegistry
{
	public partial class GenerateXMLforPPRServices
	{
		public static System.String interfacename;

		public static System.String servicename;

		public static System.String output;

		public static System.String interfacefilename;

		public static java.io.File file;

		public static System.String filecontent;

		private static System.String[] findOriginalServiceArgs(java.lang.reflect.Method tmethod)
		{
			System.String rest = GenerateXMLforPPRServices.findOriginalService(tmethod);
			java.util.Vector collectArgs = new java.util.Vector();
			// Each comma-terminated piece keeps only its last space-separated word, so for "(int
			// a, String b)" the loop yields "a" and leaves " String b)". A piece with no space
			// adds nothing.
			while (rest.IndexOf(",") >= 0)
			{
				System.String arg;
				arg = rest.Substring(0, rest.IndexOf(",")).Trim();
				rest = rest.Substring(rest.IndexOf(",") + 1);

				if (arg.IndexOf(" ") >= 0)
				{
					arg = arg.Substring(arg.LastIndexOf(" ")).Trim();
					collectArgs.addElement(arg);
				}
			}
			// The text after the last comma is cut at ')' to give the final name, "b" in that
			// example. If no ')' remains, that text is dropped.
			if (rest.IndexOf(")") >= 0)
			{
				System.String arg;
				arg = rest.Substring(0, rest.IndexOf(")")).Trim();
				if (arg.IndexOf(" ") >= 0)
				{
					arg = arg.Substring(arg.LastIndexOf(" ")).Trim();
					collectArgs.addElement(arg);
				}
			}

			int dim;
			dim = collectArgs.size();
			System.String[] args;
			args = new System.String[dim];
			for (int i = 0; i < args.Length; i++)
			{
				args[i] = (System.String)collectArgs.elementAt(i);
				System.Console.Out.WriteLine(args[i]);
			}
			return args;
		}

		public GenerateXMLforPPRServices()
		{
		}
	}
}
