// Stand-in for the J# class library: the com.ms.vjsharp.cor attributes, which carry Java metadata only.
using System;

namespace com.ms.vjsharp.cor
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class JavaFlags : Attribute
    {
        public JavaFlags(int flags) { Flags = flags; }
        public int Flags { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class JavaThrownExceptions : Attribute
    {
        public JavaThrownExceptions(string exceptions) { Exceptions = new[] { exceptions }; }
        public JavaThrownExceptions(string[] exceptions) { Exceptions = exceptions; }
        public string[] Exceptions { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class JavaInterfaces : Attribute
    {
        public JavaInterfaces(string interfaces) { Interfaces = new[] { interfaces }; }
        public JavaInterfaces(string[] interfaces) { Interfaces = interfaces; }
        public string[] Interfaces { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class JavaInterface : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class InnerAttribute : Attribute
    {
    }
}
