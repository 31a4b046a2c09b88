/*
 * Makes a 32-character lowercase hex identifier by MD5-hashing text built from the local host, the
 * current time in milliseconds, a random long and the Random object's text form. If MD5 is
 * unavailable or the local host cannot be resolved, the error is traced and null is returned.
 */
using java.util;
using java.security;
using java.net;
using com.quavanex.catjsystem;

namespace com.quavanex.enovcollaborativeworkspace.enovcwsutils
{
public class GUIDGenerator {
    private static CATTrace _trace = new CATTrace("GUIDGenerator");
    //--------------------------------------------------------------------------------------
    public static string generate() {
        MessageDigest hashEngine;
        Random       numberGenerator;
        string       hashedLocalNetAddress;
        sbyte[]      GUID;
        java.lang.StringBuffer GUIDString;
        int          hexPart;
        int          i;
        string       result;

        try {
            // Create MD5 Hash
            hashEngine = MessageDigest.getInstance("MD5");

            // Create Random object
            numberGenerator = new Random();

            // Hashed local IP address 

            hashedLocalNetAddress = InetAddress.getLocalHost().ToString()+java.lang.System.currentTimeMillis()+java.lang.Long.toString(numberGenerator.nextLong())+numberGenerator;

            hashEngine.update(com.ms.vjsharp.lang.StringImpl.getBytes(hashedLocalNetAddress)); 

            // Get hash result as a byte array
            GUID = hashEngine.digest();

            GUIDString = new java.lang.StringBuffer();
            for (i = 0; i < GUID.Length; i++) {
                // Masking turns the signed byte into 0 to 255, so -1 becomes 255 and prints as ff.
                hexPart = GUID[i] & 0xFF;
                // Values below 16 get a leading zero, so 10 prints as 0a and each of the 16 digest
                // bytes gives exactly two characters.
                if (hexPart < 16)  GUIDString.append("0");
                GUIDString.append(java.lang.Integer.toHexString(hexPart));
            }
            result = GUIDString.ToString();
        }
        catch (NoSuchAlgorithmException E1) {
            _trace.printStackTrace(E1);
            return null; 
        }
        catch (UnknownHostException E2) {
            _trace.printStackTrace(E2);
            return null;
        }
        return result;
    }
}
}
