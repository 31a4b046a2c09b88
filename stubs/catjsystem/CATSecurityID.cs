// Stand-in for the host's user identity: com.quavanex.catjsystem.CATSecurityID.
namespace com.quavanex.catjsystem
{
    public class CATSecurityID
    {
        private readonly string _name;
        public CATSecurityID(string iName) { _name = iName; }
        public virtual string getName() { return _name; }
    }
}
