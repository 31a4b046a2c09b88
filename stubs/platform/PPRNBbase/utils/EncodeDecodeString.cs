// Stand-in for the platform's parameter-value escaping: com.quavanex.PPRNBbase.utils.EncodeDecodeString (percent-encoding).
namespace com.quavanex.PPRNBbase.utils
{
    public class EncodeDecodeString
    {
        public static string encode(string iText) { return System.Uri.EscapeDataString(iText); }
    }
}
