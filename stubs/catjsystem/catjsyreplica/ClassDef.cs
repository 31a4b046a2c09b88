// Stand-in for the host's replica data model: com.quavanex.catjsystem.catjsyreplica.ClassDef (a table: attribute definitions and rows).
namespace com.quavanex.catjsystem.catjsyreplica
{
    public class ClassDef : Element
    {
        private readonly AttributeDefList _attributes = new AttributeDefList();
        private readonly InstanceSet _instances = new InstanceSet();

        internal ClassDef(string iName) : base(iName) { }

        public virtual AttributeDefList getAttributes() { return _attributes; }
        public virtual InstanceSet getInstances() { return _instances; }

        // Appends an empty row.
        public virtual Instance createInstance()
        {
            Instance i = new Instance(this);
            _instances.add(i);
            return i;
        }
    }
}
