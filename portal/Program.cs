// The start: builds the host stand-in and runs a command, replays an ODT script, or runs a class's J# main.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: portal <Command> [<Document>] | portal --replay <script> | portal --main <class> [<arg>...]");
            return 2;
        }
        // The script to replay and the one to record are taken relative to the caller's folder.
        string script = args[0] == "--replay" ? Path.GetFullPath(args[1]) : null;
        if (Environment.GetEnvironmentVariable("ADL_ODT_OUT") is string odt) Environment.SetEnvironmentVariable("ADL_ODT_OUT", Path.GetFullPath(odt));
        // Relative paths in portal.env are relative to this folder.
        Environment.CurrentDirectory = typeof(Program).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "PortalDirectory").Value;
        foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            try { Assembly.LoadFrom(file); } catch (BadImageFormatException) { }
        if (args[0] == "--main")
        {
            java.lang.Class.forName(args[1]).ToType().GetMethod("main").Invoke(null, new object[] { args.Skip(2).ToArray() });
            return 0;
        }
        if (script != null)
            return PortalHost.RequestLoop.replay(new com.quavanex.catjsystem.catjsyenv.CATEnvironment("portal.env"), script, Console.Out);
        var loop = new PortalHost.RequestLoop(new com.quavanex.catjsystem.catjsyenv.CATEnvironment("portal.env"));
        loop.run(args[0], args.Length > 1 ? args[1] : null, Console.In, Console.Out);
        return 0;
    }
}
