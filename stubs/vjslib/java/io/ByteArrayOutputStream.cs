// Stand-in for the J# class library: java.io.ByteArrayOutputStream over System.IO.MemoryStream.
namespace java.io
{
    public class ByteArrayOutputStream : OutputStream
    {
        private readonly System.IO.MemoryStream _buffer;

        public ByteArrayOutputStream() : this(new System.IO.MemoryStream()) { }
        public ByteArrayOutputStream(int size) : this(new System.IO.MemoryStream(size)) { }
        private ByteArrayOutputStream(System.IO.MemoryStream buffer) : base(buffer) { _buffer = buffer; }

        public virtual sbyte[] toByteArray() { return (sbyte[])(object)_buffer.ToArray(); }

        public virtual int size() { return (int)_buffer.Length; }

        public virtual void reset() { _buffer.SetLength(0); }

        public override string ToString() { return Charsets.Default.GetString(_buffer.ToArray()); }

        public override void close() { }
    }
}
