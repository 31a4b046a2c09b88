// Stand-in for the J# class library: org.xml.sax.SAXException (malformed XML).
namespace org.xml.sax
{
    public class SAXException : java.lang.Exception
    {
        public SAXException() { }
        public SAXException(string message) : base(message) { }
    }
}
