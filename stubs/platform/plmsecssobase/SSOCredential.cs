// Stand-in for the SSO base types: com.quavanex.plmsecssobase.SSOCredential (a named credential value, XML form).
namespace com.quavanex.plmsecssobase
{
    public class SSOCredential
    {
        private readonly string _name;
        private readonly string _value;

        public SSOCredential(string iName, string iValue) { _name = iName; _value = iValue; }

        public virtual string getCredentialName() { return _name; }
        public virtual string getCredentialValue() { return _value; }

        // <SSOCredentials><SSOCredential Name="..." Value="..."/>...</SSOCredentials>
        public static string writeArrayOfSSOCredentialAsXml(SSOCredential[] iCredentials)
        {
            System.Text.StringBuilder xml = new System.Text.StringBuilder("<SSOCredentials>");
            foreach (SSOCredential c in iCredentials)
                xml.Append("<SSOCredential Name=\"").Append(System.Security.SecurityElement.Escape(c._name))
                   .Append("\" Value=\"").Append(System.Security.SecurityElement.Escape(c._value)).Append("\"/>");
            return xml.Append("</SSOCredentials>").ToString();
        }
    }
}
