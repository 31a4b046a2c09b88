// Stand-in for the J# class library: java.io.InputStreamReader over System.IO.StreamReader.
namespace java.io
{
    public class InputStreamReader : Reader
    {
        public InputStreamReader(InputStream input) : base(new System.IO.StreamReader(input.ToStream(), Charsets.Default, true)) { }
        public InputStreamReader(InputStream input, string charsetName) : base(new System.IO.StreamReader(input.ToStream(), Charsets.Get(charsetName), false)) { }
    }
}
