// Stand-in for the host's replica data model: com.quavanex.catjsystem.catjsyreplica.AttributeDefList (the columns of a table).
using System.Collections.Generic;

namespace com.quavanex.catjsystem.catjsyreplica
{
    public class AttributeDefList
    {
        private readonly List<AttributeDef> _items = new List<AttributeDef>();

        public virtual int getCount() { return _items.Count; }
        public virtual AttributeDef getItem(int iIndex) { return _items[iIndex]; }
        public virtual void add(AttributeDef iAttribute) { _items.Add(iAttribute); }
        public virtual void remove(int iIndex) { _items.RemoveAt(iIndex); }
    }
}
