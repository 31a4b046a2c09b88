// Stand-in for the J# class library: javax.xml.parsers.DocumentBuilder(Factory), parsing into org.w3c.dom over System.Xml.
namespace javax.xml.parsers
{
    public class DocumentBuilderFactory
    {
        public static DocumentBuilderFactory newInstance() { return new DocumentBuilderFactory(); }

        public virtual DocumentBuilder newDocumentBuilder() { return new DocumentBuilder(); }
    }

    public class DocumentBuilder
    {
        public virtual org.w3c.dom.Document parse(java.io.File f)
        {
            java.io.InputStream input = new java.io.FileInputStream(f);
            try { return parse(input); }
            finally { input.close(); }
        }

        /// <summary>
        /// The string is opened as a file path, whereas Java's parse(String) takes a URI such as a
        /// file: or http: address.
        /// </summary>
        public virtual org.w3c.dom.Document parse(string uri) { return parse(new java.io.File(uri)); }

        public virtual org.w3c.dom.Document parse(java.io.InputStream input)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.PreserveWhitespace = true;
            try
            {
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(input.ToStream(),
                    new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Ignore, XmlResolver = null, CloseInput = false }))
                    doc.Load(reader);
            }
            catch (System.Xml.XmlException e) { throw new org.xml.sax.SAXException(e.Message); }
            catch (System.IO.IOException e) { throw new java.io.IOException(e.Message); }
            return (org.w3c.dom.Document)org.w3c.dom.XmlDomNode.Wrap(doc);
        }
    }
}
