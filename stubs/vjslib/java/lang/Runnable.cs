// Stand-in for the J# class library: the java.lang.Runnable and java.lang.Cloneable interfaces.
namespace java.lang
{
    public interface Runnable
    {
        void run();
    }

    public interface Cloneable
    {
    }
}
