// Stand-in for the host's XML reader: com.quavanex.catjsystem.CATXMLNode (XMLDlg/XMLWidget nodes over System.Xml).
namespace com.quavanex.catjsystem
{
    public abstract class CATXMLNode
    {
        public abstract string getAttr(string iName, string iDefault);
        public abstract void setAttr(string iName, string iValue);

        // The root element; a missing reader or bad XML raises java.io.IOException.
        public static CATXMLNode createNode(java.io.Reader iReader)
        {
            if (iReader == null) throw new java.io.IOException("no XML input");
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            try { doc.Load(iReader.ToTextReader()); }
            catch (System.Xml.XmlException e) { throw new java.io.IOException(e.Message); }
            return new catjsyxmlapp.CATXmlDefaultNode(doc.DocumentElement);
        }

        // The root element of the file, or null when it cannot be read or parsed.
        public static CATXMLNode createNode(java.io.File iFile)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(iFile.getPath());
                return new catjsyxmlapp.CATXmlDefaultNode(doc.DocumentElement);
            }
            catch (System.Exception) { return null; }
        }
    }
}
