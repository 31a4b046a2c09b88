// Stand-in for the UDDI registry client: com.quavanex.catjwsinfra.uddi.Connection, answering inquiries from the registry file named by CATUDDIRegistryFile.
using System.Linq;
using System.Xml.Linq;
using com.quavanex.catjsystem;
using com.quavanex.catjwsinfra.uddi.model;

namespace com.quavanex.catjwsinfra.uddi
{
    public class Connection
    {
        private readonly string _inquiryURL, _file, _user, _password;

        /// <summary> Configured from the session: inquiry URL and registry file from the environment, remote
        /// user and Base64 password from the UDDIRegistry settings; fails like a connection to a registry
        /// that is not there, serves another URL or refuses the user. </summary>
        public Connection(CATSession iSession)
        {
            _inquiryURL = iSession.getEnv().getValue("CATUDDIInquiryURL", null);
            _file = iSession.getEnv().getValue("CATUDDIRegistryFile", null);
            try
            {
                CATSetting settings = new CATSetting(iSession.getEnv(), true);
                _user = settings.getString("UDDIRegistry", "CATUDDIRemoteUsr", null);
                string password = settings.getString("UDDIRegistry", "CATUDDIRemotePwd", null);
                _password = password == null ? null : com.ms.vjsharp.lang.StringImpl.createString(catjsystem.catjsysso.CATBase64Utils.decode(password));
            }
            catch (catjsystem.catjsysetting.CATSettingException e)
            {
                throw new UDDIConnectionException(e.getMessage());
            }
            registry();
        }

        /// <summary> The registry as it is now: &lt;Registry InquiryURL="..." [User="..." Password="..."]&gt; holding
        /// &lt;TModel Key Name OverviewURL/&gt; (port types) and &lt;Service Key Name TModelKey OverviewURL/&gt;. </summary>
        private XElement registry()
        {
            XElement root;
            try { root = XElement.Load(_file); }
            catch (System.Exception e) { throw new UDDIConnectionException("No UDDI registry at " + _inquiryURL + ": " + e.Message); }
            if ((string)root.Attribute("InquiryURL") != _inquiryURL)
                throw new UDDIConnectionException("No UDDI registry at " + _inquiryURL);
            if (root.Attribute("User") != null && ((string)root.Attribute("User") != _user || (string)root.Attribute("Password") != _password))
                throw new UDDIConnectionException("UDDI registry refused user " + _user);
            return root;
        }

        public PortTypeTModelInfo[] findPortTypeTModels()
        {
            return registry().Elements("TModel").Select(t => new PortTypeTModelInfo((string)t.Attribute("Key"), (string)t.Attribute("Name"), (string)t.Attribute("OverviewURL"))).ToArray();
        }

        /// <summary> Every business service, each with the name of the tModel its TModelKey names (null if none). </summary>
        public BusinessServiceInfo[] findBusinessServices()
        {
            XElement root = registry();
            return root.Elements("Service").Select(s => new BusinessServiceInfo((string)s.Attribute("Key"), (string)s.Attribute("Name"),
                root.Elements("TModel").Where(t => (string)t.Attribute("Key") == (string)s.Attribute("TModelKey")).Select(t => (string)t.Attribute("Name")).FirstOrDefault(),
                (string)s.Attribute("OverviewURL"))).ToArray();
        }
    }
}
