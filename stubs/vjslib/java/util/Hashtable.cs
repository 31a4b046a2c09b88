// Stand-in for the J# class library: java.util.Hashtable over System.Collections.Hashtable (no null keys or values).
namespace java.util
{
    /// <summary>
    /// Equals and GetHashCode are not overridden, so two tables holding the same entries are not
    /// equal, unlike Java's Hashtable, which compares its mappings.
    /// </summary>
    public class Hashtable : System.ICloneable
    {
        private System.Collections.Hashtable _map;

        public Hashtable() { _map = new System.Collections.Hashtable(); }
        public Hashtable(int initialCapacity) { _map = new System.Collections.Hashtable(initialCapacity); }

        public virtual object get(object key)
        {
            if (key == null) throw new java.lang.NullPointerException();
            lock (_map) return _map[key];
        }

        public virtual object put(object key, object value)
        {
            if (key == null || value == null) throw new java.lang.NullPointerException();
            lock (_map)
            {
                object old = _map[key];
                _map[key] = value;
                return old;
            }
        }

        public virtual object remove(object key)
        {
            if (key == null) throw new java.lang.NullPointerException();
            lock (_map)
            {
                object old = _map[key];
                _map.Remove(key);
                return old;
            }
        }

        public virtual bool containsKey(object key)
        {
            if (key == null) throw new java.lang.NullPointerException();
            lock (_map) return _map.ContainsKey(key);
        }

        public virtual bool contains(object value)
        {
            if (value == null) throw new java.lang.NullPointerException();
            lock (_map) return _map.ContainsValue(value);
        }

        public virtual bool containsValue(object value) { return contains(value); }

        public virtual Enumeration keys() { lock (_map) return new ArrayEnumeration(_map.Keys); }

        public virtual Enumeration elements() { lock (_map) return new ArrayEnumeration(_map.Values); }

        public virtual int size() { lock (_map) return _map.Count; }

        public virtual bool isEmpty() { return size() == 0; }

        public virtual void clear() { lock (_map) _map.Clear(); }

        public virtual object clone()
        {
            Hashtable copy = (Hashtable)MemberwiseClone();
            lock (_map) copy._map = (System.Collections.Hashtable)_map.Clone();
            return copy;
        }

        object System.ICloneable.Clone() { return clone(); }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("{");
            lock (_map)
            {
                foreach (System.Collections.DictionaryEntry e in _map)
                {
                    if (sb.Length > 1) sb.Append(", ");
                    sb.Append(e.Key).Append('=').Append(e.Value);
                }
            }
            return sb.Append('}').ToString();
        }
    }
}
