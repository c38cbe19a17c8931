// Replacement of the J# runtime (vjslib): java.util.Vector over a System.Collections.Generic.List.
namespace java.util
{
    using System.Collections.Generic;

    public class Vector
    {
        private readonly List<object> _elements = new List<object>();

        public Vector() { }
        public Vector(int capacity) { _elements.Capacity = capacity; }

        public virtual void addElement(object o) { _elements.Add(o); }
        public virtual void insertElementAt(object o, int index) { _elements.Insert(index, o); }
        public virtual object elementAt(int index) { return _elements[index]; }
        public virtual int size() { return _elements.Count; }

        public virtual Enumeration elements()
        {
            // The enumeration reads a copy, so later additions are not seen, unlike Java's live
            // Vector enumeration.
            return new Elements(_elements.ToArray());
        }

        private class Elements : Enumeration
        {
            private readonly object[] _items;
            private int _next;

            public Elements(object[] items) { _items = items; }
            public bool hasMoreElements() { return _next < _items.Length; }
            public object nextElement() { return _items[_next++]; }
        }
    }
}
