// Stand-in for the web-service layer's call failure: com.quavanex.catjwsinfra.CATServiceException (a service could not be reached or answer).
namespace com.quavanex.catjwsinfra
{
    public class CATServiceException : java.lang.Exception
    {
        public CATServiceException(string iMessage) : base(iMessage) { }
    }
}
