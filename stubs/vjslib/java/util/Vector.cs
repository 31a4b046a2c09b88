// Stand-in for the J# class library: java.util.Vector over System.Collections.ArrayList.
namespace java.util
{
    /// <summary>
    /// Equals and GetHashCode are not overridden, so two Vectors with equal elements are not equal,
    /// unlike Java's Vector, which compares element by element.
    /// </summary>
    public class Vector : System.ICloneable
    {
        private System.Collections.ArrayList _list;

        public Vector() { _list = new System.Collections.ArrayList(); }
        public Vector(int initialCapacity) { _list = new System.Collections.ArrayList(initialCapacity); }

        public virtual void addElement(object o) { lock (_list) _list.Add(o); }

        public virtual bool add(object o) { addElement(o); return true; }

        public virtual object elementAt(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException from ArrayList, where
            // Java's Vector throws ArrayIndexOutOfBoundsException; removeElementAt and
            // insertElementAt behave the same way.
            lock (_list) return _list[index];
        }

        public virtual object get(int index) { return elementAt(index); }

        public virtual object firstElement()
        {
            lock (_list)
            {
                if (_list.Count == 0) throw new NoSuchElementException();
                return _list[0];
            }
        }

        public virtual object lastElement()
        {
            lock (_list)
            {
                if (_list.Count == 0) throw new NoSuchElementException();
                return _list[_list.Count - 1];
            }
        }

        public virtual bool removeElement(object o)
        {
            lock (_list)
            {
                int i = indexOf(o);
                if (i < 0) return false;
                _list.RemoveAt(i);
                return true;
            }
        }

        public virtual void removeElementAt(int index)
        {
            lock (_list) _list.RemoveAt(index);
        }

        public virtual void insertElementAt(object o, int index)
        {
            lock (_list) _list.Insert(index, o);
        }

        public virtual void removeAllElements() { lock (_list) _list.Clear(); }

        public virtual bool contains(object o) { return indexOf(o) >= 0; }

        public virtual int indexOf(object o)
        {
            lock (_list)
            {
                for (int i = 0; i < _list.Count; i++)
                    if (o == null ? _list[i] == null : o.Equals(_list[i])) return i;
                return -1;
            }
        }

        public virtual void copyInto(object[] array) { lock (_list) _list.CopyTo(array, 0); }

        public virtual int size() { lock (_list) return _list.Count; }

        public virtual bool isEmpty() { return size() == 0; }

        public virtual Enumeration elements() { lock (_list) return new ArrayEnumeration(_list); }

        public virtual object clone()
        {
            Vector copy = (Vector)MemberwiseClone();
            lock (_list) copy._list = new System.Collections.ArrayList(_list);
            return copy;
        }

        object System.ICloneable.Clone() { return clone(); }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
            lock (_list)
                for (int i = 0; i < _list.Count; i++)
                    sb.Append(i > 0 ? ", " : "").Append(_list[i]);
            return sb.Append(']').ToString();
        }
    }
}
