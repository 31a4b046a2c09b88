using System;

namespace com.quavanex.catjdialog.catjdgworkplace
{
    public partial class CATWorkplaceWPS
    {
        /// <summary>
        /// Lets everyone who may read the generated shell script run it; Windows has no such mode.
        /// </summary>
        private static void makeExecutable(String iPath)
        {
            if (!OperatingSystem.IsWindows())
                System.IO.File.SetUnixFileMode(iPath, System.IO.File.GetUnixFileMode(iPath) | System.IO.UnixFileMode.UserExecute | System.IO.UnixFileMode.GroupExecute | System.IO.UnixFileMode.OtherExecute);
        }
    }
}
