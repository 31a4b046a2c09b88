// Stand-in for the host's replica data model: com.quavanex.catjsystem.catjsyreplica.ClassDefSet (the tables of a replica).
using System.Collections.Generic;

namespace com.quavanex.catjsystem.catjsyreplica
{
    public class ClassDefSet
    {
        private readonly List<ClassDef> _items = new List<ClassDef>();

        internal void add(ClassDef iClass) { _items.Add(iClass); }
        public virtual int getCount() { return _items.Count; }
        public virtual ClassDef getItem(int iIndex) { return _items[iIndex]; }
        // The table of that name, or null.
        public virtual ClassDef getItem(string iName) { return _items.Find(c => c.getName() == iName); }
        public virtual void remove(int iIndex) { _items.RemoveAt(iIndex); }
    }
}
