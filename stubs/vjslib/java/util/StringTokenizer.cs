// Stand-in for the J# class library: java.util.StringTokenizer.
namespace java.util
{
    public class StringTokenizer : Enumeration
    {
        private readonly string _str;
        private readonly string _delims;
        private int _pos;
        private object _current;

        public StringTokenizer(string str) : this(str, " \t\n\r\f") { }

        public StringTokenizer(string str, string delim)
        {
            if (str == null) throw new java.lang.NullPointerException();
            _str = str;
            // A null delimiter set acts as none, so the whole string is one token; Java's
            // StringTokenizer accepts null here but throws NullPointerException on later calls.
            _delims = delim ?? "";
        }

        private bool IsDelim(int i) { return _delims.IndexOf(_str[i]) >= 0; }

        private int SkipDelims(int i)
        {
            while (i < _str.Length && IsDelim(i)) i++;
            return i;
        }

        private int ScanToken(int i)
        {
            while (i < _str.Length && !IsDelim(i)) i++;
            return i;
        }

        public virtual bool hasMoreTokens() { return SkipDelims(_pos) < _str.Length; }

        public virtual string nextToken()
        {
            int start = SkipDelims(_pos);
            if (start >= _str.Length) throw new NoSuchElementException();
            _pos = ScanToken(start);
            return _str.Substring(start, _pos - start);
        }

        public virtual int countTokens()
        {
            int n = 0;
            for (int i = SkipDelims(_pos); i < _str.Length; i = SkipDelims(ScanToken(i))) n++;
            return n;
        }

        public virtual bool hasMoreElements() { return hasMoreTokens(); }
        public virtual object nextElement() { return nextToken(); }

        public bool MoveNext()
        {
            if (!hasMoreTokens()) return false;
            _current = nextToken();
            return true;
        }

        public object Current { get { return _current; } }
        public void Reset() { throw new System.NotSupportedException(); }
    }
}
