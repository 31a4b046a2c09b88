// Stand-in for the J# class library: java.lang.System over System.Console and System.Environment.
namespace java.lang
{
    public static class System
    {
        public static readonly PrintStream @out = new PrintStream(false);
        public static readonly PrintStream err = new PrintStream(true);

        public static long currentTimeMillis() => global::System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
        {
            if (src == null || dest == null) throw new NullPointerException();
            global::System.Array.Copy((global::System.Array)src, srcPos, (global::System.Array)dest, destPos, length);
        }

        public static string getProperty(string key)
        {
            if (key == "file.separator") return global::System.IO.Path.DirectorySeparatorChar.ToString();
            // Other keys read environment variables, so Java properties such as line.separator or
            // user.dir give null unless a variable of that name exists.
            return global::System.Environment.GetEnvironmentVariable(key);
        }

        public sealed class PrintStream
        {
            private readonly bool _error;
            internal PrintStream(bool error) { _error = error; }
            public void println(object x) => (_error ? global::System.Console.Error : global::System.Console.Out).WriteLine(x == null ? "null" : x is bool b ? (b ? "true" : "false") : x.ToString());
        }
    }
}
