/*
 * Builds throwaway test fixtures: a uniquely named install folder under the temp path, filled with
 * files written relative to it, plus sessions whose environment sets CATInstallPath to it. A local
 * SMTP server process is started on a free port, polled until it accepts connections, read back
 * from its maildir, and killed on disposal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;

namespace Tests001
{
    /// <summary> An install folder under a temporary folder holding the given files, and a session on it. </summary>
    public class TestInstall
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "enov-" + Guid.NewGuid().ToString("N"));

        public TestInstall(params (string Path, string Text)[] iFiles)
        {
            Directory.CreateDirectory(Dir);
            foreach (var f in iFiles) Write(f.Path, f.Text);
        }

        public void Write(string iPath, string iText)
        {
            string file = Path.Combine(Dir, iPath);
            // Creates any subfolders named in iPath, so a nested path such as "a/b.txt" can be
            // written in one call.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, iText);
        }

        public CATSession Session(string iInstallPath = null)
        {
            // A null iInstallPath falls back to Dir, so a test can point the session at another
            // folder when it needs to.
            return new CATSession(new CATEnvironment(new Dictionary<string, string> { { "CATInstallPath", iInstallPath ?? Dir } }));
        }
    }

    /// <summary> Debian's aiosmtpd on a free loopback port for at most a minute, storing what it receives in a maildir. </summary>
    public sealed class SmtpServer : IDisposable
    {
        public readonly int Port;
        private readonly string _mailDir;
        private readonly Process _process;

        public SmtpServer(string iDir)
        {
            // Binding port 0 makes the OS choose a free port, and the listener is stopped at once
            // so aiosmtpd can bind that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            _mailDir = Path.Combine(iDir, "maildir");
            _process = Process.Start("/usr/bin/timeout", "60 /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:" + Port + " -c aiosmtpd.handlers.Mailbox " + _mailDir);
            // Tries to connect every 100 ms. Once i reaches 100 the filter fails and the
            // SocketException escapes, and a process that has already exited fails early with its
            // exit code.
            for (int i = 0; ; i++)
                try { new TcpClient("127.0.0.1", Port).Dispose(); break; }
                catch (SocketException) when (i < 100) { if (_process.HasExited) throw new Exception("aiosmtpd exited with " + _process.ExitCode); System.Threading.Thread.Sleep(100); }
        }

        public string[] Messages() { return Directory.GetFiles(Path.Combine(_mailDir, "new")).Select(File.ReadAllText).ToArray(); }

        public void Dispose()
        {
            // Kills the whole process tree, both timeout and its python child, then waits for it
            // to exit before returning.
            _process.Kill(true);
            _process.WaitForExit();
        }
    }
}
