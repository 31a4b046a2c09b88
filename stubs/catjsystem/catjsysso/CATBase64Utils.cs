// Stand-in for the host's Base64 helper: com.quavanex.catjsystem.catjsysso.CATBase64Utils over System.Convert.
namespace com.quavanex.catjsystem.catjsysso
{
    public class CATBase64Utils
    {
        public static string encode(sbyte[] iBytes) { return iBytes == null ? null : System.Convert.ToBase64String((byte[])(object)iBytes); }
        public static sbyte[] decode(string iText) { return iText == null ? null : (sbyte[])(object)System.Convert.FromBase64String(iText); }
    }
}
