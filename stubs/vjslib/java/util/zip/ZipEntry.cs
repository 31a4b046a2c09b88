// Stand-in for the J# class library: java.util.zip.ZipEntry.
namespace java.util.zip
{
    public class ZipEntry
    {
        private readonly string _name;
        private long _size = -1;

        public ZipEntry(string name)
        {
            // Names over 0xFFFF bytes are accepted; Java throws IllegalArgumentException.
            if (name == null) throw new java.lang.NullPointerException();
            _name = name;
        }

        internal ZipEntry(string name, long size) : this(name) { _size = size; }

        public virtual string getName() { return _name; }
        public virtual long getSize() { return _size; }
        public virtual bool isDirectory() { return _name.EndsWith("/"); }
        public override string ToString() { return _name; }
    }
}
