// Stand-in for the host's replica data model: com.quavanex.catjsystem.catjsyreplica.Instance (a row: one value per column index).
using System.Collections.Generic;

namespace com.quavanex.catjsystem.catjsyreplica
{
    public class Instance
    {
        private readonly ClassDef _classDef;
        private readonly List<object> _values = new List<object>();

        internal Instance(ClassDef iClassDef) { _classDef = iClassDef; }

        public virtual ClassDef getClassDef() { return _classDef; }

        // Null for a column never set.
        public virtual object getValue(int iIndex) { return iIndex >= 0 && iIndex < _values.Count ? _values[iIndex] : null; }

        public virtual void setValue(int iIndex, object iValue)
        {
            if (iIndex < 0 || iIndex >= _classDef.getAttributes().getCount()) throw new System.ArgumentOutOfRangeException("iIndex");
            while (_values.Count <= iIndex) _values.Add(null);
            _values[iIndex] = iValue;
        }
    }
}
