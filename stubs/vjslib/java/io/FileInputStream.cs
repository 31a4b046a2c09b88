// Stand-in for the J# class library: java.io.FileInputStream over System.IO.FileStream.
namespace java.io
{
    public class FileInputStream : InputStream
    {
        public FileInputStream(string name) : base(Open(name)) { }
        public FileInputStream(File file) : this(file.getPath()) { }

        private static System.IO.Stream Open(string name)
        {
            // A null name gives FileNotFoundException here, where Java throws
            // NullPointerException.
            try { return new System.IO.FileStream(name, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite); }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.ArgumentException)
            {
                throw new FileNotFoundException(name + " (" + e.Message + ")");
            }
        }
    }
}
