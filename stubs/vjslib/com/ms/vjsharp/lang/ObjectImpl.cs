// Stand-in for the J# class library: com.ms.vjsharp.lang.ObjectImpl, the java.lang.Object methods for System.Object.
namespace com.ms.vjsharp.lang
{
    public static class ObjectImpl
    {
        private static readonly System.Reflection.MethodInfo _memberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        public static java.lang.Class getClass(object o)
        {
            if (o == null) throw new java.lang.NullPointerException();
            return java.lang.Class.FromType(o.GetType());
        }

        public static object clone(object o)
        {
            if (o == null) throw new java.lang.NullPointerException();
            if (o is System.Array a) return a.Clone();
            if (!(o is java.lang.Cloneable)) throw new java.lang.CloneNotSupportedException(o.GetType().FullName);
            return _memberwiseClone.Invoke(o, null);
        }

        public static string jloToString(object o) => getClass(o).getName() + "@" + java.lang.Integer.toHexString(o.GetHashCode());
    }
}
