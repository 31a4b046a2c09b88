// Stand-in for the J# class library: java.io.IOException and its subclasses used by the code.
namespace java.io
{
    public class IOException : java.lang.Exception
    {
        public IOException() { }
        public IOException(string s) : base(s) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string s) : base(s) { }
    }

    public class UnsupportedEncodingException : IOException
    {
        public UnsupportedEncodingException() { }
        public UnsupportedEncodingException(string s) : base(s) { }
    }
}
