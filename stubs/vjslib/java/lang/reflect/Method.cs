// Stand-in for the J# class library: java.lang.reflect.Method and Constructor over System.Reflection.
namespace java.lang.reflect
{
    public sealed class Method
    {
        private readonly global::System.Reflection.MethodInfo _m;
        internal Method(global::System.Reflection.MethodInfo m) { _m = m; }

        public string getName() => _m.Name;
        public Class getReturnType() => Class.FromType(_m.ReturnType);

        public Class[] getParameterTypes()
        {
            var ps = _m.GetParameters();
            var result = new Class[ps.Length];
            for (int i = 0; i < ps.Length; i++) result[i] = Class.FromType(ps[i].ParameterType);
            return result;
        }

        public object invoke(object target, object[] args)
        {
            if (target == null && !_m.IsStatic) throw new NullPointerException();
            // A target of the wrong type or a wrong argument count escapes as TargetException or
            // TargetParameterCountException, where Java throws IllegalArgumentException.
            try { return _m.Invoke(target, args); }
            catch (global::System.Reflection.TargetInvocationException e) { throw new InvocationTargetException(e.InnerException); }
            catch (global::System.ArgumentException e) { throw new IllegalArgumentException(e.Message); }
            catch (global::System.MethodAccessException e) { throw new IllegalAccessException(e.Message); }
        }
    }

    public sealed class Constructor
    {
        private readonly global::System.Reflection.ConstructorInfo _c;
        internal Constructor(global::System.Reflection.ConstructorInfo c) { _c = c; }

        public object newInstance(object[] args)
        {
            if (_c.DeclaringType.IsAbstract) throw new InstantiationException(_c.DeclaringType.FullName);
            // A wrong argument count escapes as TargetParameterCountException, where Java throws
            // IllegalArgumentException.
            try { return _c.Invoke(args); }
            catch (global::System.Reflection.TargetInvocationException e) { throw new InvocationTargetException(e.InnerException); }
            catch (global::System.ArgumentException e) { throw new IllegalArgumentException(e.Message); }
            catch (global::System.MethodAccessException e) { throw new IllegalAccessException(e.Message); }
        }
    }

    // A .NET exception that is no Throwable is handed on as a RuntimeException carrying it as InnerException.
    public class InvocationTargetException : Exception
    {
        private readonly Throwable _target;
        internal InvocationTargetException(global::System.Exception target)
            : base(null, target) { _target = target as Throwable ?? new RuntimeException(target.GetType().FullName + ": " + target.Message, target); }
        public Throwable getTargetException() => _target;
    }
}
