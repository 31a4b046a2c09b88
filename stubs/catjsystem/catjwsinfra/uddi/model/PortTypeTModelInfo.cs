// Stand-in for the UDDI client's interface entry: com.quavanex.catjwsinfra.uddi.model.PortTypeTModelInfo (a WSDL port-type tModel).
namespace com.quavanex.catjwsinfra.uddi.model
{
    public class PortTypeTModelInfo
    {
        private readonly string _key, _name, _wsdl;

        public PortTypeTModelInfo(string iKey, string iName, string iWsdl) { _key = iKey; _name = iName; _wsdl = iWsdl; }

        public string getTModelKey() { return _key; }
        public string getTModelName() { return _name; }
        public string getWsdlItfOverviewUrl() { return _wsdl; }
    }
}
