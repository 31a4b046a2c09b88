// Stand-in for the J# class library: the org.w3c.dom interfaces used by the code.
namespace org.w3c.dom
{
    public interface Node
    {
        string getNodeName();
        string getNodeValue();
        short getNodeType();
        NodeList getChildNodes();
        NamedNodeMap getAttributes();
    }

    public interface Element : Node
    {
        string getAttribute(string name);
        string getTagName();
    }

    public interface Attr : Node
    {
        string getName();
        string getValue();
    }

    public interface Document : Node
    {
        Element getDocumentElement();
    }

    public interface NodeList
    {
        int getLength();
        Node item(int index);
    }

    public interface NamedNodeMap
    {
        int getLength();
        Node item(int index);
        Node getNamedItem(string name);
    }
}
