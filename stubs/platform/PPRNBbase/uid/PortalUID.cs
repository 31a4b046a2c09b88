// Stand-in for the platform's object id: com.quavanex.PPRNBbase.uid.PortalUID (a UID string "<id>?<name>=<value>&<name>=<value>").
using java.util;

namespace com.quavanex.PPRNBbase.uid
{
    public class PortalUID
    {
        private string _uid;

        protected PortalUID(string iUID) { _uid = iUID; }

        public static PortalUID getPortalUID(string iUID) { return new PortalUID(iUID); }

        public virtual string toStringWithoutParameters()
        {
            int q = _uid.IndexOf('?');
            return q < 0 ? _uid : _uid.Substring(0, q);
        }

        // The name=value parameters after '?'; a parameter without '=' has the value "".
        public virtual Hashtable extractParameters()
        {
            Hashtable parameters = new Hashtable();
            int q = _uid.IndexOf('?');
            if (q >= 0)
                foreach (string p in _uid.Substring(q + 1).Split('&', System.StringSplitOptions.RemoveEmptyEntries))
                {
                    int e = p.IndexOf('=');
                    parameters.put(e < 0 ? p : p.Substring(0, e), e < 0 ? "" : p.Substring(e + 1));
                }
            return parameters;
        }

        // The object's type (its replica class), the "type" parameter.
        public virtual string getType() { return (string)extractParameters().get("type"); }

        // The adapter (repository connection) the object comes from, the "adapter" parameter.
        public virtual string getAdapter() { return (string)extractParameters().get("adapter"); }

        public virtual void addParameter(string iName, string iValue)
        {
            _uid += (_uid.IndexOf('?') < 0 ? "?" : "&") + iName + "=" + iValue;
        }

        public override string ToString() { return _uid; }

        // The same object whatever the parameters.
        public override bool Equals(object iOther) { return iOther is PortalUID u && u.toStringWithoutParameters() == toStringWithoutParameters(); }
        public override int GetHashCode() { return toStringWithoutParameters().GetHashCode(); }
    }
}
