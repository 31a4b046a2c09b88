// Stand-in for the host's profiler: com.quavanex.catjsystem.catjsyprofiler.CATCallTracker (object stickers and reflective listener calls).
namespace com.quavanex.catjsystem.catjsyprofiler
{
    public class CATCallTracker
    {
        private sealed class Sticker
        {
            internal readonly string _class;
            internal Sticker(object iObject) { _class = iObject == null ? null : iObject.GetType().FullName; }
        }

        public static object trackObject(CATSession iSession, object iObject) { return new Sticker(iObject); }

        // Calls iMethod(iSignature) on iTarget; Java reflection exceptions (InvocationTargetException, NoSuchMethodException, IllegalAccessException) come out.
        public static object trackCall(CATSession iSession, object iSource, string iLabel, object iTarget, string iMethod, java.lang.Class[] iSignature, object[] iArgs)
        {
            if (iTarget == null) throw new java.lang.NullPointerException(iLabel);
            long start = System.Environment.TickCount64;
            try { return java.lang.Class.FromType(iTarget.GetType()).getMethod(iMethod, iSignature).invoke(iTarget, iArgs); }
            finally { journal(iTarget, iMethod, System.Environment.TickCount64 - start); }
        }

        // Each timed call goes to the framework's callback journal, reached by class name, while it is active.
        private static void journal(object iTarget, string iMethod, long iTime)
        {
            System.Type journal = System.Type.GetType("com.quavanex.catjdialog.CATCallbackJournal, com.quavanex.catjdialog");
            if (journal != null && (bool)journal.GetMethod("isActivated").Invoke(null, null))
                journal.GetMethod("addStat").Invoke(null, new object[] { java.lang.Class.FromType(iTarget.GetType()).getName(), iMethod, iTime });
        }
    }
}
