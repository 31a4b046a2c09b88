// Stand-in for the J# class library: java.io.InputStream, optionally over a System.IO.Stream.
namespace java.io
{
    public abstract class InputStream
    {
        private readonly System.IO.Stream _stream;

        protected InputStream() { }
        internal InputStream(System.IO.Stream stream) { _stream = stream; }

        public virtual int read()
        {
            // After close, the .NET stream's ObjectDisposedException passes through unmapped,
            // where Java's FileInputStream throws IOException.
            try { return _stream.ReadByte(); }
            catch (System.IO.IOException e) { throw new IOException(e.Message); }
        }

        public virtual int read(sbyte[] b) { return read(b, 0, b.Length); }

        /// <summary>
        /// Unlike Java, no null or bounds check comes first: a len of 0 returns 0 even for a null
        /// array, and bad ranges raise .NET exceptions rather than IndexOutOfBoundsException.
        /// </summary>
        public virtual int read(sbyte[] b, int off, int len)
        {
            if (len == 0) return 0;
            if (_stream != null)
            {
                try
                {
                    int n = _stream.Read((byte[])(object)b, off, len);
                    return n == 0 ? -1 : n;
                }
                catch (System.IO.IOException e) { throw new IOException(e.Message); }
            }
            int i = 0;
            for (int c; i < len && (c = read()) != -1; i++) b[off + i] = (sbyte)c;
            return i == 0 ? -1 : i;
        }

        public virtual int available()
        {
            return _stream != null && _stream.CanSeek ? (int)System.Math.Max(0, _stream.Length - _stream.Position) : 0;
        }

        public virtual void close() { if (_stream != null) _stream.Dispose(); }

        // Wraps a .NET stream as a Java input stream.
        public static InputStream FromStream(System.IO.Stream stream) { return new Wrapped(stream); }

        // Gives a .NET stream that reads from this Java input stream.
        public virtual System.IO.Stream ToStream() { return _stream ?? new Adapter(this); }

        private sealed class Wrapped : InputStream
        {
            public Wrapped(System.IO.Stream stream) : base(stream) { }
        }

        private sealed class Adapter : System.IO.Stream
        {
            private readonly InputStream _in;
            public Adapter(InputStream input) { _in = input; }
            public override int Read(byte[] buffer, int offset, int count)
            {
                int n = _in.read((sbyte[])(object)buffer, offset, count);
                return n < 0 ? 0 : n;
            }
            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return false; } }
            public override long Length { get { throw new System.NotSupportedException(); } }
            public override long Position { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }
            public override void Flush() { }
            public override long Seek(long offset, System.IO.SeekOrigin origin) { throw new System.NotSupportedException(); }
            public override void SetLength(long value) { throw new System.NotSupportedException(); }
            public override void Write(byte[] buffer, int offset, int count) { throw new System.NotSupportedException(); }
            protected override void Dispose(bool disposing) { if (disposing) _in.close(); base.Dispose(disposing); }
        }
    }
}
