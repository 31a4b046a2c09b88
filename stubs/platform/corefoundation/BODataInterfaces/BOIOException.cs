// Stand-in for the BO engine's resource read failure: com.quavanex.corefoundation.BODataInterfaces.BOIOException.
using com.quavanex.BOInterfaces.exception;

namespace com.quavanex.corefoundation.BODataInterfaces
{
    public class BOIOException : BOException
    {
        public BOIOException(string iMessage) : base(iMessage) { }
    }
}
