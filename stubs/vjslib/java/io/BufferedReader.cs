// Stand-in for the J# class library: java.io.BufferedReader (readLine over any Reader).
namespace java.io
{
    public class BufferedReader : Reader
    {
        private readonly System.IO.TextReader _text;

        public BufferedReader(Reader input) : this(input.ToTextReader()) { }
        private BufferedReader(System.IO.TextReader text) : base(text) { _text = text; }

        // A line ends with \n, \r or \r\n; returns null at the end of the stream.
        public virtual string readLine()
        {
            try { return _text.ReadLine(); }
            catch (System.IO.IOException e) { throw new IOException(e.Message); }
        }
    }
}
