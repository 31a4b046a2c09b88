// Stand-in for the J# class library: java.util.zip.ZipInputStream over System.IO.Compression.ZipArchive.
namespace java.util.zip
{
    public class ZipInputStream : java.io.InputStream
    {
        private readonly java.io.InputStream _in;
        private System.Collections.Generic.IEnumerator<System.IO.Compression.ZipArchiveEntry> _entries;
        private System.IO.Stream _entry;

        public ZipInputStream(java.io.InputStream input) { _in = input; }

        public virtual ZipEntry getNextEntry()
        {
            closeEntry();
            try
            {
                if (_entries == null)
                {
                    System.IO.Stream s = _in.ToStream();
                    // The first call reads the whole archive, into memory when the stream can't
                    // seek, and lists entries from its central directory, where Java's
                    // ZipInputStream reads local headers as the data streams in.
                    if (!s.CanSeek)
                    {
                        System.IO.MemoryStream m = new System.IO.MemoryStream();
                        s.CopyTo(m);
                        m.Position = 0;
                        s = m;
                    }
                    _entries = new System.IO.Compression.ZipArchive(s, System.IO.Compression.ZipArchiveMode.Read).Entries.GetEnumerator();
                }
                if (!_entries.MoveNext()) return null;
                _entry = _entries.Current.Open();
                return new ZipEntry(_entries.Current.FullName, _entries.Current.Length);
            }
            catch (System.IO.InvalidDataException x) { throw new ZipException(x.Message); }
            catch (System.IO.IOException x) { throw new java.io.IOException(x.Message); }
        }

        public virtual void closeEntry()
        {
            if (_entry == null) return;
            _entry.Dispose();
            _entry = null;
        }

        public override int read()
        {
            sbyte[] b = new sbyte[1];
            return read(b, 0, 1) == -1 ? -1 : (b[0] & 0xff);
        }

        public override int read(sbyte[] b, int off, int len)
        {
            if (_entry == null) return -1;
            if (len == 0) return 0;
            try
            {
                int n = _entry.Read((byte[])(object)b, off, len);
                return n == 0 ? -1 : n;
            }
            catch (System.IO.InvalidDataException x) { throw new ZipException(x.Message); }
        }

        public override void close()
        {
            closeEntry();
            _in.close();
        }
    }
}
