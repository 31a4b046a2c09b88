// Stand-in for the J# class library: java.util.Random over System.Random.
namespace java.util
{
    public class Random
    {
        private readonly System.Random _random = new System.Random();

        public virtual long nextLong() { return _random.NextInt64(long.MinValue, long.MaxValue); }
    }
}
