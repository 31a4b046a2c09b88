// Stand-in for the J# class library: java.util.NoSuchElementException.
namespace java.util
{
    public class NoSuchElementException : java.lang.RuntimeException
    {
        public NoSuchElementException() { }
        public NoSuchElementException(string s) : base(s) { }
    }
}
