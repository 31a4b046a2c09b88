// Stand-in for the BO engine's method failure: com.quavanex.corefoundation.BODataInterfaces.BOMethodExecutionException (a method's run refused, with the BO error's message).
using com.quavanex.BOInterfaces.exception;

namespace com.quavanex.corefoundation.BODataInterfaces
{
    public class BOMethodExecutionException : BOException
    {
        public BOMethodExecutionException(BOException iCause) : base(iCause.getMessage()) { }
    }
}
