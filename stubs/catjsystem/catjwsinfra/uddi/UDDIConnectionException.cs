// Stand-in for the UDDI client error: com.quavanex.catjwsinfra.uddi.UDDIConnectionException.
namespace com.quavanex.catjwsinfra.uddi
{
    public class UDDIConnectionException : java.lang.Exception
    {
        public UDDIConnectionException(string iMessage) : base(iMessage) { }
    }
}
