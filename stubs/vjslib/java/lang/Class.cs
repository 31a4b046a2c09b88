// Stand-in for the J# class library: java.lang.Class over System.Type, with Java reflection exceptions.
using java.lang.reflect;

namespace java.lang
{
    public sealed class Class
    {
        private static readonly global::System.Collections.Concurrent.ConcurrentDictionary<global::System.Type, Class> _cache = new();
        private readonly global::System.Type _type;
        private Class(global::System.Type type) { _type = type; }

        public static Class FromType(global::System.Type type) => type == null ? null : _cache.GetOrAdd(type, t => new Class(t));
        public global::System.Type ToType() => _type;
        public static implicit operator global::System.Type(Class c) => c?._type;
        public static implicit operator Class(global::System.Type t) => FromType(t);

        public static Class forName(string name)
        {
            // A null name gives ClassNotFoundException rather than Java's NullPointerException,
            // and unlike Java's forName no static initializer runs.
            global::System.Type t = FindType(name) ?? FindType(name?.Replace('$', '+'));
            if (t == null) throw new ClassNotFoundException(name);
            return FromType(t);
        }

        private static global::System.Type FindType(string name)
        {
            if (name == null) return null;
            global::System.Type t = global::System.Type.GetType(name);
            if (t != null) return t;
            var assemblies = global::System.AppDomain.CurrentDomain.GetAssemblies();
            foreach (var a in assemblies)
                if ((t = a.GetType(name)) != null) return t;
            foreach (var a in assemblies)
                foreach (var r in a.GetReferencedAssemblies())
                {
                    global::System.Reflection.Assembly loaded;
                    try { loaded = global::System.Reflection.Assembly.Load(r); } catch (global::System.Exception) { continue; }
                    if ((t = loaded.GetType(name)) != null) return t;
                }
            return null;
        }

        public string getName() => _type.FullName.Replace('+', '$');
        public override string ToString() => (_type.IsInterface ? "interface " : "class ") + getName();

        public Method[] getMethods()
        {
            // Inherited public static methods are missing without FlattenHierarchy, while Java's
            // getMethods includes those of superclasses.
            var ms = _type.GetMethods(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Static);
            var result = new Method[ms.Length];
            for (int i = 0; i < ms.Length; i++) result[i] = new Method(ms[i]);
            return result;
        }

        public Method getMethod(string name, Class[] parameterTypes)
        {
            var m = _type.GetMethod(name, global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Static,
                null, ToTypes(parameterTypes), null);
            if (m == null) throw new NoSuchMethodException(getName() + "." + name);
            return new Method(m);
        }

        // Java: the nullary constructor's own exceptions pass through unwrapped.
        public object newInstance()
        {
            if (_type.IsAbstract || _type.IsInterface) throw new InstantiationException(getName());
            var c = _type.GetConstructor(global::System.Type.EmptyTypes);
            // Only public constructors are found, so a private nullary one gives
            // InstantiationException, not Java's IllegalAccessException.
            if (c == null) throw new InstantiationException(getName());
            try { return c.Invoke(null); }
            catch (global::System.Reflection.TargetInvocationException e)
            {
                global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public Constructor getConstructor(Class[] parameterTypes)
        {
            var c = _type.GetConstructor(ToTypes(parameterTypes));
            if (c == null) throw new NoSuchMethodException(getName() + ".<init>");
            return new Constructor(c);
        }

        internal static global::System.Type[] ToTypes(Class[] classes)
        {
            if (classes == null) return global::System.Type.EmptyTypes;
            var types = new global::System.Type[classes.Length];
            for (int i = 0; i < classes.Length; i++) types[i] = classes[i]._type;
            return types;
        }
    }
}
