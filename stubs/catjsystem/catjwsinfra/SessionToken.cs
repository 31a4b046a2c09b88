// Stand-in for the web-service layer's login token: com.quavanex.catjwsinfra.SessionToken (the token text a login hands out).
namespace com.quavanex.catjwsinfra
{
    public class SessionToken
    {
        private readonly string _value;
        public SessionToken(string iValue) { _value = iValue; }
        public override string ToString() { return _value; }
    }
}
