// Stand-in for the J# class library: java.io.Serializable (marker interface).
namespace java.io
{
    public interface Serializable { }
}
