// Stand-in for the J# class library: java.lang.Throwable and the java.lang exceptions, over System.Exception.
namespace java.lang
{
    public class Throwable : global::System.Exception
    {
        private readonly string _message;
        public Throwable() { }
        public Throwable(string message) : base(message) { _message = message; }
        internal Throwable(string message, global::System.Exception inner) : base(message, inner) { _message = message; }
        public virtual string getMessage() => _message;
        /// <summary>
        /// Nested types show the .NET + separator here, where Java's names use $.
        /// </summary>
        public virtual string toString() => GetType().FullName + (getMessage() != null ? ": " + getMessage() : "");
        public override string ToString() => toString();
        /// <summary>
        /// StackTrace stays null until the exception is thrown, so one that was never thrown prints
        /// no frames, while Java records its frames when it is constructed.
        /// </summary>
        public virtual void printStackTrace() => System.err.println(toString() + global::System.Environment.NewLine + StackTrace);
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        internal Exception(string message, global::System.Exception inner) : base(message, inner) { }
    }

    public class Error : Throwable
    {
        public Error() { }
        public Error(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        internal RuntimeException(string message, global::System.Exception inner) : base(message, inner) { }
    }

    public class ClassNotFoundException : Exception
    {
        public ClassNotFoundException() { }
        public ClassNotFoundException(string message) : base(message) { }
    }

    public class NoSuchMethodException : Exception
    {
        public NoSuchMethodException() { }
        public NoSuchMethodException(string message) : base(message) { }
    }

    public class IllegalAccessException : Exception
    {
        public IllegalAccessException() { }
        public IllegalAccessException(string message) : base(message) { }
    }

    public class InstantiationException : Exception
    {
        public InstantiationException() { }
        public InstantiationException(string message) : base(message) { }
    }

    public class CloneNotSupportedException : Exception
    {
        public CloneNotSupportedException() { }
        public CloneNotSupportedException(string message) : base(message) { }
    }

    public class NegativeArraySizeException : RuntimeException
    {
        public NegativeArraySizeException() { }
        public NegativeArraySizeException(string message) : base(message) { }
    }

    public class NumberFormatException : RuntimeException
    {
        public NumberFormatException() { }
        public NumberFormatException(string message) : base(message) { }
    }

    public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
        public NullPointerException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }
}
