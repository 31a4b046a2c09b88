// Stand-in for the host's replica data model: com.quavanex.catjsystem.catjsyreplica.InstanceSet (the rows of a table).
using System.Collections.Generic;

namespace com.quavanex.catjsystem.catjsyreplica
{
    public class InstanceSet
    {
        private readonly List<Instance> _items = new List<Instance>();

        internal void add(Instance iInstance) { _items.Add(iInstance); }
        public virtual int getCount() { return _items.Count; }
        public virtual Instance getItem(int iIndex) { return _items[iIndex]; }
        public virtual void removeAll() { _items.Clear(); }
    }
}
