// Stand-in for the host's replica data model: com.quavanex.catjsystem.catjsyreplica.Replica (a named set of typed tables).
namespace com.quavanex.catjsystem.catjsyreplica
{
    public class Replica : Element
    {
        private readonly ClassDefSet _classes = new ClassDefSet();

        public Replica(string iName) : base(iName) { }

        public virtual ClassDefSet getClasses() { return _classes; }

        // Adds an empty table.
        public virtual ClassDef createClassDef(string iName)
        {
            ClassDef c = new ClassDef(iName);
            _classes.add(c);
            return c;
        }
    }
}
