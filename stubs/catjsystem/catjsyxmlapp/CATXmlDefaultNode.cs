// Stand-in for the host's XML node: com.quavanex.catjsystem.catjsyxmlapp.CATXmlDefaultNode over a System.Xml.XmlElement.
namespace com.quavanex.catjsystem.catjsyxmlapp
{
    public class CATXmlDefaultNode : CATXMLNode
    {
        private readonly System.Xml.XmlElement _element;

        public CATXmlDefaultNode(System.Xml.XmlElement iElement) { _element = iElement; }

        public virtual string getTag() { return _element.Name; }

        public override string getAttr(string iName, string iDefault)
        {
            System.Xml.XmlAttribute a = _element.GetAttributeNode(iName);
            return a == null ? iDefault : a.Value;
        }

        public override void setAttr(string iName, string iValue) { _element.SetAttribute(iName, iValue); }

        // The child elements, in document order, as CATXmlDefaultNode.
        public virtual java.util.Enumeration getChildren()
        {
            java.util.Vector v = new java.util.Vector();
            foreach (System.Xml.XmlNode n in _element.ChildNodes)
                if (n is System.Xml.XmlElement e) v.addElement(new CATXmlDefaultNode(e));
            return v.elements();
        }
    }
}
