// Stand-in for the BO engine's error: com.quavanex.BOInterfaces.exception.BOException.
namespace com.quavanex.BOInterfaces.exception
{
    public class BOException : java.lang.Exception
    {
        public BOException(string iMessage) : base(iMessage) { }
    }
}
