// Stand-in for the host's replica data model: com.quavanex.catjsystem.catjsyreplica.Element (a named item).
namespace com.quavanex.catjsystem.catjsyreplica
{
    public class Element
    {
        private readonly string _name;
        public Element(string iName) { _name = iName; }
        public virtual string getName() { return _name; }
    }
}
