// Stand-in for the J# class library: java.util.zip.GZIPInputStream over System.IO.Compression.GZipStream.
namespace java.util.zip
{
    public class GZIPInputStream : java.io.InputStream
    {
        public GZIPInputStream(java.io.InputStream input)
            : base(new System.IO.Compression.GZipStream(input.ToStream(), System.IO.Compression.CompressionMode.Decompress)) { }
    }
}
