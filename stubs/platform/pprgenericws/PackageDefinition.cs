// Stand-in for the generic web-service types: com.quavanex.pprgenericws.PackageDefinition (an environment: identifier and display alias).
namespace com.quavanex.pprgenericws
{
    public class PackageDefinition
    {
        private readonly PackageIdentifier _identifier;
        private readonly string _alias;
        public PackageDefinition(PackageIdentifier iIdentifier, string iAlias) { _identifier = iIdentifier; _alias = iAlias; }
        public virtual PackageIdentifier getIdentifier() { return _identifier; }
        public virtual string getAlias() { return _alias; }
    }
}
