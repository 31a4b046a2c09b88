// Stand-in for the J# class library: java.util.zip.ZipOutputStream over System.IO.Compression.ZipArchive.
namespace java.util.zip
{
    public class ZipOutputStream : java.io.OutputStream
    {
        private readonly java.io.OutputStream _out;
        private readonly System.IO.Compression.ZipArchive _archive;
        private System.IO.Stream _entry;

        public ZipOutputStream(java.io.OutputStream output)
        {
            _out = output;
            _archive = new System.IO.Compression.ZipArchive(output.ToStream(), System.IO.Compression.ZipArchiveMode.Create, true);
        }

        public virtual void putNextEntry(ZipEntry e)
        {
            closeEntry();
            try { _entry = _archive.CreateEntry(e.getName()).Open(); }
            catch (System.IO.IOException x) { throw new ZipException(x.Message); }
        }

        public virtual void closeEntry()
        {
            if (_entry == null) return;
            _entry.Dispose();
            _entry = null;
        }

        public override void write(int b) { write(new sbyte[] { (sbyte)b }, 0, 1); }

        public override void write(sbyte[] b, int off, int len)
        {
            if (_entry == null) throw new ZipException("no current ZIP entry");
            try { _entry.Write((byte[])(object)b, off, len); }
            catch (System.IO.IOException x) { throw new java.io.IOException(x.Message); }
        }

        /// <summary>
        /// Does nothing, where Java's flush passes on to the wrapped output stream.
        /// </summary>
        public override void flush() { }

        public override void close()
        {
            closeEntry();
            try { _archive.Dispose(); }
            catch (System.IO.IOException x) { throw new java.io.IOException(x.Message); }
            _out.close();
        }
    }

    public class ZipException : java.io.IOException
    {
        public ZipException() { }
        public ZipException(string s) : base(s) { }
    }
}
