// Stand-in for the J# class library: java.text.ParseException.
namespace java.text
{
    public class ParseException : java.lang.Exception
    {
        public ParseException(string message, int errorOffset) : base(message) { }
    }
}
