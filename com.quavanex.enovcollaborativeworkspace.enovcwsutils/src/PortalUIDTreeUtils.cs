using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBbase.utils;

using com.quavanex.catjsystem;

using java.util;

namespace com.quavanex.enovcollaborativeworkspace.enovcwsutils
{
public class PortalUIDTreeUtils
{

    //--------------------------------------------------------------------------------------
    private static CATTrace _trace = new CATTrace("PortalUIDTreeUtils");
    //--------------------------------------------------------------------------------------


    /**
     * Build a PortalUID for a given Nuid and a given name
     *
     * @param iID the Nuid of the node
     * @param iName the name of the Node
     * @return a PortalUID
     */
    public static PortalUID buildNodeLeaf(string iID, string iName)
    {
        return buildNodeLeaf(iID,iName,false);
    }

    /**
     * Build a PortalUID for a given Nuid and a given name
     * @param iID the Nuid of the node
     * @param iName the name of the Node
     * @param iShared if the node is a shared node
     * @return a PortalUID
     */
    public static PortalUID buildNodeLeaf(string iID, string iName, bool iShared)
    {
        string uidS=null;

        StringTokenizer tokens= new StringTokenizer(iID,"?");

        // If the id already holds a '?' query part, the nickname is appended with '&'; otherwise
        // it opens the query with '?'.
        if (tokens.countTokens()>1)
            uidS=iID+"&Nickname="+EncodeDecodeString.encode(iName);
        else
            uidS=iID+"?Nickname="+EncodeDecodeString.encode(iName);

        // The shared flag is always added after the nickname, so '&' is correct here.
        if (iShared) uidS=uidS+"&SharedWS=1";

        return PortalUIDServices.convertToUID(uidS);
    }

    /**
     * calculate the real DSPUID
     * @param PUID portal representation
     * @return the real DSPUID encapsulated in the PortalUID
     */
    public static PortalUID extractRealPUID(PortalUID PUID)
    {
        // Returns null for a null input; otherwise a bare id carrying only the parameters not
        // added for display.
        PortalUID uidRetour=null;

        if (PUID!=null)
        {
        	Hashtable ht = PUID.extractParameters();
        	string bareId = PUID.toStringWithoutParameters();
        	uidRetour = PortalUID.getPortalUID(bareId);
	        if (ht != null)
	        {
	            Enumeration enumeration = ht.keys();
	
	            while (enumeration.hasMoreElements())
	            {
	                string key = (string) enumeration.nextElement();
	
	                // Drops the parameters used for display and workspace state; all other
	                // parameters are copied back onto the bare id.
	                if (!key.Equals("Nickname") &&
	                         !key.Equals("SharedWS") &&
	                         !key.Equals("Attached")&&
	                         !key.Equals("Extension")
	                        )
	                    uidRetour.addParameter(key, (string) ht.get(key));
	            }
	        }
        }
        return uidRetour;
    }
    

    /**
     * calculate the name of a object depending on it's language
     *
     *@param iName the name to resolve
     *@return the name of the id in the bscope language of the user
     */
    public static string calculateName(com.quavanex.catjsystem.CATSession iSession,string iName)
	{
		CATMessageCatalog pMessages = iSession.getMessageCatalog();
		string name = iName;
        // Only names of the form "Sys#package#key" are resolved; any other name is returned
        // unchanged.
        if(name!=null && name.StartsWith("Sys#", System.StringComparison.Ordinal))
        {
			string pkgAndKey= name.Substring(4);
			// The last '#' splits package from key, so "Sys#a#b#c" gives package "a#b" and key
			// "c".
			int pos = pkgAndKey.LastIndexOf('#');
			// With no second '#' the name is returned as given, prefix included.
			if(pos!=-1)
			{
                string pkgName = pkgAndKey.Substring(0,pos);
                string keyName = pkgAndKey.Substring(pos+1);
                name = pMessages.get(pkgName,keyName);
            }
                
        }

        return name;
	}
}
}
