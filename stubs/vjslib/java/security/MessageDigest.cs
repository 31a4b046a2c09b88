// Stand-in for the J# class library: java.security.MessageDigest over System.Security.Cryptography.IncrementalHash.
namespace java.security
{
    public class MessageDigest
    {
        private readonly System.Security.Cryptography.IncrementalHash _hash;
        private MessageDigest(System.Security.Cryptography.IncrementalHash hash) { _hash = hash; }

        public static MessageDigest getInstance(string algorithm)
        {
            // Only the exact name "MD5" works, while Java accepts any letter case and also
            // supports SHA-1 and SHA-256.
            if (algorithm == "MD5") return new MessageDigest(System.Security.Cryptography.IncrementalHash.CreateHash(System.Security.Cryptography.HashAlgorithmName.MD5));
            throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available");
        }

        public void update(sbyte[] input) => _hash.AppendData((byte[])(System.Array)input);
        public sbyte[] digest() => (sbyte[])(System.Array)_hash.GetHashAndReset();
    }

    public class NoSuchAlgorithmException : java.lang.Exception
    {
        public NoSuchAlgorithmException(string message) : base(message) { }
    }
}
