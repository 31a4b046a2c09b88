// Stand-in for the J# class library: org.w3c.dom nodes implemented over System.Xml.
namespace org.w3c.dom
{
    internal class XmlDomNode : Node
    {
        internal readonly System.Xml.XmlNode Xml;

        protected XmlDomNode(System.Xml.XmlNode xml) { Xml = xml; }

        internal static Node Wrap(System.Xml.XmlNode xml)
        {
            switch (xml)
            {
                case null: return null;
                case System.Xml.XmlDocument d: return new XmlDomDocument(d);
                case System.Xml.XmlElement e: return new XmlDomElement(e);
                case System.Xml.XmlAttribute a: return new XmlDomAttr(a);
                default: return new XmlDomNode(xml);
            }
        }

        private bool IsWhitespace { get { return Xml is System.Xml.XmlWhitespace || Xml is System.Xml.XmlSignificantWhitespace; } }

        public string getNodeName() { return IsWhitespace ? "#text" : Xml.Name; }

        public string getNodeValue()
        {
            return Xml is System.Xml.XmlElement || Xml is System.Xml.XmlDocument ? null : Xml.Value;
        }

        public short getNodeType() { return IsWhitespace ? (short)3 : (short)Xml.NodeType; }

        public NodeList getChildNodes() { return new XmlDomList(Xml.ChildNodes); }

        public NamedNodeMap getAttributes() { return Xml.Attributes == null ? null : new XmlDomList(Xml.Attributes); }

        /// <summary>
        /// Wrap builds a new wrapper on every call, so one System.Xml node can come back as
        /// different objects; equality and hash code therefore go by the wrapped node and not by
        /// the wrapper.
        /// </summary>
        public override bool Equals(object obj) { return obj is XmlDomNode n && n.Xml == Xml; }
        public override int GetHashCode() { return Xml.GetHashCode(); }
        public override string ToString() { return "[" + Xml.Name + ": " + getNodeValue() + "]"; }
    }

    internal sealed class XmlDomElement : XmlDomNode, Element
    {
        public XmlDomElement(System.Xml.XmlElement xml) : base(xml) { }
        public string getAttribute(string name) { return ((System.Xml.XmlElement)Xml).GetAttribute(name); }
        public string getTagName() { return Xml.Name; }
    }

    internal sealed class XmlDomAttr : XmlDomNode, Attr
    {
        public XmlDomAttr(System.Xml.XmlAttribute xml) : base(xml) { }
        public string getName() { return Xml.Name; }
        public string getValue() { return Xml.Value; }
    }

    internal sealed class XmlDomDocument : XmlDomNode, Document
    {
        public XmlDomDocument(System.Xml.XmlDocument xml) : base(xml) { }
        public Element getDocumentElement() { return (Element)Wrap(((System.Xml.XmlDocument)Xml).DocumentElement); }
    }

    internal sealed class XmlDomList : NodeList, NamedNodeMap
    {
        private readonly System.Xml.XmlNodeList _list;
        private readonly System.Xml.XmlNamedNodeMap _map;

        public XmlDomList(System.Xml.XmlNodeList list) { _list = list; }
        public XmlDomList(System.Xml.XmlNamedNodeMap map) { _map = map; }

        public int getLength() { return _list != null ? _list.Count : _map.Count; }
        public Node item(int index) { return XmlDomNode.Wrap(_list != null ? _list.Item(index) : _map.Item(index)); }
        public Node getNamedItem(string name) { return XmlDomNode.Wrap(_map.GetNamedItem(name)); }
    }
}
