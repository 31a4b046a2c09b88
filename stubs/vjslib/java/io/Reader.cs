// Stand-in for the J# class library: java.io.Reader, optionally over a System.IO.TextReader.
namespace java.io
{
    public abstract class Reader
    {
        private readonly System.IO.TextReader _reader;

        protected Reader() { }
        internal Reader(System.IO.TextReader reader) { _reader = reader; }

        public virtual int read()
        {
            char[] c = new char[1];
            return read(c, 0, 1) == -1 ? -1 : c[0];
        }

        public virtual int read(char[] cbuf) { return read(cbuf, 0, cbuf.Length); }

        public virtual int read(char[] cbuf, int off, int len)
        {
            // A len of 0 returns 0 before any check, even for a null array, where Java's
            // StringReader checks its arguments first.
            if (len == 0) return 0;
            try
            {
                // After close, the .NET reader's ObjectDisposedException passes through unmapped,
                // where Java's StringReader throws IOException.
                int n = _reader.Read(cbuf, off, len);
                return n == 0 ? -1 : n;
            }
            catch (System.IO.IOException e) { throw new IOException(e.Message); }
        }

        public virtual void close() { if (_reader != null) _reader.Dispose(); }

        // Wraps a .NET text reader as a Java reader.
        public static Reader FromTextReader(System.IO.TextReader reader) { return new Wrapped(reader); }

        // Gives a .NET text reader that reads from this Java reader.
        public virtual System.IO.TextReader ToTextReader() { return _reader ?? new Adapter(this); }

        private sealed class Wrapped : Reader
        {
            public Wrapped(System.IO.TextReader reader) : base(reader) { }
        }

        private sealed class Adapter : System.IO.TextReader
        {
            private readonly Reader _in;
            private int _peek = -2;
            public Adapter(Reader input) { _in = input; }
            public override int Peek() { if (_peek == -2) _peek = _in.read(); return _peek; }
            public override int Read()
            {
                if (_peek == -2) return _in.read();
                int c = _peek;
                _peek = -2;
                return c;
            }
            public override int Read(char[] buffer, int index, int count)
            {
                if (count == 0) return 0;
                if (_peek != -2)
                {
                    int c = Read();
                    if (c == -1) return 0;
                    buffer[index] = (char)c;
                    return 1;
                }
                int n = _in.read(buffer, index, count);
                return n < 0 ? 0 : n;
            }
            protected override void Dispose(bool disposing) { if (disposing) _in.close(); base.Dispose(disposing); }
        }
    }
}
