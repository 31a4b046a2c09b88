// Stand-in for the J# class library: java.io.File over System.IO paths.
namespace java.io
{
    public class File : java.io.Serializable
    {
        public static readonly char separatorChar = System.IO.Path.DirectorySeparatorChar;
        public static readonly string separator = separatorChar.ToString();
        public static readonly char pathSeparatorChar = System.IO.Path.PathSeparator;
        public static readonly string pathSeparator = pathSeparatorChar.ToString();

        private readonly string _path;

        public File(string pathname)
        {
            if (pathname == null) throw new java.lang.NullPointerException();
            _path = Normalize(pathname);
        }

        /// <summary>
        /// Path.Combine returns a rooted child alone where Java appends it to the parent, and an
        /// empty parent leaves the child as it is where Java resolves it against a default
        /// directory.
        /// </summary>
        public File(string parent, string child) : this(parent == null ? child : System.IO.Path.Combine(parent, child)) { }
        public File(File parent, string child) : this(parent == null ? null : parent.getPath(), child) { }

        private static string Normalize(string p)
        {
            // Unlike Java on Unix, backslashes also become separators here, and doubled separators
            // are kept where Java collapses them.
            p = p.Replace('/', separatorChar).Replace('\\', separatorChar);
            while (p.Length > 1 && p[p.Length - 1] == separatorChar) p = p.Substring(0, p.Length - 1);
            return p;
        }

        public virtual string getPath() { return _path; }
        public virtual string getName() { return _path.Substring(_path.LastIndexOf(separatorChar) + 1); }
        /// <summary>
        /// GetFullPath collapses "." and ".." here, whereas Java's getAbsolutePath keeps them.
        /// </summary>
        public virtual string getAbsolutePath() { return System.IO.Path.GetFullPath(_path.Length == 0 ? "." : _path); }

        public virtual string getCanonicalPath()
        {
            try
            {
                string full = getAbsolutePath();
                System.IO.FileSystemInfo info = System.IO.Directory.Exists(full) ? new System.IO.DirectoryInfo(full) : new System.IO.FileInfo(full);
                System.IO.FileSystemInfo target = info.ResolveLinkTarget(true);
                return target != null ? target.FullName : full;
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.ArgumentException)
            {
                throw new IOException(e.Message);
            }
        }

        public virtual string getParent()
        {
            int i = _path.LastIndexOf(separatorChar);
            return i < 0 ? null : i == 0 ? separator : _path.Substring(0, i);
        }

        public virtual bool exists() { return isFile() || isDirectory(); }
        public virtual bool isFile() { return System.IO.File.Exists(_path); }
        public virtual bool isDirectory() { return System.IO.Directory.Exists(_path); }
        public virtual long length() { return isFile() ? new System.IO.FileInfo(_path).Length : 0L; }

        public virtual bool delete()
        {
            try
            {
                if (isFile()) System.IO.File.Delete(_path);
                else if (isDirectory()) System.IO.Directory.Delete(_path);
                else return false;
                return true;
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
            {
                return false;
            }
        }

        public virtual bool mkdirs()
        {
            if (exists()) return false;
            try { System.IO.Directory.CreateDirectory(_path); return true; }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException) { return false; }
        }

        public virtual string[] list()
        {
            if (!isDirectory()) return null;
            string[] entries = System.IO.Directory.GetFileSystemEntries(_path);
            for (int i = 0; i < entries.Length; i++) entries[i] = System.IO.Path.GetFileName(entries[i]);
            return entries;
        }

        public virtual File[] listFiles()
        {
            string[] names = list();
            if (names == null) return null;
            File[] files = new File[names.Length];
            for (int i = 0; i < names.Length; i++) files[i] = new File(this, names[i]);
            return files;
        }

        public override bool Equals(object obj) { return obj is File f && f._path == _path; }
        public override int GetHashCode() { return _path.GetHashCode(); }
        public override string ToString() { return _path; }
    }
}
