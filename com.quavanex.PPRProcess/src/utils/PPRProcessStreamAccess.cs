/*
 * Supplies input streams for business objects by treating the BOuid string as a file name under a
 * resources directory. It searches for that file along the install path taken from the current
 * session. The process classes register this class by name with ProcessManager as its input stream
 * renderer.
 */
using System;
using com.quavanex.BOInterfaces.BODataInterfaces.type;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.corefoundation;
using com.quavanex.corefoundation.BODataInterfaces;
using com.quavanex.corefoundation.BODataProviderInterfaces;
using com.ms.vjsharp.cor;
using java.io;

namespace com.quavanex.PPRProcess.utils
{
	[JavaInterfaces("1;com/quavanex/corefoundation/BODataProviderInterfaces/BOInputStreamRenderer;")]
	public class PPRProcessStreamAccess : BOInputStreamRenderer
	{
		public PPRProcessStreamAccess() : base()
		{
		}

		[JavaThrownExceptions("1;com/quavanex/corefoundation/BODataInterfaces/BOIOException;")]
		public virtual InputStream getInputStream(BOuid uid)
		{
			// Yields null rather than throwing when the file is not found on the search path.
			return getFile(uid.getAsString());
		}

		[JavaThrownExceptions("1;com/quavanex/corefoundation/BODataInterfaces/BOIOException;")]
		private InputStream getFile(String _file)
		{

			String installPath = "";
			CATSession session = CATSession.getCurrentSession();
			if (session != null)
			{
				com.quavanex.catjsystem.catjsyenv.CATEnvironment env = session.getEnv();
				installPath = env.getValue("CATInstallPath", "\\");
		}
			// Without a session, or when the lookup yields an empty string, a fixed list of
			// fallback roots is searched instead.
			if (installPath.Length == 0)
				installPath = "E:\\users\\devuser\\ADELE\\devuser10wsad\\.\\intel_a;Q:\\portal9PreInt\\.\\intel_a;G:\\BSF\\.\\intel_a;";
			String separator = java.lang.System.getProperty("file.separator");
			// Example: uid "proc.xml" with '\' as separator becomes "\resources\proc.xml", which
			// CATUtilities.searchFile looks for along the install path.
			String resFile = separator + "resources" + separator + _file;
			File f = CATUtilities.searchFile(installPath, resFile);
			FileInputStream input = null;
			if (f != null)
			{
				try
				{
					input = new FileInputStream(f);
				}
				catch (FileNotFoundException e)
				{
					e.printStackTrace();
					throw new BOIOException(e.getMessage());
				}
			}
			if (input == null)
				java.lang.System.@out.println(">>>>>>>>>>>>>> file not found " + resFile + " in " + installPath);
			return input;
		}
	}
}
