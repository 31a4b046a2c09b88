// Stand-in for the J# class library: java.io.FileOutputStream over System.IO.FileStream.
namespace java.io
{
    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(string name) : this(name, false) { }
        public FileOutputStream(string name, bool append) : base(Open(name, append)) { }
        public FileOutputStream(File file) : this(file.getPath(), false) { }

        private static System.IO.Stream Open(string name, bool append)
        {
            // A null name gives FileNotFoundException here, where Java throws
            // NullPointerException.
            try { return new System.IO.FileStream(name, append ? System.IO.FileMode.Append : System.IO.FileMode.Create, System.IO.FileAccess.Write); }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.ArgumentException)
            {
                throw new FileNotFoundException(name + " (" + e.Message + ")");
            }
        }
    }
}
