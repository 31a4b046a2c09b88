/*
 * Turns a Base64 text BLOB into a byte stream by handing the decoded bytes to unzipIt, either
 * after two nested Base64 decodes or after one.
 */
using java.io;
using com.quavanex.catjsystem.catjsysso;
using com.quavanex.catjsystem;

namespace com.quavanex.enovcollaborativeworkspace.enovcwsutils
{
public partial class ENOVBLOBUtil
{

    private static CATTrace _trace = new CATTrace("ENOVBLOBUtil");
    private static bool debug;
    
    /// <summary>
    /// debug is static, so each construction sets it for every instance.
    /// </summary>
    public ENOVBLOBUtil(bool iDebug) {
	debug = iDebug;
    }

    public virtual ByteArrayInputStream Decode_in_FileInputStream(string StringBLOB){
    	
    	
    	sbyte[] buf = CATBase64Utils.decode(StringBLOB);
    	// The first decode yields Base64 text, which is decoded again below.
    	string innerBLOB = com.ms.vjsharp.lang.StringImpl.createString(buf);
    	sbyte[] zipBuf = CATBase64Utils.decode(innerBLOB);

	return unzipIt(zipBuf);
	
    }
    
    
    public virtual ByteArrayInputStream Decode_in_FileInputStream1Time(string StringBLOB){
    	
    	
    	sbyte[] buf = CATBase64Utils.decode(StringBLOB);
    	

	return unzipIt(buf);
	
    }
}
}
