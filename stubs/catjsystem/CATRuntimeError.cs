// Stand-in for the host's unchecked error: com.quavanex.catjsystem.CATRuntimeError.
namespace com.quavanex.catjsystem
{
    public class CATRuntimeError : java.lang.RuntimeException
    {
        public CATRuntimeError(string iComponent, string iMessageClass, string iDetails)
            : base(iComponent + " - " + iMessageClass + ": " + iDetails) { }
    }
}
