// Stand-in for the web-service layer's out-parameter: com.quavanex.catjwsinfra.catjwsitype.SessionTokenHolder (holds the SessionToken a login returns).
namespace com.quavanex.catjwsinfra.catjwsitype
{
    public class SessionTokenHolder : ISessionTokenHolder
    {
        private SessionToken _value;
        public virtual SessionToken getValue() { return _value; }
        public virtual void setValue(SessionToken iValue) { _value = iValue; }
    }
}
