// Stand-in for the platform's id/label list services: com.quavanex.PPRNBbase.utils.PPRNLSStringServices.
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.interfaces;

namespace com.quavanex.PPRNBbase.utils
{
    public static class PPRNLSStringServices
    {
        // The labels, in order (the flag, false in every caller, is not read).
        public static string[] convertToString(CATSession iSession, PPRNLSStringArrayIF iArray, bool iFlag)
        {
            return iArray == null ? new string[0] : iArray.getLabels();
        }

        // The label of an internal value; null when it is not listed.
        public static string getNLSName(CATSession iSession, PPRNLSStringArrayIF iArray, string iInternalName)
        {
            int k = iArray == null ? -1 : System.Array.IndexOf(iArray.getIds(), iInternalName);
            return k < 0 ? null : iArray.getLabels()[k];
        }
    }
}
