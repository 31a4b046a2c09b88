using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjsystem ;

using java.io ;

using java.util;

namespace com.quavanex.enovcollaborativeworkspace.enovcwsutils
{
public class  ENOVPropertiesUtil {

    //--------------------------------------------------------------------------------------
    static private string url;
    static private string result;
    //--------------------------------------------------------------------------------------

    public static string getProperties(CATSession iSession, string NamePropertiesFile, string PropertiesSearch) {

       	CATEnvironment oENV = iSession.getEnv();
       if ( oENV != null ) {
        url = oENV.getValue("CATInstallPath", null);
  	
        File[] oResult = CATUtilities.searchFiles(url,"resources/properties", NamePropertiesFile);
        // Takes the first match only; with no match the value is missing.
        if (oResult.Length == 0)
            return null;
        url=oResult[0].getAbsolutePath();
       } //endif ( oENV != null )

	// A read failure gives a missing value.
	FileInputStream fis = null;
	try {
	    
	    // When the session has no environment, the path is the one resolved by the previous call.
	    fis = new FileInputStream(url);
	    Properties p = new Properties();

	    p.load(fis);  //load your properties file
	    result = p.getProperty(PropertiesSearch);
	    
	} catch (IOException) { result = null; }
	finally { if (fis != null) fis.close(); }

	return result;
	
    }
}
}
