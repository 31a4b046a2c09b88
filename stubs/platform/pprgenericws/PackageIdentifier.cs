// Stand-in for the generic web-service types: com.quavanex.pprgenericws.PackageIdentifier (an environment's name and id bytes).
namespace com.quavanex.pprgenericws
{
    public class PackageIdentifier
    {
        private readonly string _name;
        private readonly sbyte[] _id;
        public PackageIdentifier(string iName, sbyte[] iID) { _name = iName; _id = iID; }
        public virtual string getName() { return _name; }
        public virtual sbyte[] getID() { return _id; }
    }
}
