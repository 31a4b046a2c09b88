// Stand-in for the J# class library: java.io.StringReader over System.IO.StringReader.
namespace java.io
{
    public class StringReader : Reader
    {
        public StringReader(string s) : base(new System.IO.StringReader(s)) { }
    }
}
