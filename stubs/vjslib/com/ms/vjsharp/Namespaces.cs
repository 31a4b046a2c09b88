// Stand-in for the J# class library: the com.ms.vjsharp.cor.abcCom and com.ms.vjsharp.lang.abcVjsharpLang namespaces, imported by the code but with no member used.
namespace com.ms.vjsharp.cor.abcCom
{
    internal static class NamespaceMarker { }
}

namespace com.ms.vjsharp.lang.abcVjsharpLang
{
    internal static class NamespaceMarker { }
}
