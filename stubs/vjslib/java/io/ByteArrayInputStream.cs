// Stand-in for the J# class library: java.io.ByteArrayInputStream over System.IO.MemoryStream.
namespace java.io
{
    public class ByteArrayInputStream : InputStream
    {
        public ByteArrayInputStream(sbyte[] buf) : base(new System.IO.MemoryStream((byte[])(object)buf, false)) { }
        public ByteArrayInputStream(sbyte[] buf, int offset, int length) : base(new System.IO.MemoryStream((byte[])(object)buf, offset, length, false)) { }

        public override void close() { }
    }
}
