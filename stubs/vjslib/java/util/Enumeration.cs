// Stand-in for the J# class library: java.util.Enumeration, also walkable as a System.Collections.IEnumerator.
namespace java.util
{
    public interface Enumeration : System.Collections.IEnumerator
    {
        bool hasMoreElements();
        object nextElement();
    }

    // Enumeration over a snapshot of elements; serves both hasMoreElements/nextElement and MoveNext/Current.
    public sealed class ArrayEnumeration : Enumeration
    {
        private readonly object[] _items;
        private int _next;
        private object _current;

        public ArrayEnumeration(object[] items) { _items = items ?? new object[0]; }

        public ArrayEnumeration(System.Collections.ICollection items)
        {
            _items = new object[items == null ? 0 : items.Count];
            if (items != null) items.CopyTo(_items, 0);
        }

        public bool hasMoreElements() { return _next < _items.Length; }

        public object nextElement()
        {
            if (_next >= _items.Length) throw new NoSuchElementException();
            return _current = _items[_next++];
        }

        public bool MoveNext()
        {
            if (_next >= _items.Length) return false;
            _current = _items[_next++];
            return true;
        }

        public object Current { get { return _current; } }

        public void Reset() { _next = 0; _current = null; }
    }
}
