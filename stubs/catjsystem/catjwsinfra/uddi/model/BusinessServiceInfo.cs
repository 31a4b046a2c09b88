// Stand-in for the UDDI client's implementation entry: com.quavanex.catjwsinfra.uddi.model.BusinessServiceInfo (a business service with its interface's name).
namespace com.quavanex.catjwsinfra.uddi.model
{
    public class BusinessServiceInfo
    {
        private readonly string _key, _name, _interfaceName, _wsdl;

        public BusinessServiceInfo(string iKey, string iName, string iInterfaceName, string iWsdl) { _key = iKey; _name = iName; _interfaceName = iInterfaceName; _wsdl = iWsdl; }

        public string getServiceKey() { return _key; }
        public string getServiceName() { return _name; }
        public string getPortTypeTModelName() { return _interfaceName; }
        public string getWsdlImplOverviewUrl() { return _wsdl; }
    }
}
