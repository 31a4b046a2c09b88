// Stand-in for the J# class library: java.io.OutputStream, optionally over a System.IO.Stream.
namespace java.io
{
    public abstract class OutputStream
    {
        private readonly System.IO.Stream _stream;

        protected OutputStream() { }
        internal OutputStream(System.IO.Stream stream) { _stream = stream; }

        public virtual void write(int b)
        {
            // After close, the .NET stream's ObjectDisposedException passes through unmapped,
            // where Java's FileOutputStream throws IOException.
            try { _stream.WriteByte((byte)b); }
            catch (System.IO.IOException e) { throw new IOException(e.Message); }
        }

        public virtual void write(sbyte[] b) { write(b, 0, b.Length); }

        /// <summary>
        /// No null or bounds check comes first as in Java, so bad ranges raise .NET exceptions
        /// rather than IndexOutOfBoundsException.
        /// </summary>
        public virtual void write(sbyte[] b, int off, int len)
        {
            if (_stream == null)
            {
                for (int i = 0; i < len; i++) write(b[off + i]);
                return;
            }
            try { _stream.Write((byte[])(object)b, off, len); }
            catch (System.IO.IOException e) { throw new IOException(e.Message); }
        }

        public virtual void flush()
        {
            try { if (_stream != null) _stream.Flush(); }
            catch (System.IO.IOException e) { throw new IOException(e.Message); }
        }

        public virtual void close() { if (_stream != null) _stream.Dispose(); }

        // Wraps a .NET stream as a Java output stream.
        public static OutputStream FromStream(System.IO.Stream stream) { return new Wrapped(stream); }

        // Gives a .NET stream that writes to this Java output stream.
        public virtual System.IO.Stream ToStream() { return _stream ?? new Adapter(this); }

        private sealed class Wrapped : OutputStream
        {
            public Wrapped(System.IO.Stream stream) : base(stream) { }
        }

        private sealed class Adapter : System.IO.Stream
        {
            private readonly OutputStream _out;
            public Adapter(OutputStream output) { _out = output; }
            public override void Write(byte[] buffer, int offset, int count) { _out.write((sbyte[])(object)buffer, offset, count); }
            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new System.NotSupportedException(); } }
            public override long Position { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }
            public override void Flush() { _out.flush(); }
            public override long Seek(long offset, System.IO.SeekOrigin origin) { throw new System.NotSupportedException(); }
            public override void SetLength(long value) { throw new System.NotSupportedException(); }
            public override int Read(byte[] buffer, int offset, int count) { throw new System.NotSupportedException(); }
            protected override void Dispose(bool disposing) { if (disposing) _out.close(); base.Dispose(disposing); }
        }
    }
}
