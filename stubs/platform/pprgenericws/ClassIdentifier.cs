// Stand-in for the generic web-service types: com.quavanex.pprgenericws.ClassIdentifier (a type's name, id bytes and its environment's id bytes).
namespace com.quavanex.pprgenericws
{
    public class ClassIdentifier
    {
        private readonly string _name;
        private readonly sbyte[] _id;
        private readonly sbyte[] _package;
        public ClassIdentifier(string iName, sbyte[] iID, sbyte[] iPackage) { _name = iName; _id = iID; _package = iPackage; }
        public virtual string getName() { return _name; }
        public virtual sbyte[] getID() { return _id; }
        public virtual sbyte[] getPackage() { return _package; }
    }
}
