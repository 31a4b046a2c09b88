// Stand-in for the J# class library: java.io.DataOutputStream (the byte-writing members used).
namespace java.io
{
    public class DataOutputStream : OutputStream
    {
        protected OutputStream @out;

        public DataOutputStream(OutputStream output) { @out = output; }

        public override void write(int b) { @out.write(b); }
        public override void write(sbyte[] b, int off, int len) { @out.write(b, off, len); }

        // Writes the low byte of each character.
        public virtual void writeBytes(string s)
        {
            sbyte[] b = new sbyte[s.Length];
            for (int i = 0; i < s.Length; i++) b[i] = (sbyte)s[i];
            @out.write(b, 0, b.Length);
        }

        public override void flush() { @out.flush(); }
        public override void close() { @out.close(); }
    }
}
