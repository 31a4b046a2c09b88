// Stand-in for the J# class library: java.io.PrintWriter (never throws IOException).
namespace java.io
{
    public class PrintWriter : Writer
    {
        protected Writer @out;

        public PrintWriter(Writer output) { @out = output; }
        public PrintWriter(OutputStream output) : this(new OutputStreamWriter(output)) { }

        public override void write(char[] cbuf, int off, int len)
        {
            // Errors are dropped silently here, while Java's PrintWriter records them so that
            // checkError returns true.
            try { @out.write(cbuf, off, len); }
            catch (IOException) { }
        }

        public override void flush()
        {
            try { @out.flush(); }
            catch (IOException) { }
        }

        public override void close()
        {
            try { @out.close(); }
            catch (IOException) { }
        }

        public virtual void print(string s) { write(s ?? "null"); }
        public virtual void print(object o) { print(o == null ? "null" : o.ToString()); }

        public virtual void println() { print(System.Environment.NewLine); }
        public virtual void println(string s) { print(s); println(); }
        public virtual void println(object o) { print(o); println(); }
    }
}
