// Stand-in for the host's replay script writer: com.quavanex.catjsystem.catjsyscriptengine.CATScriptWriter (values to script literals).
namespace com.quavanex.catjsystem.catjsyscriptengine
{
    public class CATScriptWriter
    {
        private readonly java.util.Vector _classes = new java.util.Vector();

        // Notes a class the replay needs.
        public virtual void needClassForReplay(java.lang.Class iClass)
        {
            if (iClass != null && !_classes.contains(iClass)) _classes.addElement(iClass);
        }

        // A string as a double-quoted literal with \ " and control characters escaped; null gives "null".
        public static string serialize(string iString)
        {
            if (iString == null) return "null";
            System.Text.StringBuilder sb = new System.Text.StringBuilder("\"");
            foreach (char c in iString)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < 0x20 || c > 0x7e) sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.Append('"').ToString();
        }

        // Strings become literals, objects with toScript(CATScriptWriter) write themselves, others their text.
        public virtual string serializeObj(object iObject)
        {
            if (iObject == null) return "null";
            if (iObject is string s) return serialize(s);
            System.Reflection.MethodInfo m = iObject.GetType().GetMethod("toScript", new System.Type[] { typeof(CATScriptWriter) });
            if (m != null && m.ReturnType == typeof(string)) return (string)m.Invoke(iObject, new object[] { this });
            return iObject.ToString();
        }
    }
}
