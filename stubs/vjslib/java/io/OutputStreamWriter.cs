// Stand-in for the J# class library: java.io.OutputStreamWriter (encodes characters straight to the stream).
namespace java.io
{
    public class OutputStreamWriter : Writer
    {
        private readonly OutputStream _out;
        private readonly System.Text.Encoder _encoder;

        public OutputStreamWriter(OutputStream output) : this(output, Charsets.Default) { }
        public OutputStreamWriter(OutputStream output, string charsetName) : this(output, Charsets.Get(charsetName)) { }

        private OutputStreamWriter(OutputStream output, System.Text.Encoding encoding)
        {
            _out = output;
            _encoder = encoding.GetEncoder();
        }

        public override void write(char[] cbuf, int off, int len)
        {
            byte[] bytes = new byte[_encoder.GetByteCount(cbuf, off, len, false)];
            int n = _encoder.GetBytes(cbuf, off, len, bytes, 0, false);
            if (n > 0) _out.write((sbyte[])(object)bytes, 0, n);
        }

        public override void flush() { _out.flush(); }

        /// <summary>
        /// Close discards a pending high surrogate held by the encoder, where Java's close writes a
        /// replacement for it.
        /// </summary>
        public override void close() { _out.close(); }
    }
}
